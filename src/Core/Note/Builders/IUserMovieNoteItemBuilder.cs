/*
 * Declares building one movie note item response from user, movie and note ids.
 */
using System;
using Common.Core.Note.MovieUserNotes.Models;

namespace Common.Core.Note.Builders
{
    public interface IUserMovieNoteItemBuilder
    {
        UserMovieNoteItemResponse GetNoteItem(string userid, string movieid, Guid noteid);
    }
}
