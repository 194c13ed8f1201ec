/*
 * Records that a movie was notified to a contact, at most once per contact and movie, and saves
 * the user only when a new record is written.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Evrifen.Bot.UI.Core.Conversations.Delivers.MovieToUser;
using System;

namespace Common.Updaters.Notes
{
    public class UserNotifiedMovieRepositoryPusher : UserPropagedMovieRepositoryPusher
    {
     
        public UserNotifiedMovieRepositoryPusher(UserConversations user,
            UserMoviePropaged element, UserPropagatedItemState state) : base(user, element, state)
        {
        }


        /// <summary>
        /// Returns false whatever the data, which leaves duplicate detection to Push.
        /// </summary>
        public override bool AreadyExist()
        {
            return false;
        }

        /// <summary>
        /// base.Push runs first so that User.Contacts is non-null before it is queried. The
        /// duplicate check uses only LocalElement.UserId and MovieUrl, so a repeat with a different
        /// State is ignored rather than updated.
        /// </summary>
        public override void Push()
        {
            base.Push();
            if (User.Contacts.AreadyNotifiedMovie(LocalElement.UserId, LocalElement.MovieUrl))
                return;

            User.Contacts.AddNotifiedMovie(LocalElement.UserId, LocalElement.MovieUrl, State);
            Commit();
        }

        public override void Update()
        {
            throw new NotImplementedException();
        }

        public override void Remove()
        {
            throw new NotImplementedException();
        }
    }
}
