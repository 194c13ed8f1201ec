/*
 * Stores a user's contacts as user id strings, plus lists of movies exchanged with them, each list
 * grouped by contact in UserPropagatedItems. Notified and shared movies go through two private
 * helpers. HasMovie tells whether a movie url is already recorded for a contact. AddMovie creates
 * the contact's group on first use and appends each movie only once. The add methods recreate
 * their list if it was set to null, so they still work after the list has been cleared to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    /// <summary>
    /// The contacts of the user and the movies exchanged with them (advices asked, proposed, notified and shared movies)
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserContactsSystem
    {
        public UserContactsSystem()
        {
            Users = new List<string>();
            AskAdviceItems = new List<UserPropagatedItems>();
            ProposedItems = new List<UserPropagatedItems>();
            NotifiedItems = new List<UserPropagatedItems>();
            SharedItems = new List<UserPropagatedItems>();
            InvitedUsers = new List<UserInvited>();
        }

        [DataMember]
        public List<string> Users { get; set; }

        [DataMember]
        public List<UserPropagatedItems> AskAdviceItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> ProposedItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> NotifiedItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> SharedItems { get; set; }

        [DataMember]
        public List<UserInvited> InvitedUsers { get; set; }

        #region Notified movies

        public bool AreadyNotifiedMovie(string userId, string movieUrl)
        {
            return HasMovie(NotifiedItems, userId, movieUrl);
        }

        public void AddNotifiedMovie(string userId, string movieUrl, UserPropagatedItemState state)
        {
            if (NotifiedItems == null)
                NotifiedItems = new List<UserPropagatedItems>();

            AddMovie(NotifiedItems, userId, movieUrl, state);
        }

        #endregion

        #region Shared movies

        public bool AreadySharedMovie(string userId, string movieUrl)
        {
            return HasMovie(SharedItems, userId, movieUrl);
        }

        public void AddSharedMovies(string userId, string movieUrl, UserPropagatedItemState state)
        {
            if (SharedItems == null)
                SharedItems = new List<UserPropagatedItems>();

            AddMovie(SharedItems, userId, movieUrl, state);
        }

        #endregion

        private static bool HasMovie(IEnumerable<UserPropagatedItems> items, string userId, string movieUrl)
        {
            // A null list, a contact with no group, or a group whose MoviesShared is null all
            // count as not yet recorded. Movies are compared through the Id, which holds the movie
            // url.
            return items != null && items.Any(a => a.UserId == userId && a.MoviesShared != null && a.MoviesShared.Any(b => b.Id == movieUrl));
        }

        private static void AddMovie(List<UserPropagatedItems> items, string userId, string movieUrl, UserPropagatedItemState state)
        {
            // Only the first group with this user id is used, which keeps one group per contact as
            // long as groups are added through this method.
            var item = items.FirstOrDefault(a => a.UserId == userId);
            if (item == null)
            {
                item = new UserPropagatedItems { UserId = userId };
                items.Add(item);
            }

            if (item.MoviesShared == null)
                item.MoviesShared = new List<UserPropagatedItem>();

            // A movie that is already in the group is left as it is, keeping its first state;
            // adding the same url again with another state changes nothing.
            if (item.MoviesShared.All(a => a.Id != movieUrl))
            {
                item.MoviesShared.Add(new UserPropagatedItem { Id = movieUrl, State = state });
            }
        }
    }
}
