/*
 * Checks a user's movie ranking tied to one actor, and fills its display fields from stored data.
 * All item movie ids go to the movies provider in one call. Items are then matched by id to the
 * returned movies. The actor is resolved through the persons provider. Failures add text to
 * Message and make the method return false.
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
  public class UserMoviesByActorRankingValidator : UserRankingValidator
  {
    public override bool Validate(UserRanking userRanking)
    {
      if (userRanking == null)
        throw new ArgumentNullException(nameof(userRanking));

      var result = userRanking.Type == UserRankingType.MoviesByActor && userRanking is UserMoviesByActorRanking;

      if (!result)
        return false;

      var ranking = (UserMoviesByActorRanking)userRanking;
      // An id that the provider does not return counts as not a movie.
      var movies = Container.Resolve<Providers.Movies.IMoviesProvider>().GetMoviesByIds(ranking.Items.Select(a => a.MovieId));

      ranking.Items.ForEach(item =>
      {
        var movie = movies.FirstOrDefault(a => a.Id == item.MovieId);

        // Only items whose movie was found get a description, name and photo. The others keep
        // their current values.
        if (movie != null)
        {
          item.MovieDescription = movie.GetDescription();
          item.MovieName = movie.GetName();
          item.MoviePhoto = movie.GetPhoto();
        }

        result &= movies.Any(a => a.Id == item.MovieId);

        if (!result)
          Message += $"{item.MovieId} isn't movie; ";
      });

      // A null actor returns false without adding to Message.
      if (ranking.Actor == null) return false;

      var person = Container.Resolve<Providers.Persons.IPersonsProvider>().GetPersonById(ranking.Actor.Id);

      // The actor is rebuilt from the stored person with only id, full name and photo. No Role is
      // set.
      if (person != null)
        ranking.Actor = new Common.SharedObject.PersonBases.ActorBase
        {
          Id = person.Id,
          FullName = person.FullName,
          Photo = person.Photo,
        };

      // result still carries any item failure, so every movie and the person must check out.
      result &= person != null;

      if (!result)
        Message += $"{ranking.Actor.Id} isn't person; ";

      return result;
    }
  }
}
