/*
 * Exception types raised when a looked-up season, episode, user, activity, news item, news
 * comment, liked movie or liked episode cannot be found. Each has a parameterless constructor that
 * keeps the base Exception message, and one or two constructors that format the identifying ids or
 * positions into the message.
 */
using System;

namespace Common.Exceptions
{
    public class SeasonNotExistException : Exception
    {
        public SeasonNotExistException()
        {

        }
        /// <summary>
        /// The message lists the season id before the series id: ("s1", "x9") gives "Season with id
        /// x9 for series s1 doesn't exist".
        /// </summary>
        public SeasonNotExistException(string seriesId, string seasonId)
            : base(string.Format("Season with id {0} for series {1} doesn't exist", seasonId, seriesId))
        {

        }
        /// <summary>
        /// Used when a season is addressed by its position within the series instead of by its id.
        /// </summary>
        public SeasonNotExistException(string seriesId, int seasonPosition)
            : base(string.Format("Season with position {0} for series {1} doesn't exist", seasonPosition, seriesId))
        {

        }
    }
    public class EpisodeNotExistException : Exception
    {
        public EpisodeNotExistException()
        {

        }
        public EpisodeNotExistException(string seriesId, string seasonId, string episodeId)
            : base(string.Format("episode {0} for Season {1} for series {2} doesn't exist", episodeId, seasonId, seriesId))
        {

        }
        /// <summary>
        /// Positions are printed innermost first: ("s1", 2, 5) gives "episode 5 for Season 2 for
        /// series s1 doesn't exist".
        /// </summary>
        public EpisodeNotExistException(string seriesId, int seasonPosition, int episodePosition)
            : base(string.Format("episode {0} for Season {1} for series {2} doesn't exist", episodePosition, seasonPosition, seriesId))
        {

        }
    }
    public class UserNotExistException : Exception
    {
        public UserNotExistException()
        {

        }
        public UserNotExistException(string userId)
            : base(string.Format("User with id {0} doesn't exist", userId))
        {

        }

    }

    public class ActivityNotExistException : Exception
    {
        public ActivityNotExistException()
        {

        }
        /// <summary>
        /// The activity id comes first in both the parameters and the message.
        /// </summary>
        public ActivityNotExistException(string activityId,string userid)
            : base(string.Format("Activity with id {0} for user {1} doesn't exist", activityId,userid))
        {

        }
    }

    public class NewsNotExistException : Exception
    {
        public NewsNotExistException()
        {

        }
        public NewsNotExistException(string newsId)
            : base(string.Format("News with id {0} does longer exist", newsId))
        {

        }
    }
    public class CommentNewsNotExistException : Exception
    {
        public CommentNewsNotExistException()
        {

        }
        /// <summary>
        /// The message puts the comment id before the news id, the reverse of the parameter order.
        /// </summary>
        public CommentNewsNotExistException(string newsid, string commentId)
            : base(string.Format("comment with id {0} of news {1} doesn't exist", commentId, newsid))
        {

        }
    }

    public class MovieLikedNotExistException : Exception
    {
        public MovieLikedNotExistException()
        {

        }
        public MovieLikedNotExistException(string userid, string movieid)
            : base(string.Format("user {0} no longer has  movie with id {1}", userid,
                movieid))
        {

        }
    }

    public class EpisodeLikedNotExistException : Exception
    {
        public EpisodeLikedNotExistException()
        {

        }
        /// <summary>
        /// The message names the user and then the episode, season and series, so the last three
        /// appear in reverse parameter order.
        /// </summary>
        public EpisodeLikedNotExistException(string userid, string seriesId, string seasonId, string episodeId)
            : base(string.Format("user {0} no longer has episode {1} for season {2} of series {3}", userid, episodeId,
                seasonId,
                seriesId))
        {

        }
    }
}
