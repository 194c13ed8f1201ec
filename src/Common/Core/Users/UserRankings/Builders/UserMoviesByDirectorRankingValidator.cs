/*
 * Checks a user's movie ranking tied to one director, and fills its display fields from stored
 * data. The movies provider is called once with every item's movie id. Items are then matched by
 * id to the returned list and copy description, name and photo from their movie. The director is
 * then resolved through the persons provider and rebuilt from the stored person. Failures add text
 * to Message and return false.
 */
using System;
using System.Linq;
using Common.Providers;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using Unity;
using Common.Core.Users.UserRankings.Validators;

namespace Common.Core.Users.UserRankings.Builders
{
  public class UserMoviesByDirectorRankingValidator : UserRankingValidator
  {
    public override bool Validate(UserRanking userRanking)
    {
      if (userRanking == null)
        throw new ArgumentNullException(nameof(userRanking));

      // The Type flag and the runtime class must both match. Otherwise the method returns false
      // with no message.
      var result = userRanking.Type == UserRankingType.MoviesByDirector && userRanking is UserMoviesByDirectorRanking;

      if (!result)
        return false;

      var ranking = (UserMoviesByDirectorRanking)userRanking;
      var movies = Container.Resolve<Providers.Movies.IMoviesProvider>().GetMoviesByIds(ranking.Items.Select(a => a.MovieId));

      ranking.Items.ForEach(item =>
      {
        var movie = movies.FirstOrDefault(a => a.Id == item.MovieId);

        if (movie != null)
        {
          item.MovieDescription = movie.GetDescription();
          item.MovieName = movie.GetName();
          item.MoviePhoto = movie.GetPhoto();
        }

        // An item whose id the provider did not return makes the whole ranking fail. Later items
        // are still processed.
        result &= movies.Any(a => a.Id == item.MovieId);

        if (!result)
          Message += $"{item.MovieId} isn't movie; ";
      });

      // A null director returns false without adding anything to Message.
      if (ranking.Director == null) return false;

      var person = Container.Resolve<Providers.Persons.IPersonsProvider>().GetPersonById(ranking.Director.Id);

      // Only id, full name and photo are copied from the stored person.
      if (person != null)
        ranking.Director = new Common.SharedObject.PersonBases.Director
        {
          Id = person.Id,
          FullName = person.FullName,
          Photo = person.Photo
        };

      result &= person != null;

      if (!result)
        Message += $"{ranking.Director.Id} isn't person; ";

      return result;
    }
  }
}
