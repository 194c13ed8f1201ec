/*
 * Ranks award names against a fixed list of known ceremonies, where a lower index means a higher
 * rank, and sorts a list of names by that rank.
 */
using System.Collections.Generic;
using System.Linq;
using Evrifen.Service.Utilities;

namespace Common.SharedObject.Award
{
    public class AwardClassification : IAwardClassification
    {
        private readonly List<string> _classification;

        public AwardClassification()
        {
            _classification = new List<string>
            {
                "oscar",
                "palme d'or",
                "golden globe",
                "césar",
                "bafta",
                "emmy",
                "cannes",
                "venise",
                "berlin",
                "screen actors guild",
                "saturn"
            };
        }

        public int GetClassification(string name)
        {
            if (name.IsNullOrEmpty())
            {
                return -1;
            }
            var lowerName = name.ToLower().Trim();
            // Returns the index of the first list entry found inside the lowercased, trimmed name,
            // or -1 when there is none. For example, "Best Film Oscar" gives 0.
            return _classification.FindIndex(a => lowerName.Contains(a));
        }

        public List<string> GetClassification(List<string> names)
        {
            if (names == null)
            {
                return new List<string>();
            }
            // Unknown names sort last and come out as empty strings, so the result keeps one entry
            // per input: ["BAFTA", "misc", "Oscar"] gives ["oscar", "bafta", ""].
            return names
                .Select(GetClassification)
                .OrderBy(a => a < 0 ? int.MaxValue : a)
                .Select(a => a < 0 ? string.Empty : _classification[a])
                .ToList();
        }
    }
}
