/*
 * Computes one note for a liked film by averaging the degrees of its critics, its local critics
 * and its roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.SharedObject.Cinemas
{
    public class GlobalNoteProvider : IGlobalNoteProvider
    {
        public double GetGlobalNote(IFilmNotable input)
        {
            if (input == null) throw new ArgumentNullException(nameof(input));

            var degrees = new List<double>();
            // Null collections and null entries are skipped, so a missing source does not stop the
            // others from counting.
            if (input.Critics != null)
                degrees.AddRange(input.Critics.Where(a => a != null).Select(a => a.Degree));
            if (input.LocalCritics?.Elements != null)
                degrees.AddRange(input.LocalCritics.Elements.Where(a => a != null).Select(a => a.Degree));
            if (input.Roles != null)
                degrees.AddRange(input.Roles.Where(a => a != null).Select(a => a.Degree));

            // Zero and negative degrees mean "no note" and are left out of the average. For
            // example, degrees 4, 0 and 3 give 3.5, and no positive degree at all gives 0.
            degrees = degrees.Where(a => a > 0).ToList();

            return degrees.Any() ? Math.Round(degrees.Average(), 1) : 0;
        }
    }
}
