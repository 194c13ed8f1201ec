/*
 * Declares recording a responder's typed response to an asker about a movie.
 */
namespace Common.Core.Users.ResponseAskAdvices
{
    public interface IResponseForMovieAdviceAskingBuilder
    {
        void Build(string responderId, string askerId, string movieId, ResponseForMovieAdviceAskingType responseType);
    }
}
