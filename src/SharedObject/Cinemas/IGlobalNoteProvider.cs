/*
 * Computes a double global note from a notable film's data.
 */
using Common.SharedObject.Conversations;

namespace Common.SharedObject.Cinemas
{
    public interface IGlobalNoteProvider
    {
        double GetGlobalNote(IFilmNotable input);
    }
}
