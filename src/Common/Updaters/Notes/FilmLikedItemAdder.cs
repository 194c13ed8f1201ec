/*
 * Adds a liked element to a film's local critics unless one with the same id is already there. The
 * critics pack and its list are created when missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Notes
{
    public class FilmLikedItemAdder : IFilmLikedItemAdder
    {
        public void Build(IFilmNotable parent, ElementBaseLiked child)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (parent.LocalCritics == null) parent.LocalCritics = new FilmLikedEvaluatePack();
            if (parent.LocalCritics.Elements == null) parent.LocalCritics.Elements = new List<FilmItemLiked>();
            if (parent.LocalCritics.Elements.All(a => a.Id != child.Id))
            {
                // A child that is not already a FilmItemLiked is wrapped by the FilmItemLiked
                // constructor that takes it, because the list holds only that type.
                parent.LocalCritics.Elements.Add(child as FilmItemLiked ?? new FilmItemLiked(child));
            }
        }
    }
}
