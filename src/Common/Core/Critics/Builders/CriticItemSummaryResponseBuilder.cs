/*
 * Summarises the evaluations whose notes fall in a range. The summary holds either the highest or
 * the average note, the number of distinct noters, and how many evaluations carry a real comment.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.Critics.Models;
using Common.SharedObject;
using Evrifen.Service.Utilities;

namespace Common.Core.Critics.Builders
{
    public class CriticItemSummaryResponseBuilder : ICriticItemSummaryResponseBuilder
    {
        public CriticItemSummaryResponse GetResponse(List<EvaluatedItem> critics, double min, double max, MetricType type)
        {
            if (critics == null)
            {
                return null;
            }
            var items = critics.Where(a => a != null && IsInRange(a.Note, min, max)).ToList();
            // With the Max metric and nothing in range, the result is null. Any other metric gives
            // a response with note 0 and both counts at 0.
            if (type == MetricType.Max && !items.Any())
            {
                return null;
            }
            // A comment that is empty or the literal text "null" is not counted as a critic.
            return new CriticItemSummaryResponse
            {
                Note = !items.Any() ? 0 : type == MetricType.Max ? items.Max(a => a.Note) : items.Average(a => a.Note),
                NotersCount = items.Select(a => a.Noter).Distinct().Count(),
                CriticsCount = items.Count(a => !Utility.IsNullOrEmpty(a.Comment) && a.Comment != "null")
            };
        }

        /// <summary>
        /// The upper bound is inclusive. The lower bound is exclusive unless min is 0 or below: for
        /// min 2 and max 5, a note of 2 is out and 5 is in; for min 0, a note of 0 is in.
        /// </summary>
        private static bool IsInRange(double note, double min, double max)
        {
            return note <= max && (note > min || (min <= 0 && note >= min));
        }
    }
}
