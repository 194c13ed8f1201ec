/*
 * Counts a person's works per job (actor, director, producer), keeping only children that pass a
 * kind filter, and adds one labeled entry for each job that has any. The public Build fixes the
 * filter to movies, and the series builder reuses the internal overload with its own summary and
 * filter. Only the first filmography item of each job type is read. The masculine or feminine
 * French label is chosen from the lowercased crafts list.
 */
using Common.Core.Persons.Models;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Persons.Builders
{
    public class PersonFilmsSummaryBuilder : IPersonFilmsSummaryBuilder
    {
        public PersonSummary Build(List<FilmographyItem> films, List<string> crafts)
        {
            return Build(films, crafts, new PersonSummary() { Type = PersonSummaryType.Movie, Label = "Films" }, a => a.Film != null);
        }

        /// <summary>
        /// To count, per job of the filmography, the works of one kind: the movies, or the series
        /// </summary>
        internal static PersonSummary Build(List<FilmographyItem> films, List<string> crafts, PersonSummary summary, Func<FilmographyItemChild, bool> isOfKind)
        {
            if (films == null)
            {
                return null;
            }
            // A missing job type yields null through the null-conditional, and that job gets no
            // entry.
            var actor = films.FirstOrDefault(a => a.Type == FilmographyType.Actor)?.Children.Where(isOfKind).ToList();
            if (actor != null && actor.Any())
            {
                // The actor label needs an exact "acteur" entry, while the other jobs test
                // containment. Anything else, including an empty crafts list, gives the feminine
                // form.
                string label = crafts.Contains("acteur") ? "acteur" : "actrice";
                summary.Values.Add(new PersonSummaryItem { Label = label, Count = actor.Count });
            }
            var directors = films.FirstOrDefault(a => a.Type == FilmographyType.Director)?.Children.Where(isOfKind).ToList();
            if (directors != null && directors.Any())
            {
                // Containment means a craft such as "réalisateur de clips" still selects the
                // masculine form.
                var directorConjugate = crafts.Any(a => a.Contains("réalisateur")) ? "réalisateur" : "réalisatrice";
                summary.Values.Add(new PersonSummaryItem { Label = directorConjugate, Count = directors.Count });
            }

            var producers = films.FirstOrDefault(a => a.Type == FilmographyType.Producer)?.Children.Where(isOfKind).ToList();
            if (producers != null && producers.Any())
            {
                var producersConjugate = crafts.Any(b => b.Contains("producteur")) ? "producteur" : "productrice";
                summary.Values.Add(new PersonSummaryItem { Label = producersConjugate, Count = producers.Count });
            }
            return summary;
        }
    }
}
