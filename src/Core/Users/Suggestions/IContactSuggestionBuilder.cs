/*
 * Declares one page of suggested contacts for a user, selected by start and offset.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Suggestions
{
    public interface IContactSuggestionBuilder
    {
        IEnumerable<UserConversations> Suggest(string userId, int start, int offset);
    }
}
