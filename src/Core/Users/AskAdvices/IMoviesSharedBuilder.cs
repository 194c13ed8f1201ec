/*
 * Declares changes to a list of propagated items: adding an entity for a destination user or email
 * with a state, or removing one for a user.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations.Contacts;

namespace Common.Core.Users.AskAdvices
{
    public interface IMoviesSharedBuilder
    {
        void AddMovieByUser(List<UserPropagatedItems> items, string UserDest, string entityId, UserPropagatedItemState status);
        void RemoveMovieByUser(List<UserPropagatedItems> items, string UserDest, string entityId);
        void AddMovieByEmail(List<UserPropagatedItems> items, string EmailDest, string entityId, UserPropagatedItemState status);
    }
}
