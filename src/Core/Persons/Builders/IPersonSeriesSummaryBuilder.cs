/*
 * Declares the series summary with the same signature as the films summary: filmography items and
 * crafts in, one PersonSummary out.
 */
using System.Collections.Generic;
using Common.Core.Persons.Models;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;

namespace Common.Core.Persons.Builders
{
    public interface IPersonSeriesSummaryBuilder
    {
        PersonSummary Build(List<FilmographyItem> films, List<string> crafts);
    }
}
