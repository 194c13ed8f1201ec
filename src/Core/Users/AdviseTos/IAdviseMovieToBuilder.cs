/*
 * Declares handling a movie advice request on behalf of a sender id.
 */
namespace Common.Core.Users.AdviseTos
{
    public interface IAdviseMovieToBuilder
    {
        void Build(string sender, AdviseMovieToRequest request);
    }
}
