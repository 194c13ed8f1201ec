/*
 * Declares preparing the movie suggestion compilation for one user id.
 */
namespace Common.Core.Users.Suggestions.Movies.Builders
{
    public interface IMoviesToSuggestCompileSetupper
    {
        void Setup(string userid);
    }
}
