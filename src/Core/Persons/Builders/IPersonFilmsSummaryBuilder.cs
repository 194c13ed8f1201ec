/*
 * Declares summarizing filmography items, together with a list of craft names, into one
 * PersonSummary.
 */
using System.Collections.Generic;
using Common.Core.Persons.Models;
using Common.SharedObject.Filmographies;

namespace Common.Core.Persons.Builders
{
    public interface IPersonFilmsSummaryBuilder
    {
        PersonSummary Build(List<FilmographyItem> films, List<string> crafts);
    }
}
