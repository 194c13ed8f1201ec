/*
 * Adds note activities for episode categories and episode roles, reusing any existing activity for
 * the same note id instead of creating a second one. Each Add looks the note id up through the
 * finder field inherited from its base updater. A found activity is taken out of User.Activities.
 * Either that activity or a newly built record then goes to the inherited Add, and the method
 * returns the activity's Id.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class NoteOnEpisodeCategoryActivityUpdater : NoteOnMovieCategoryUpdater, INoteOnEpisodeCategoryActivityUpdater
    {
        public NoteOnEpisodeCategoryActivityUpdater(UserConversations user)
            : base(user)
        {
        }
        public string Add(string seriesId, string seasonId, string episodeId, Guid categoryNoteId, string catategoryNoterId)
        {
            // Only the category note id is used to look up an existing activity; the series,
            // season and episode ids play no part.
            var activity = ActivityFinder.Find(User.Activities, categoryNoteId);

            // A found entry leaves the list here, and the same object is added back below. It
            // keeps its Id and its stored ids, and this call's seriesId, seasonId and episodeId
            // are ignored.
            if (activity != null)
                User.Activities.RemoveAll(a => a.Id == activity.Id);

            if (activity == null)
            {
                activity = new NoteOnEpisodeCategoryData(ActivityFactory.Create(User.Id))
                {
                    SeriesId = seriesId,
                    SeasonId = seasonId,
                    EpisodeId = episodeId,
                    CategoryNoteId = categoryNoteId,
                    CategoryNoterId = catategoryNoterId
                };
            }

            Add(activity);

            return activity.Id;
        }
    }

    public class NoteOnEpisodeRoleActivityUpdater : NoteOnItemRoleUpdater, INoteOnEpisodeRoleActivityUpdater
    {
        public NoteOnEpisodeRoleActivityUpdater(UserConversations user)
            : base(user)
        {

        }
        public string Add(string seriesId, string seasonId, string episodeId, Guid roleNoteId, string roleNoterId)
        {
            // Same reuse rule as the category updater, keyed on roleNoteId; when a match exists,
            // the item ids passed in are not applied.
            var activity = ActivityFinder.Find(User.Activities, roleNoteId);

            if (activity != null)
                User.Activities.RemoveAll(a => a.Id == activity.Id);

            if (activity == null)
            {
                activity = new NoteOnEpisodeRoleData(ActivityFactory.Create(User.Id))
                {
                    SeriesId = seriesId,
                    SeasonId = seasonId,
                    EpisodeId = episodeId,
                    RoleNote = roleNoteId,
                    RoleNoterId = roleNoterId
                };
            }

            Add(activity);

            return activity.Id;
        }
    }
}
