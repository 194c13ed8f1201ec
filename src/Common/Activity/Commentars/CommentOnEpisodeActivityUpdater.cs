/*
 * Records a comment on an episode, addressed by series, season and episode ids. The record is a
 * CommentOnEpisodeData built on ActivityFactory.Create(User.Id) and passed to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnEpisodeActivityUpdater : CommentActivityUpdater, ICommentOnEpisodeActivityUpdater
    {
        public CommentOnEpisodeActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// None of the arguments is checked here; they are copied into the record as given.
        /// </summary>
        public void Add(Guid commentId, string seriesId, string seasonId, string episodeId, string commentatorId)
        {
            var activity = new CommentOnEpisodeData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                SeriesId = seriesId,
                SeasonId = seasonId,
                EpisodeId = episodeId,
                CommentatorId = commentatorId
            };

            Add(activity);
        }
    }
}
