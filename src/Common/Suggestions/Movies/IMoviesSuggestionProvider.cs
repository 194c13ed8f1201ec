/*
 * Returns cinemas suggested to a user within a date range, filtered by participants and a note
 * argument, with start and offset defaulting to 0 and -1.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public interface IMoviesSuggestionProvider
    {
         List<Cinema> GetMovies(UserConversations user, DateTime startDate, DateTime endDate,List<string> participants ,NoteArgumentEnity noteEntity , int start =0, int offset = -1);
    }
}
