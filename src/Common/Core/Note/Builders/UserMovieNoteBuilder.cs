using System;
using System.Linq;
using Common.Core.Note.MovieUserNotes.Models;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core.Note.Builders
{
    /// <summary>
    /// Class that allow to build a user note item movie
    /// </summary>
    public class UserMovieNoteBuilder: UserFilmNoteBuilder, IUserMovieNoteBuilder
    {
        #region Private fields

        /// <summary>
        /// To manage a user Provider that allow to get user info
        /// </summary>
        private readonly IUserProvider _userProvider;

        /// <summary>
        /// To manage a movies provider that allow to get movies by their id
        /// </summary>
        private readonly IMoviesProvider _moviesProvider;

        /// <summary>
        /// To manage a movie liked entities checker to validate than user contains info about likes
        /// </summary>
        private readonly IItemLikedEntitiesChecker _movieLikedEntitiesChecker;

        /// <summary>
        /// To manage the evaluated items finder that validate the notes
        /// </summary>
        private readonly IEvaluatedItemsFinder _evaluatedItemsFinder;

        #endregion

        #region Constructors

        /// <summary>
        /// To initialize the instance of the class
        /// </summary>
        /// <param name="logger">the logger that will help to store logs for all process</param>
        public UserMovieNoteBuilder(ILogger logger):base(logger)
        {
            // All four services are resolved once per instance, so a missing registration fails in
            // the constructor rather than in GetNoteResponse.
            _userProvider = Container.Resolve<IUserProvider>();
            _moviesProvider = Container.Resolve<IMoviesProvider>();
            // The checker is resolved by named registration, using the Movie enum value's name as
            // the key.
            _movieLikedEntitiesChecker = Container.Resolve<IItemLikedEntitiesChecker>(ItemLikedEntitiesCheckerType.Movie.ToString());
            _evaluatedItemsFinder = Container.Resolve<IEvaluatedItemsFinder>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method that allow to get a response of user notes for a movie 
        /// </summary>
        /// <param name="userid">The id of the user as identifier</param>
        /// <param name="movieid">The id of the movie as identifier</param>
        /// <returns>Response with the user notes for a movie</returns>
        public UserMovieNoteResponse GetNoteResponse(string userid, string movieid)
        {
            // A null or empty id is rejected before any lookup. Both cases throw
            // ArgumentNullException.
            if(userid.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(userid));
            if (movieid.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(movieid));
            var user = _userProvider.GetUserByIdentifier(userid);
            if (user == null)
                throw new UserNotExistException(userid);
            // The user is looked up before the movie, so when both are missing
            // UserNotExistException wins.
            var movie = _moviesProvider.GetMovieById(movieid);
            if (movie == null)
                throw new MovieNotExistException(movieid);
            // This check runs only after both entities exist, so a missing user or movie is
            // reported with its specific exception rather than this generic one.
            if (!_movieLikedEntitiesChecker.IsValid(user))
            {
                Logger.Error(_movieLikedEntitiesChecker.GetMessage());
                // The same checker message is logged and then thrown as a plain Exception.
                throw new Exception(_movieLikedEntitiesChecker.GetMessage());
            }
               
            // Notes starts as an empty list from the response constructor, so Add needs no null
            // check.
            var result = new UserMovieNoteResponse {Movie = movie, User = user};
            // Only the first critic whose Noter equals the user id is taken. A null Critics
            // collection yields no note.
            var userNote = movie.Critics?.FirstOrDefault(a => a.Noter == userid);
            if(userNote != null)
                result.Notes.Add(userNote);
            // Result order is the user's own critic first, then matching local critics, then
            // matching actors.
            _evaluatedItemsFinder.Find(movie.LocalCritics, userid).ForEach(result.Notes.Add);
            _evaluatedItemsFinder.Find(movie.Actors, userid).ForEach(result.Notes.Add);
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Class that allow to build a user note item movie
    /// </summary>
    public class UserMovieNoteItemBuilder : UserFilmNoteBuilder, IUserMovieNoteItemBuilder
    {
        #region Private fields

        /// <summary>
        /// To manage the UserMovieNote response that have the info about the builderd note
        /// </summary>
        private readonly IUserMovieNoteBuilder _movieNoteBuilder;

        #endregion

        #region Constructors

        /// <summary>
        /// To initialize the instance of the class
        /// </summary>
        /// <param name="logger">the logger that will help to store logs for all process</param>
        public UserMovieNoteItemBuilder(ILogger logger) : base(logger)
        {
            // The override name must match the constructor parameter name "logger". This way the
            // inner builder logs to the same logger.
            _movieNoteBuilder = Container.Resolve<IUserMovieNoteBuilder>(new ParameterOverride("logger", logger));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method that allow to get a response of user notes for a movie item
        /// </summary>
        /// <param name="userid">The id of the user as identifier</param>
        /// <param name="movieid">The id of the movie as identifier</param>
        /// <param name="noteid">The id of the mote to get the info about</param>
        /// <returns>Response with the user notes for a movie</returns>
        public UserMovieNoteItemResponse GetNoteItem(string userid, string movieid, Guid noteid)
        {
            // These checks repeat the inner builder's own. They make a bad id fail before the
            // inner builder is resolved or called.
            if (userid.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(userid));
            if (movieid.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(movieid));
            // Lookup and validation exceptions from the inner builder propagate unchanged.
            var result = _movieNoteBuilder.GetNoteResponse(userid, movieid);
            // Note is null when no collected note has the requested Guid. User and Movie are still
            // returned.
            return new UserMovieNoteItemResponse
            {
                User = result.User,
                Movie = result.Movie,
                Note = result?.Notes.FirstOrDefault(a => a.Id == noteid)
            };
        }

        #endregion
    }

    /// <summary>
    /// Class that represent a user episode note response builder
    /// </summary>
    public class UserEpisodeNoteResponseBuilder:UserFilmNoteBuilder, IUserEpisodeNoteResponseBuilder
    {
        #region Constructors

        /// <summary>
        /// To initialize instance
        /// </summary>
        /// <param name="logger">the logger that will help to store logs for all process</param>
        public UserEpisodeNoteResponseBuilder(ILogger logger):base(logger)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method that allow to get a reponse of user notes for a episode
        /// </summary>
        /// <param name="userId">The id of the user as identifier</param>
        /// <param name="seriesId">The id of the series as identifier</param>
        /// <param name="seasonId">The id of the season as identifier</param>
        /// <param name="episodeId">The id of the episode as identifier</param>
        /// <returns>Response with the user notes for a episode</returns>
        public UserEpisodeNoteResponse GetNoteResponse(string userId, string seriesId, string seasonId,
            string episodeId)
        {
            // The episode id is not checked here. An unmatched one ends in
            // EpisodeNotExistException.
            if (userId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(userId));
            if (seriesId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(seriesId));
            if (seasonId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(seasonId));

            // Services are resolved from the container on each call instead of being held in
            // fields.
            var dbUser = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (dbUser == null)
                throw new UserNotExistException(userId);

            var dbSeries = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(seriesId);
            if (dbSeries == null)
                throw new SeriesNotExistException(seriesId);

            // Seasons and episodes match by exact Id equality. A null collection counts the same
            // as no match and throws.
            var dbSeason = dbSeries.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (dbSeason == null)
                throw new SeasonNotExistException(seriesId, seasonId);

            var dbEpisode = dbSeason.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (dbEpisode == null)
                throw new EpisodeNotExistException(seriesId, seasonId, episodeId);


            // Series, season and episode go through the reducers, while User is the stored user
            // object as returned by the provider.
            var noteResponse = new UserEpisodeNoteResponse
            {
                Series = Container.Resolve<Activities.Reducers.ISeriesDataReducer>().GetSeries(dbSeries),
                Season = Container.Resolve<Activities.Reducers.ISeasonDataReducer>().GetSeason(dbSeason),
                Episode = Container.Resolve<Activities.Reducers.IEpisodeDataReducer>().GetEpisode(dbEpisode),
                User = dbUser
            };
            // Notes are collected in the same order as for movies: own critic first, then local
            // critics, then actors.
            var userNote = dbEpisode.Critics?.FirstOrDefault(a => a.Noter == userId);
            if(userNote != null)
                noteResponse.Notes.Add(userNote);
            Container.Resolve<IEvaluatedItemsFinder>().Find(dbEpisode.LocalCritics, userId).ForEach(noteResponse.Notes.Add);
            Container.Resolve<IEvaluatedItemsFinder>().Find(dbEpisode.Actors, userId).ForEach(noteResponse.Notes.Add);
            return noteResponse;
        }

        #endregion
    }

    /// <summary>
    /// Class that represent a user episode note item reponse builder
    /// </summary>
    public class UserEpisodeNoteItemResponseBuilder : UserFilmNoteBuilder, IUserEpisodeNoteItemResponseBuilder
    {
        #region Constructors

        /// <summary>
        /// To initialize instance
        /// </summary>
        /// <param name="logger">the logger that will help to store logs for all process</param>
        public UserEpisodeNoteItemResponseBuilder(ILogger logger) : base(logger)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method that allow to get a reponse of user notes for a episode item
        /// </summary>
        /// <param name="userId">The id of the user as identifier</param>
        /// <param name="seriesId">The id of the series as identifier</param>
        /// <param name="seasonId">The id of the season as identifier</param>
        /// <param name="episodeId">The id of the episode as identifier</param>
        /// <param name="noteid">The id of the mote to get the info about</param>
        /// <returns>Response with the user notes for a episode item</returns>
        public UserEpisodeNoteItemResponse GetItemResponse(string userId, string seriesId, string seasonId,
            string episodeId, Guid noteid)
        {
            // All validation and lookups happen in the resolved builder, which gets this
            // instance's logger through the "logger" override.
            var noteResponse =
                Container.Resolve<IUserEpisodeNoteResponseBuilder>(new ParameterOverride("logger", Logger))
                    .GetNoteResponse(userId, seriesId, seasonId, episodeId);
            // Note is null when no collected note has the requested Guid.
            return new UserEpisodeNoteItemResponse
            {
                User = noteResponse.User,
                Series = noteResponse.Series,
                Season = noteResponse.Season,
                Episode = noteResponse.Episode,
                Note = noteResponse?.Notes.FirstOrDefault(a => a.Id == noteid)
            };
        }

        #endregion
    }

    /// <summary>
    /// Class that allow to build a user series note response
    /// </summary>
    public class UserSeriesNoteResponseBuilder : UserFilmNoteBuilder, IUserSeriesNoteResponseBuilder
    {
        #region Constructors

        /// <summary>
        /// To initialize instance
        /// </summary>
        /// <param name="logger">the logger that will help to store logs for all process</param>
        public UserSeriesNoteResponseBuilder(ILogger logger) : base(logger)
        {
        }

        #endregion

        /// <summary>
        /// Method that allow to get a reponse of user notes for a series
        /// </summary>
        /// <param name="userId">The id of the user as identifier</param>
        /// <param name="seriesId">The id of the series as identifier</param>
        /// <returns>Response with the user notes for a series</returns>
        public UserSeriesNoteResponse GetNoteResponse(string userId, string seriesId)
        {
            // Both ids must be non-empty. The user is looked up before the series, so a missing
            // user is reported first.
            if (userId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(userId));
            if (seriesId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(seriesId));

            var dbUser = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (dbUser == null)
                throw new UserNotExistException(userId);

            var dbSeries = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(seriesId);
            if (dbSeries == null)
                throw new SeriesNotExistException(seriesId);

            // Only the first critic by this user becomes the series note.
            var userNote = dbSeries.Critics.FirstOrDefault(a => a.Noter == userId);
            var noteResponse = new UserSeriesNoteResponse
            {
                Series = Container.Resolve<Activities.Reducers.ISeriesDataReducer>().GetSeries(dbSeries),
                User = Container.Resolve<Activities.Reducers.IUserDataReducer>().GetUser(dbUser)
            };
            // Without a matching critic, Note stays null and the response is still returned.
            if (userNote != null)
                noteResponse.Note = userNote;
           
            return noteResponse;
        }
    }

    /// <summary>
    /// Class that represent a user season note response builder
    /// </summary>
    public class UserSeasonNoteResponseBuilder : UserFilmNoteBuilder, IUserSeasonNoteResponseBuilder
    {
        #region Constructors

        /// <summary>
        /// To initialize instance
        /// </summary>
        /// <param name="logger">the logger that will help to store logs for all process</param>
        public UserSeasonNoteResponseBuilder(ILogger logger) : base(logger)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method that allow to build a note response for a season
        /// </summary>
        /// <param name="userId">The id of the user as identifier</param>
        /// <param name="seriesId">The id of the series as identifier</param>
        /// <param name="seasonId">The id of the season as identifier</param>
        /// <returns>Response with the user notes for a season</returns>
        public UserSeasonNoteResponse GetNoteResponse(string userId, string seriesId, string seasonId)
        {
            // All three ids are checked for emptiness, but only the user and the series must
            // exist.
            if (userId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(userId));
            if (seriesId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(seriesId));
            if (seasonId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(seasonId));

            var dbUser = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (dbUser == null)
                throw new UserNotExistException(userId);

            var dbSeries = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(seriesId);
            if (dbSeries == null)
                throw new SeriesNotExistException(seriesId);

            // An unmatched season id does not throw. dbSeason and userNote are then null, and null
            // is what GetSeason receives.
            var dbSeason = dbSeries.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            var userNote = dbSeason?.Critics?.FirstOrDefault(a => a.Noter == userId);
            // User goes through the user reducer here, unlike the episode response, which carries
            // the stored user.
            var noteResponse = new UserSeasonNoteResponse
            {
                Series = Container.Resolve<Activities.Reducers.ISeriesDataReducer>().GetSeries(dbSeries),
                Season = Container.Resolve<Activities.Reducers.ISeasonDataReducer>().GetSeason(dbSeason),
                User = Container.Resolve<Activities.Reducers.IUserDataReducer>().GetUser(dbUser),
                Note = userNote
            };
        
            return noteResponse;
        }
        #endregion
    }
}
