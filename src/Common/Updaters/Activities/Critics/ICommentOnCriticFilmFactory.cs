/*
 * Factory contract: CreateData receives an existing ActivityData element with critic, film,
 * comment and user identifiers and a film kind, and returns an ActivityData.
 */
using Common.Datas.CollectionFactories.Activities;
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ICommentOnCriticFilmFactory
    {
        ActivityData CreateData(Datas.CollectionFactories.Activities.ActivityData element, System.Guid criticId, string filmId, string criticUser, Guid commentId, string userid, CommentOnCriticFilmType type);
    }
}
