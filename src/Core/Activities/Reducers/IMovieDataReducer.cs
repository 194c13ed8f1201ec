/*
 * Declares the Basic and WithNote reducer kinds and a contract that maps a Cinema to a Cinema.
 */
using Common.SharedObject.Cinemas;

namespace Common.Core.Activities.Reducers
{
    public enum MovieDataReducerType { Basic, WithNote }

    public interface IMovieDataReducer
    {
        Cinema GetMovie(Cinema movie);
    }
}
