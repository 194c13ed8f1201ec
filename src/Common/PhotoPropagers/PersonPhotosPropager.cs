/*
 * Copies a person's current photo onto every participant with the same Id in all movies and then
 * all series that include that person, saving each one through a batch updater.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Providers.Movies;
using Common.Providers._Series;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Updaters.Movies;
using Common.Updaters._Series;

namespace Common.Core.PhotoPropagers
{
    public class PersonPhotosPropager : IPersonPhotosPropager
    {
        public void Propage(Person person)
        {
            var moviesProvider = new MoviesProvider();
            // The provider is queried with a single-id list, so only works containing this person
            // come back.
            var movies = moviesProvider.GetMoviesWithPerson(new List<string>() {person.Id});
            if (movies.Any())
            {
                var movieUpdater = new MovieBatchUpdater();
                movies.ForEach(movie =>
                {
                    var participants = movie.GetAllParticipants();
                    if (participants.Any())
                    {
                         // Each parallel iteration writes only to its own participant, and every
                         // matching one receives the same photo value, so the result does not
                         // depend on iteration order.
                         Parallel.ForEach(participants, (participant) =>
                        {
                            if (participant.Id != person.Id)
                            {
                                return;
                            }
                            participant.Photo = person.Photo;

                        });
                    }
                    // Update runs for every returned movie, even one with no participants, because
                    // it sits outside the participants check.
                    movieUpdater.Update(movie);
                });
            }
            var seriesProvider = new SeriesProvider();
            var series = seriesProvider.GetSeriesWithPersons(new List<string>() {person.Id});
            if (series.Any())
            {
                var seriesUpdater = new SeriesBatchUpdater();
                series.ForEach(item =>
                {
                    var participants = item.GetAllParticipants();
                    if (participants.Any())
                    {
                         // Same Id-based matching as for movies.
                         Parallel.ForEach(participants, (participant) =>
                         {
                             if (participant.Id != person.Id)
                             {
                                 return;
                             }
                             participant.Photo = person.Photo;

                         });
                    }
                    seriesUpdater.Update(item);
                });
            }
        }
    }
}
