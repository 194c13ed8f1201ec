/*
 * Builds the critic summary for one movie. It loads the movie and throws MovieNotExistException if
 * none is found. It then flattens the movie's evaluations through IUserEvaluatedItemsCompressor
 * and passes them to the base Build.
 */
using Common.Core.Critics.Models;
using Common.Exceptions;
using Common.Providers.Movies;
using NLog;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class MovieCriticsSummaryResponseBuilder : CriticResponseBuilder, IMovieCriticsSummaryResponseBuilder
    {
        public MovieCriticsSummaryResponseBuilder(ILogger logger) : base(logger)
        {
        }

        public CriticsSummaryResponse Build(string movieId)
        {
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(movieId);
            if (movie == null)
                throw new MovieNotExistException(movieId);

            var critics = Container.Resolve<IUserEvaluatedItemsCompressor>().GetList(movie);
            // When the movie has no Critics this returns null, not an empty summary, even though
            // the compressor has already run.
            return movie.Critics != null ? Build(critics) : null;
        }
    }
}
