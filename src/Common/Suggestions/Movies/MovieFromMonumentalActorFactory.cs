/*
 * Stores the suggestion user passed to its constructor in a private field; Build takes no input
 * and returns nothing.
 */
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public class MovieFromMonumentalActorFactory
    {
        IUserSuggestable _user;
        public MovieFromMonumentalActorFactory(IUserSuggestable user)
        {
            _user = user;
        }

        public void Build()
        {
        }
    }
}
