using System.Linq;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;

namespace Common.Core.Note.Builders
{
    /// <summary>
    /// Class tha allow to validate the info movies into user
    /// </summary>
    public class MovieLikedEntitiesChecker : IItemLikedEntitiesChecker
    {
        #region Private fields

        /// <summary>
        /// To manage a message with the error status
        /// </summary>
        private string _message;

        #endregion

        #region Public methods
        /// <summary>
        /// Method that allow to get the error status message
        /// </summary>
        /// <returns>The message that explain the error</returns>
        public string GetMessage()
        {
            return _message;
        }

        /// <summary>
        /// Method that allow to validate that the user contains the info about liked movies
        /// </summary>
        /// <param name="user">The user to validate</param>
        /// <returns>True when the liked movies info is valid, otherwise false</returns>
        public bool IsValid(UserConversations user)
        {
            // Checks run in this order because each one dereferences what the previous one proved
            // non-null.
            if (user.Movies == null)
            {
                // The message is only written on failure and never cleared, so after a later
                // success GetMessage still returns the last failure text. Read it right after a
                // false result.
                _message = $"{nameof(user.Movies)} for user {user.Id} is null";
                return false;
            }
            if (user.Movies.Elements == null)
            {
                _message = $"{nameof(user.Movies.Elements)} for user {user.Id} is null";
                return false;
            }
            // Elements holding a null entry is rejected even when the list is otherwise usable.
            if (user.Movies.Elements.Any(a => a == null))
            {
                _message = $"{nameof(user.Movies.Elements)} has some element to null";
                return false;
            }
            return true;
        }

        #endregion
    }
}
