/*
 * Loads a movie by id and throws MovieNotExistException when it is missing. Otherwise it hands the
 * movie to the full critics builder for a page of its critics, passing this builder's logger as
 * the constructor parameter named logger.
 */
using System.Collections.Generic;
using Common.Core.Critics.Models;
using Common.Exceptions;
using Common.Providers.Movies;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core.Critics.Builders
{
    public class MovieCriticsResponseBuilder : CriticResponseBuilder, IMovieCriticsResponseBuilder
    {
        public MovieCriticsResponseBuilder(ILogger logger) : base(logger)
        {
        }

        public List<FullCriticResponse> Build(string movieId, int start, int offset)
        {
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(movieId);
            if (movie == null)
                throw new MovieNotExistException(movieId);
            return Container.Resolve<IFilmFullCriticsResponseBuilder>(new ParameterOverride("logger", Logger))
                .Build(movie, start, offset);
        }
    }
}
