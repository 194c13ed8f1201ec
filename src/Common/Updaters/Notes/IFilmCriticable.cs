/*
 * Exposes a readable and writable list of EvaluatedItem critics.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public interface IFilmCriticable
    {
        List<EvaluatedItem> Critics { get; set; }
    }
}
