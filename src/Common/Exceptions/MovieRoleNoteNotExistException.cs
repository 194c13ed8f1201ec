/*
 * Exception for a role note missing on a movie. It can be created bare or with a message naming
 * the note and movie ids.
 */
using System;

namespace Common.Exceptions
{
    public class MovieRoleNoteNotExistException : Exception
    {
        public MovieRoleNoteNotExistException()
        {

        }
        public MovieRoleNoteNotExistException(string noteId, string movieId)
            : base(string.Format("role note with id {0} of movie {1} doesn't exist", noteId, movieId))
        {

        }
    }
}
