/*
 * Readable and writable list of ElementBaseLiked, whereas IFilmCriticable holds EvaluatedItem.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Notes
{
    public interface IUserFilmCriticable
    {
        List<ElementBaseLiked> Critics { get; set; }
    }
}
