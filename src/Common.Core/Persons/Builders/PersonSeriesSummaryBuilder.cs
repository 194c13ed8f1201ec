/*
 * Builds the series summary by reusing the film counting with a "Séries" label and a filter that
 * keeps only children holding a series.
 */
using Common.Core.Persons.Models;
using Common.SharedObject.Filmographies;
using System.Collections.Generic;

namespace Common.Core.Persons.Builders
{
    public class PersonSeriesSummaryBuilder : IPersonSeriesSummaryBuilder
    {
        public PersonSummary Build(List<FilmographyItem> films, List<string> crafts)
        {
            return PersonFilmsSummaryBuilder.Build(films, crafts, new PersonSummary { Type = PersonSummaryType.Series, Label = "Séries" }, a => a.Series != null);
        }
    }
}
