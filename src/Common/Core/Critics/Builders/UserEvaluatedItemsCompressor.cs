/*
 * Reduces all evaluations of a film-like item to one item per noter. The processor first merges
 * the general critics, then the category and role items taken together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class UserEvaluatedItemsCompressor : IUserEvaluatedItemsCompressor
    {
        private readonly IUserEvaluatedItemsProcessor _userEvaluatedItemsProcessor;

        public UserEvaluatedItemsCompressor()
        {
            _userEvaluatedItemsProcessor = UnityContainerCommon.GetContainer().Resolve<IUserEvaluatedItemsProcessor>();
        }

        public List<EvaluatedItem> GetList(IFilmFullCriticable film)
        {
            if (film == null)
            {
                throw new ArgumentNullException(nameof(film));
            }
            var result = new List<EvaluatedItem>();
            // General critics are merged first, so a noter found there keeps that note, and later
            // category or role items can only fill in a missing comment. A noter who rated only
            // roles, say 2 and 4, gets a single item with note 3.
            _userEvaluatedItemsProcessor.Compute(result, film.Critics);
            var localItems = film.LocalCritics?.EvaluateElements?
                                 .Where(a => a?.Items != null)
                                 .SelectMany(a => a.Items) ?? new List<EvaluatedItem>();
            var roleItems = film.Actors?
                                .Where(a => a?.EvaluateElement?.Items != null)
                                .SelectMany(a => a.EvaluateElement.Items) ?? new List<EvaluatedItem>();
            _userEvaluatedItemsProcessor.Compute(result, localItems.Concat(roleItems).ToList());
            return result;
        }
    }
}
