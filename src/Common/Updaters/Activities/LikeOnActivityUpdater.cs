/*
 * Records and removes "like" activities in a user's conversation state. The updaters build a typed
 * like record (person, series, news, season, episode, or a movie or episode role note) around a
 * new activity from ActivityFactory.Create(User.Id) and pass it to inherited add methods. The
 * finders scan a list of ActivityData for a record that matches an entity or note id together with
 * a liker id. LikeOnItemNoteActivityUpdater.Remove joins the two: it resolves a finder by name
 * from the container, edits User.Activities, saves the user and then calls ActivityUpdater.Remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;
using Common.Notes;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public class LikeOnPersonActivityUpdater : LikeOnEntityActivityUpdater
    {
        public LikeOnPersonActivityUpdater(UserConversations user)
            : base(user)
        {
        }

        /// <summary>
        /// Supplies Person as this updater's entity kind through the base class's override point;
        /// the series and news updaters below differ from this one only in this value and in the
        /// data type they build.
        /// </summary>
        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.Person;
        }

        /// <summary>
        /// entityId becomes PersonId and likerId becomes LikerId, both set on a new
        /// LikeOnPersonData wrapped around an activity created for the current user's Id.
        /// </summary>
        protected override ActivityData GetActivity(string entityId, string likerId)
        {
            return new LikeOnPersonData(ActivityFactory.Create(User.Id)) { PersonId = entityId, LikerId = likerId };
        }

    }
    public class LikeOnSeriesActivityUpdater : LikeOnEntityActivityUpdater
    {
        public LikeOnSeriesActivityUpdater(UserConversations user)
            : base(user)
        {
        }

        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.Series;
        }

        protected override ActivityData GetActivity(string entityId, string likerId)
        {
            return new LikeOnSeriesData(ActivityFactory.Create(User.Id)) { SeriesId = entityId, LikerId = likerId };
        }

    }
    public class LikeOnNewsActivityUpdater : LikeOnEntityActivityUpdater
    {
        public LikeOnNewsActivityUpdater(UserConversations user)
            : base(user)
        {
        }

        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.News;
        }

        protected override ActivityData GetActivity(string entityId, string likerId)
        {
            return new LikeOnNewsData(ActivityFactory.Create(User.Id)) { NewsId = entityId, LikerId = likerId };
        }

    }

    /// <summary>
    /// The "as" cast yields null for activities that are not LikeOnSeriesData, and those never
    /// match.
    /// </summary>
    public class LikeOnSeriesActivityFinder : LikeOnEnityActivityFinder
    {
        #region Overrides of LikeOnEnityActivityFinder

        public override bool ActivityPredicate(ActivityData activity, string elementId, string likerId)
        {
            var likedEntity = activity as LikeOnSeriesData;
            // Both ids must be equal. For a record with SeriesId "s1" and LikerId "u1", the
            // arguments ("s1", "u2") give false. String == compares by value, so two null ids
            // count as equal.
            return likedEntity != null && (likedEntity.SeriesId == elementId && likedEntity.LikerId == likerId);
        }

        #endregion
    }

    /// <summary>
    /// Builds season likes in its own Add instead of through a GetActivity override, because it
    /// also takes the series id and stores both SeriesId and SeasonId.
    /// </summary>
    public class LikeOnSeasonActivityUpdater : LikeOnItemActivityUpdater, ILikeOnSeasonActivityUpdater
    {
        public LikeOnSeasonActivityUpdater(UserConversations user)
            : base(user)
        {
        }

        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.Season;
        }

        public void Add(string seriesId, string seasonId, string likerId)
        {
            var activitySeason = new LikeOnSeasonData(ActivityFactory.Create(User.Id))
            {
                SeriesId = seriesId,
                SeasonId = seasonId,
                LikerId = likerId
            };

            // This method does no duplicate check before handing the record to the inherited
            // AddActivity.
            AddActivity(activitySeason);
        }
    }

    public class LikeOnSeasonActivityFinder : LikeOnEnityActivityFinder
    {
        #region Overrides of LikeOnEnityActivityFinder

        public override bool ActivityPredicate(ActivityData activity, string elementId, string likerId)
        {
            var likedEntity = activity as LikeOnSeasonData;
            // Only SeasonId and LikerId are compared. The SeriesId stored by the season updater
            // plays no part in the match.
            return likedEntity != null && (likedEntity.SeasonId == elementId && likedEntity.LikerId == likerId);
        }

        #endregion
    }

    public class LikeOnEpisodeActivityUpdater : LikeOnItemActivityUpdater, ILikeOnEpisodeActivityUpdater
    {
        public LikeOnEpisodeActivityUpdater(UserConversations user)
            : base(user)
        {
        }

        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.Episode;
        }

        public void Add(string seriesId, string seasonId, string episodeId, string likerId)
        {
            // Stores the full series, season and episode path. The matching finder below compares
            // only EpisodeId and LikerId.
            var activityEpisode = new LikeOnEpisodeData(ActivityFactory.Create(User.Id)) { SeriesId = seriesId, SeasonId = seasonId, EpisodeId = episodeId, LikerId = likerId };
            AddActivity(activityEpisode);
        }
    }

    public class LikeOnEpisodeActivityFinder : LikeOnEnityActivityFinder
    {
        #region Overrides of LikeOnEnityActivityFinder

        public override bool ActivityPredicate(ActivityData activity, string elementId, string likerId)
        {
            var likedEntity = activity as LikeOnEpisodeData;
            return likedEntity != null && (likedEntity.EpisodeId == elementId && likedEntity.LikerId == likerId);
        }

        #endregion
    }

    /// <summary>
    /// Implements the finder interface directly rather than deriving from
    /// LikeOnEnityActivityFinder, so it carries its own Find.
    /// </summary>
    public class LikeOnNewsActivityFinder : ILikeOnEntityActivityFinder
    {
        #region Implementation of IActivityFinder<in string,in string>

        public ActivityData Find(IEnumerable<ActivityData> activities, string newsId, string likerId)
        {
            // A null list yields null instead of an exception. An empty list or one with no match
            // also yields null through FirstOrDefault.
            if (activities == null)
                return null;

            // When several records match, only the first in list order is returned.
            return activities.FirstOrDefault(a => ActivityPredicate(a, newsId, likerId));
        }

        public bool ActivityPredicate(ActivityData activity, string newsId, string likerId)
        {
            var likedNews = activity as LikeOnNewsData;
            return likedNews != null && (likedNews.NewsId == newsId && likedNews.LikerId == likerId);
        }

        #endregion
    }

    public class LikeOnPersonActivityFinder : ILikeOnEntityActivityFinder
    {
        #region Implementation of IActivityFinder<in string,in string>

        public ActivityData Find(IEnumerable<ActivityData> activities, string personId, string likerId)
        {
            if (activities == null)
                return null;

            return activities.FirstOrDefault(a => ActivityPredicate(a, personId, likerId));
        }

        /// <summary>
        /// The second parameter is compared with PersonId, whatever its name says.
        /// </summary>
        public bool ActivityPredicate(ActivityData activity, string newsId, string likerId)
        {
            var likedPerson = activity as LikeOnPersonData;
            return likedPerson != null && (likedPerson.PersonId == newsId && likedPerson.LikerId == likerId);
        }

        #endregion
    }

    /// <summary>
    /// Find is shared here, and subclasses supply only the match rule for a Guid note id plus a
    /// liker id.
    /// </summary>
    public abstract class LikeOnItemNoteActivityFinder : ILikeOnItemNoteActivityFinder
    {
        #region Implementation of IActivityFinder<in Guid,in string>

        public ActivityData Find(IEnumerable<ActivityData> activities, Guid roleNoteId, string likerId)
        {
            if (activities == null)
                return null;

            return activities.FirstOrDefault(a => ActivityPredicate(a, roleNoteId, likerId));
        }

        #endregion

        #region Implementation of IActivityPredicate<in Guid,in string>

        public abstract bool ActivityPredicate(ActivityData activity, Guid itemNoteId, string likerId);

        #endregion
    }

    public class LikeOnRoleNoteActivityFinder : LikeOnItemNoteActivityFinder
    {
        #region Overrides of LikeOnItemNoteActivityFinder

        public override bool ActivityPredicate(ActivityData activity, Guid itemNoteId, string likerId)
        {
            // Matches through the ILikeRoleNotable interface rather than one concrete class, so
            // any activity type implementing it can match on RoleNote and LikerId.
            var likedRoleNote = activity as ILikeRoleNotable;
            return likedRoleNote != null && (likedRoleNote.RoleNote == itemNoteId && likedRoleNote.LikerId == likerId);
        }

        #endregion
    }

    public abstract class LikeOnItemNoteActivityUpdater : UserActivityUpdater, ILikeOnItemNoteActivityUpdater
    {
        protected LikeOnItemNoteActivityUpdater(UserConversations user) : base(user){}

        public void Remove(Guid roleNoteId, string likerId, ElementNoterType type)
        {
            // The finder is looked up by the enum value's text as a registration name, so the
            // container must resolve a finder under each ElementNoterType passed in. The
            // registration chosen decides which activities can match.
            var activityFinder = Container.Resolve<ILikeOnItemNoteActivityFinder>(type.ToString());

            var activity = activityFinder.Find(User.Activities, roleNoteId, likerId);

            // With no matching like, neither the user nor ActivityUpdater is touched, so removing
            // an unknown like does nothing.
            if (activity == null)
                return;

            // RemoveAll drops every matching record, not just the one found, so duplicate likes by
            // the same liker on the same note all leave the user's list.
            User.Activities.RemoveAll(a => activityFinder.ActivityPredicate(a, roleNoteId, likerId));

            // The user is saved before the store removal. Only the first match's Id goes to
            // ActivityUpdater.Remove, so a duplicate's own Id is not passed there.
            UserUpdater.UpdateUser(User);
            ActivityUpdater.Remove(activity.Id);
        }
    }

    public class LikeOnMovieRoleNoteActivityUpdater : LikeOnItemNoteActivityUpdater, ILikeOnMovieRoleNoteActivityUpdater
    {
        public LikeOnMovieRoleNoteActivityUpdater(UserConversations user)
            : base(user)
        {
        }

        public void Add(string movieId, Guid roleNoteId, string likerId, string roleNoterId)
        {
            var activityMovieRoleNote = new LikeOnMovieRoleNoteData(ActivityFactory.Create(User.Id))
            {
                MovieId = movieId,
                RoleNote = roleNoteId,
                LikerId = likerId,
                RoleNoterId = roleNoterId
            };

            // Only the four-argument Add is declared here, so this one-argument call binds to the
            // inherited Add that takes an activity.
            this.Add(activityMovieRoleNote);
        }
    }

    public class LikeOnEpisodeRoleNoteActivityUpdater : LikeOnItemNoteActivityUpdater, ILikeOnEpisodeRoleNoteActivityUpdater
    {
        public LikeOnEpisodeRoleNoteActivityUpdater(UserConversations user)
            : base(user)
        {
        }

        public void Add(string seriesId, string seasonId, string episodeId, Guid roleNoteId, string likerId, string roleNoterId)
        {
            var activityEpisodeRoleNote = new LikeOnEpisodeRoleNoteData(ActivityFactory.Create(User.Id))
            {
                SeriesId = seriesId,
                SeasonId = seasonId,
                EpisodeId = episodeId,
                RoleNote = roleNoteId,
                LikerId = likerId,
                RoleNoterId = roleNoterId
            };

            // Same as the movie variant, but the record keeps the series, season and episode ids
            // instead of a movie id.
            Add(activityEpisodeRoleNote);
        }
    }
}
