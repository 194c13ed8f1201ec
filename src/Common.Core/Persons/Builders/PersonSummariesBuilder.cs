/*
 * Collects the awards, films and series summaries for one person into a list, in that order,
 * leaving out any builder that returns null. Each builder is resolved from the shared container on
 * every call, so registrations are read at call time.
 */
using Common.Containers;
using Common.SharedObject.Persons;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.Core.Persons.Builders
{
    public class PersonSummariesBuilder : IPersonSummariesBuilder
    {
        private readonly Unity.IUnityContainer _container;

        public PersonSummariesBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public List<Models.PersonSummary> Build(Person person)
        {
            if (person == null)
            {
                throw new ArgumentNullException(nameof(person));
            }

            var summaries = new List<Models.PersonSummary>();
            var awards = _container.Resolve<IPersonAwardsSummaryBuilder>().Build(person.Awards);
            if (awards != null)
            {
                summaries.Add(awards);
            }
            // Crafts are lowercased once here because the film and series builders compare them
            // against lowercase French job names.
            var crafts = person.Crafts.Select(a => a.ToLower()).ToList();
            var films = _container.Resolve<IPersonFilmsSummaryBuilder>().Build(person.Filmography, crafts);
            if (films != null)
            {
                summaries.Add(films);
            }

            var series = _container.Resolve<IPersonSeriesSummaryBuilder>().Build(person.Filmography, crafts);
            if (series != null)
            {
                summaries.Add(series);
            }

            return summaries;
        }
    }
}
