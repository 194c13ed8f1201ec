/*
 * Suggest returns UserConversations for a user id, either alone or with category, tag and movie
 * lists.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace Common.Providers.Users
{
    public interface IContactSuggestionProvider
    {
        IEnumerable<UserConversations>Suggest(string userid, List<string> categories, List<string> tags, List<string> movies);

        IEnumerable<UserConversations> Suggest(string userid);
    }
}
