/*
 * Updater whose Add takes film, critic, comment, commentator, season and episode identifiers;
 * other members are inherited from ICommentActivityUpdater.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ICommentOnCritricEpisodeActivityUpdater : ICommentActivityUpdater
    {
        void Add(string filmId, string userCritic, Guid criticId, Guid commentId, string commentatorId, String seasonId, String episodeId);
    }
}
