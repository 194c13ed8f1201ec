/*
 * Adds an evaluated item to an element unless an item with the same id is already there, creating
 * the item list when missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public class FilmEvaluatedItemAdder : IFilmEvaluatedItemAdder
    {
        public void Build(EvaluatedElement parent, EvaluatedItem child)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (parent.Items == null) parent.Items = new List<EvaluatedItem>();
            // An existing item with the same id is kept unchanged. The new one is neither merged
            // into it nor added.
            if (parent.Items.All(a => a.Id != child.Id))
            {
                parent.Items.Add(child);
            }
        }
    }
}
