/*
 * Declares condensing a person's award list into one PersonSummary.
 */
using System.Collections.Generic;
using Common.Core.Persons.Models;
using Common.SharedObject.Award;

namespace Common.Core.Persons.Builders
{
    public interface IPersonAwardsSummaryBuilder
    {
        PersonSummary Build(List<AwardForPerson> awards);
    }
}
