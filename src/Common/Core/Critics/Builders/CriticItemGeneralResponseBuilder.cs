/*
 * Wraps the first general rating written by userId as a General critic response, or returns null
 * when the user has none.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.Critics.Models;
using Common.SharedObject;

namespace Common.Core.Critics.Builders
{
    public class CriticItemGeneralResponseBuilder : ICriticItemGeneralResponseBuilder
    {
        public CriticItemResponse Build(List<EvaluatedItem> items, string userId)
        {
            // items must not be null here, because FirstOrDefault on a null list throws.
            var item = items.FirstOrDefault(a => a.Noter == userId);
            return item == null ? null : new CriticItemResponse {Critic = item, Type = CriticItemType.General};
        }
    }
}
