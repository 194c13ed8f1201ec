/*
 * Reports whether the user has any liked tags and logs when they have none.
 */
using System;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Users.Tags
{
    /// <summary>
    /// Whether the user chose the tags of the movies he likes
    /// </summary>
    public class UserTagsValidator : IUserTagsValidator
    {
        private readonly ILogger _logger;

        public UserTagsValidator(ILogger logger)
        {
            _logger = logger ?? LogManager.GetCurrentClassLogger();
        }

        public bool Validate(UserConversations user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // A null result from GetTagsLiked falls through the null-conditional to false, so a
            // user who never picked tags fails validation instead of throwing.
            var value = user.GetTagsLiked()?.HasElements() ?? false;
            if (!value)
            {
                _logger.Info($"The user {user.Id} has no tags");
            }
            return value;
        }
    }
}
