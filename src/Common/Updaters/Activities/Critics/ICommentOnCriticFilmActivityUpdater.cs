/*
 * Defines a Movie/Series kind and an updater whose Add takes critic, film, comment and commentator
 * ids plus that kind; other members are inherited from ICommentActivityUpdater.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public enum CommentOnCriticFilmType
    {
        Movie,
        Series
    }

    public interface ICommentOnCriticFilmActivityUpdater : ICommentActivityUpdater
    {
        void Add(Guid criticId, string filmId, string criticUser, Guid commentId, String commentatorId, CommentOnCriticFilmType type);
    }
}
