/*
 * Records a comment on a critic of a series episode as a user activity, with the series, season
 * and episode ids and the critic's author.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities.Critics
{
    public class CommentOnCritricEpisodeActivityUpdater : CommentActivityUpdater, ICommentOnCritricEpisodeActivityUpdater
    {
        public CommentOnCritricEpisodeActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Each call builds a fresh activity with no lookup, so repeated comments add separate
        /// entries; filmId is stored as SeriesId.
        /// </summary>
        public void Add(string filmId, string userCritic, Guid criticId, Guid commentId, string commentatorId, string seasonId, string episodeId)
        {
            var activity = new CommentOnCriticEpisodeData(ActivityFactory.Create(User.Id))
            {
                SeriesId = filmId,
                CriticId = criticId,
                CommentatorId = commentatorId,
                CommentId = commentId,
                SeasonId = seasonId,
                EpisodeId = episodeId,
                UserCritic = userCritic
            };

            Add(activity);
        }
    }
}
