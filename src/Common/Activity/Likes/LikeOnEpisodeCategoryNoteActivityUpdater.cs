/*
 * Records a like on an episode's category note. Add builds a LikeOnEpisodeCategoryNoteData on
 * ActivityFactory.Create(User.Id) and passes it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class LikeOnEpisodeCategoryNoteActivityUpdater : LikeOnItemNoteActivityUpdater, ILikeOnEpisodeCategoryNoteActivityUpdater
    {
        public LikeOnEpisodeCategoryNoteActivityUpdater(UserConversations user) : base(user)
        {
        }

         public void Add(string seriesId, string seasonId, string episodeId, Guid categoryId, string likerId, string categoryNoterId)
        {
            // The series, season and episode path is stored together with the note, and categoryId
            // goes into CategoryNoteId.
            var activity = new LikeOnEpisodeCategoryNoteData(ActivityFactory.Create(User.Id))
            {
                SeriesId = seriesId,
                SeasonId = seasonId,
                EpisodeId = episodeId,
                CategoryNoteId = categoryId,
                LikerId = likerId,
                CategoryNoterId = categoryNoterId
            };

            Add(activity);
        }
    }
}
