/*
 * Records a comment on an episode's category note. Add builds a CommentOnEpisodeCategoryNoteData
 * on ActivityFactory.Create(User.Id) and hands it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnEpisodeCategoryNoteUpdater : CommentActivityUpdater, ICommentOnEpisodeCategoryNoteUpdater
    {
        public CommentOnEpisodeCategoryNoteUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// The episode path, the note Guid, the commentator and the note's author all go into the
        /// record unchecked.
        /// </summary>
        public void Add(Guid commentId, string seriesId, string seasonId, string episodeId, Guid categoryNoteId, string commentatorId, string categoryNoterId)
        {
            var activity = new CommentOnEpisodeCategoryNoteData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                SeriesId = seriesId,
                SeasonId = seasonId,
                EpisodeId = episodeId,
                CategoryNoteId = categoryNoteId,
                CommentatorId = commentatorId,
                CategoryNoterId = categoryNoterId
            };

            Add(activity);
        }
    }
}
