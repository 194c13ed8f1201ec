/*
 * Records a comment on an episode's role note. Add builds a CommentOnEpisodeRoleNoteData seeded by
 * ActivityFactory.Create(User.Id) and hands it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnEpisodeRoleNoteUpdater : CommentActivityUpdater, ICommentOnEpisodeRoleNoteUpdater
    {
        public CommentOnEpisodeRoleNoteUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string seriesId, string seasonId, string episodeId, Guid roleNoteId, string commentatorId, string roleNoterId)
        {
            // roleNoteId is stored in the RoleNote property, and roleNoterId is stored in
            // RoleNoterId.
            var activity = new CommentOnEpisodeRoleNoteData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                SeriesId = seriesId,
                SeasonId = seasonId,
                EpisodeId = episodeId,
                RoleNote = roleNoteId,
                CommentatorId = commentatorId,
                RoleNoterId = roleNoterId
            };

            Add(activity);
        }
    }
}
