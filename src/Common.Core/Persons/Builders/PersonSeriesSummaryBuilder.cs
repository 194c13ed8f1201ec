using Common.Core.Persons.Models;
using Common.SharedObject.Filmographies;
using System.Collections.Generic;

namespace Common.Core.Persons.Builders
{
    public class PersonSeriesSummaryBuilder : IPersonSeriesSummaryBuilder
    {
        public PersonSummary Build(List<FilmographyItem> films)
        {
            return null;
        }
    }
}
