/*
 * Declares handling an AskAdviceRequest on behalf of a sender.
 */
namespace Common.Core.Users.AskAdvices
{
    public interface IAskAdviceForMovieBuilder
    {
        void Build(string sender, AskAdviceRequest request);
    }
}
