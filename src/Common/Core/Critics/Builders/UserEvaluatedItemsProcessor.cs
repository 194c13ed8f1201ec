/*
 * Merges evaluations into a result list, one item per noter, changing the list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Evrifen.Service.Utilities;

namespace Common.Core.Critics.Builders
{
    public class UserEvaluatedItemsProcessor : IUserEvaluatedItemsProcessor
    {
        public void Compute(List<EvaluatedItem> result, List<EvaluatedItem> items)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }
            if (items == null)
            {
                return;
            }
            foreach (var userItems in items.Where(a => a != null && !Utility.IsNullOrEmpty(a.Noter)).GroupBy(a => a.Noter))
            {
                // The comment kept is the first one that is neither empty nor the text "null". It
                // is null if none qualifies.
                var comment = userItems.Select(a => a.Comment).FirstOrDefault(a => !Utility.IsNullOrEmpty(a) && a != "null");
                var userItem = result.FirstOrDefault(a => a.Noter == userItems.Key);
                // A noter already in the result keeps its note and id. Only an empty or "null"
                // comment is replaced.
                if (userItem != null)
                {
                    if (Utility.IsNullOrEmpty(userItem.Comment) || userItem.Comment == "null")
                    {
                        userItem.Comment = comment;
                    }
                    continue;
                }
                // A new noter gets the first item's id and the mean note: notes 3 and 5 give 4.
                result.Add(new EvaluatedItem
                {
                    Id = userItems.First().Id,
                    Noter = userItems.Key,
                    Note = userItems.Average(a => a.Note),
                    Comment = comment
                });
            }
        }
    }
}
