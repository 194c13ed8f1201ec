/*
 * Produces a French fallback title for a user ranking, chosen by its Type. Each typed case casts
 * the ranking to the matching subtype and builds the title from its fields, such as season and
 * episode positions, series or movie names, tags, years, or the name of a director, actor or
 * creator. Types Actors, Series and Movies get fixed titles. A null ranking throws
 * ArgumentNullException, and type Multi or any unlisted value throws ArgumentOutOfRangeException.
 */
using System;

namespace Common.Core.Files.Recorders
{

    public class UserRankingTitleProvider : IUserRankingTitleProvider
    {
        public string GetTitle(Users.UserRankings.UserRanking userRanking)
        {
            if (userRanking == null)
            {
                throw new ArgumentNullException(nameof(userRanking));
            }

            // Each cast assumes the object's runtime type matches its Type value; if it does not,
            // the cast throws InvalidCastException.
            switch (userRanking.Type)
            {
                case Users.UserRankings.UserRankingType.Actors:
                    return "classement des acteurs";
                case Users.UserRankings.UserRankingType.ActorsByEpisode:
                    // Example: SeasonPosition 2, EpisodePosition 5 and SeriesName "X" give
                    // "classement des acteurs dans la S2 - E5 de la série X".
                    var userActorsByEpisodeRanking = (Users.UserRankings.UserActorsByEpisodeRanking)userRanking;
                    return $"classement des acteurs dans la S{userActorsByEpisodeRanking.SeasonPosition} - E{userActorsByEpisodeRanking.EpisodePosition} de la série {userActorsByEpisodeRanking.SeriesName}";
                case Users.UserRankings.UserRankingType.ActorsBySeason:
                    var userActorsBySeasonRanking = (Users.UserRankings.UserActorsBySeasonRanking)userRanking;
                    return $"classement des acteurs dans la S{userActorsBySeasonRanking.SeasonPosition} de la série {userActorsBySeasonRanking.SeriesName}";
                // ActorsBySeries names only the series, with no season or episode.
                case Users.UserRankings.UserRankingType.ActorsBySeries:
                    var userActorsBySeriesRanking = (Users.UserRankings.UserActorsBySeriesRanking)userRanking;
                    return $"classement des acteurs dans la série {userActorsBySeriesRanking.SeriesName}";
                case Users.UserRankings.UserRankingType.ActorsByMovie:
                    var userActorsByMovieRanking = (Users.UserRankings.UserActorsByMovieRanking)userRanking;
                    return $"classement des acteurs dans le film {userActorsByMovieRanking.MovieName}";
                case Users.UserRankings.UserRankingType.EpisodesByDirector:
                    // The director's name is read through GetName, so Director has to be set; a
                    // null Director ends in NullReferenceException.
                    var userEpisodesByDirectorRanking = (Users.UserRankings.UserEpisodesByDirectorRanking)userRanking;
                    return $"classement des épisodes de la S{userEpisodesByDirectorRanking.SeasonPosition} sur la série {userEpisodesByDirectorRanking.SeriesName} du réalisateur {userEpisodesByDirectorRanking.Director.GetName()}";
                case Users.UserRankings.UserRankingType.EpisodesByTag:
                    var userEpisodesByTagRanking = (Users.UserRankings.UserEpisodesByTagRanking)userRanking;
                    // This title inserts the SeasonId and SeriesId values as they are, not
                    // positions or names.
                    return $"classement des épisodes de la S{userEpisodesByTagRanking.SeasonId} sur la série {userEpisodesByTagRanking.SeriesId} du tag {userEpisodesByTagRanking.Tag}";
                case Users.UserRankings.UserRankingType.MoviesByDirector:
                    var userMoviesByDirectorRanking = (Users.UserRankings.UserMoviesByDirectorRanking)userRanking;
                    return $"classement des films du réalisateur {userMoviesByDirectorRanking.Director.GetName()}";
                case Users.UserRankings.UserRankingType.MoviesByActor:
                    var userMoviesByActorRanking = (Users.UserRankings.UserMoviesByActorRanking)userRanking;
                    // Actor must be set for GetName to be called.
                    return $"classement des films de l'acteur {userMoviesByActorRanking.Actor.GetName()}";
                case Users.UserRankings.UserRankingType.MoviesByYear:
                    var userMoviesByYearRanking = (Users.UserRankings.UserMoviesByYearRanking)userRanking;
                    return $"classement des films pour l'année {userMoviesByYearRanking.Year}";
                case Users.UserRankings.UserRankingType.MoviesByTag:
                    var userMoviesByTagRanking = (Users.UserRankings.UserMoviesByTagRanking)userRanking;
                    return $"classement des films pour le tag {userMoviesByTagRanking.Tag}";
                case Users.UserRankings.UserRankingType.SeriesByTag:
                    var userSeriesByTagRanking = (Users.UserRankings.UserSeriesByTagRanking)userRanking;
                    return $"classement des films pour le tag {userSeriesByTagRanking.Tag}";
                case Users.UserRankings.UserRankingType.SeriesByYear:
                    // SeriesByYear reads Year through the UserMoviesByYearRanking type, so a
                    // ranking of this type must be that class or derive from it for the cast to
                    // succeed.
                    var userYearByYearRanking = (Users.UserRankings.UserMoviesByYearRanking)userRanking;
                    return $"classement des séries pour l'année {userYearByYearRanking.Year}";
                case Users.UserRankings.UserRankingType.SeriesByActor:
                    var userSeriesByActorRanking = (Users.UserRankings.UserSeriesByActorRanking)userRanking;
                    return $"classement des séires de l'acteur {userSeriesByActorRanking.Actor.GetName()}";
                case Users.UserRankings.UserRankingType.SeriesByCreator:
                    var userSeriesByCreatorRanking = (Users.UserRankings.UserSeriesByCreatorRanking)userRanking;
                    // Uses the Creator's name; the same non-null requirement as for Director
                    // applies.
                    return $"classement des séries du réalisateur {userSeriesByCreatorRanking.Creator.GetName()}";
                case Users.UserRankings.UserRankingType.Series:
                    return "classement des séries";
                case Users.UserRankings.UserRankingType.Seasons:
                    var userSeasonsRanking = (Users.UserRankings.UserSeasonsRanking)userRanking;
                    // Seasons rankings are titled by series name only, with no season position.
                    return $"classement des saisons pour la série {userSeasonsRanking.SeriesName}";
                case Users.UserRankings.UserRankingType.SeasonsByActor:
                    var userSeasonsByActorRanking = (Users.UserRankings.UserSeasonsByActorRanking)userRanking;
                    return $"classement des saisons de la série {userSeasonsByActorRanking.SeriesName} pour l'acteur {userSeasonsByActorRanking.Actor.GetName()}";
                case Users.UserRankings.UserRankingType.SeasonsByTag:
                    var userSeasonsByTagRanking = (Users.UserRankings.UserSeasonsByTagRanking)userRanking;
                    // As with EpisodesByTag, the series is shown by its SeriesId.
                    return $"classement des saisons de la série {userSeasonsByTagRanking.SeriesId} pour le tag {userSeasonsByTagRanking.Tag}";
                case Users.UserRankings.UserRankingType.Episodes:
                    var userEpisodesRanking = (Users.UserRankings.UserEpisodesRanking)userRanking;
                    // Example: SeasonPosition 3 and SeriesName "X" give "classement des épisodes
                    // de la S3 pour la série X".
                    return $"classement des épisodes de la S{userEpisodesRanking.SeasonPosition} pour la série {userEpisodesRanking.SeriesName}";
                case Users.UserRankings.UserRankingType.EpisodesByActor:
                    var userEpisodesByActorRanking = (Users.UserRankings.UserEpisodesByActorRanking)userRanking;
                    return $"classement des épisodes de la S{userEpisodesByActorRanking.SeasonPosition} sur la série {userEpisodesByActorRanking.SeriesName} de l'acteur {userEpisodesByActorRanking.Actor.GetName()}";
                case Users.UserRankings.UserRankingType.Movies:
                    return "classement des films";
                // The ranking page handler calls this only when a ranking's title or description
                // is empty, so a Multi ranking needs its own title and description to avoid this
                // exception.
                case Users.UserRankings.UserRankingType.Multi:
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
