/*
 * Returns the evaluation element of the given type from a film's local critics. The critics pack,
 * its element list and the element itself are created when missing, so the caller always gets an
 * element attached to the film.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public class FilmCategoryEvaluatedAddProvider : IFilmCategoryEvaluatedAddProvider
    {
        public EvaluatedElement Build(IFilmEvaluatable parent, EvaluateElementType type)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            if (parent.LocalCritics == null) parent.LocalCritics = new EvaluatePack();
            if (parent.LocalCritics.EvaluateElements == null) parent.LocalCritics.EvaluateElements = new List<EvaluatedElement>();
            // Only one element per type is created here. If several already share a type, the
            // first is returned.
            var element = parent.LocalCritics.EvaluateElements.FirstOrDefault(a => a.Type == type);
            if (element == null)
            {
                element = new EvaluatedElement {Type = type};
                parent.LocalCritics.EvaluateElements.Add(element);
            }
            return element;
        }
    }
}
