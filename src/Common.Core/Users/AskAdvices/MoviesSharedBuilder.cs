/*
 * Keeps a list of shared-movie entries per recipient, keyed either by user id or by email address.
 * The add methods find or create the recipient's entry, add the movie once with the given state,
 * and append the entry to the list only when it was newly created. They change the passed list in
 * place and leave saving to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Common.SharedObject.Cinemas;

namespace Common.Core.Users.AskAdvices
{
    public class MoviesSharedBuilder : IMoviesSharedBuilder
    {
        public void AddMovieByUser(List<UserPropagatedItems> items, string UserDest, string entityId, UserPropagatedItemState status)
        {
            // SingleOrDefault throws if two entries share a user id, so the list must hold at most
            // one entry per recipient, which the final append check keeps.
            var itemReceiver = items.SingleOrDefault(a => a.UserId == UserDest) ?? new UserPropagatedItems() { UserId = UserDest };
            if (itemReceiver.MoviesShared == null)
                itemReceiver.MoviesShared = new List<UserPropagatedItem>();
            // A movie already present keeps its existing state; an entry stored as sent is not
            // switched to received by a later call.
            if (itemReceiver.MoviesShared.All(a => a.Id != entityId))
            {
                itemReceiver.MoviesShared.Add(new UserPropagatedItem()
                {
                    Id = entityId,
                    State = status
                });
            }            
            if (items.All(a => a.UserId != UserDest))
            {
                items.Add(itemReceiver);
            }
        }

        public void RemoveMovieByUser(List<UserPropagatedItems> items, string UserDest, string entityId)
        {
            // Precondition: the recipient already has an entry with a movie list, otherwise this
            // throws.
            var itemReceiver = items.SingleOrDefault(a => a.UserId == UserDest);
            itemReceiver.MoviesShared.RemoveAll(a => a.Id == entityId);
        }

        public void AddMovieByEmail(List<UserPropagatedItems> items, string EmailDest, string entityId, UserPropagatedItemState status)
        {
            // Matching is on the exact address string, so two spellings of one address give two
            // entries.
            var itemReceiver = items.SingleOrDefault(a => a.Email == EmailDest) ?? new UserPropagatedItems() { Email = EmailDest };
            if (itemReceiver.MoviesShared == null)
                itemReceiver.MoviesShared = new List<UserPropagatedItem>();
            if (itemReceiver.MoviesShared.All(a => a.Id != entityId))
            {
                itemReceiver.MoviesShared.Add(new UserPropagatedItem()
                {
                    Id = entityId,
                    State = status
                });
            }            
            if (items.All(a => a.Email != EmailDest))
            {
                items.Add(itemReceiver);
            }
        }

        
    }
}
