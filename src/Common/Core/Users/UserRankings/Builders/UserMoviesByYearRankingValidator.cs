/*
 * Checks a user's movie ranking for one year and fills each item's movie description, name and
 * photo from stored data. All item ids go to the movies provider in one call, and items are
 * matched by id to the result. After the items, the year must be greater than 1900. Failures add
 * text to Message.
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
  public class UserMoviesByYearRankingValidator : UserRankingValidator
  {
    public override bool Validate(UserRanking userRanking)
    {
      if (userRanking == null)
        throw new ArgumentNullException(nameof(userRanking));

      // A Type or runtime class mismatch returns false with no message.
      var result = userRanking.Type == UserRankingType.MoviesByYear && userRanking is UserMoviesByYearRanking;

      if (!result)
        return false;

      var ranking = (UserMoviesByYearRanking)userRanking;
      var movies = Container.Resolve<Providers.Movies.IMoviesProvider>().GetMoviesByIds(ranking.Items.Select(a => a.MovieId));

      ranking.Items.ForEach(item =>
      {
        // An item whose id is missing from the provider result gets no movie data and fails the
        // ranking.
        var movie = movies.FirstOrDefault(a => a.Id == item.MovieId);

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

      // The comparison is strict. For example, Year 1900 fails and 1901 passes.
      result &= ranking.Year > 1900;

      if (!result)
        Message += "year isn't valid; ";

      return result;
    }
  }
}
