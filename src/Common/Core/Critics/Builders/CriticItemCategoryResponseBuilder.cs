/*
 * Collects one user's category ratings into critic responses tagged Category. It walks every
 * evaluated element and skips those with null Items. It keeps only items noted by userId and
 * copies each into an EvaluatedItemFilm. A factory resolved from the shared container then
 * converts each copy. A null input list yields an empty list.
 */
using System.Collections.Generic;
using Common.Containers;
using Common.Core.Critics.Models;
using Common.Factories;
using Common.SharedObject;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class CriticItemCategoryResponseBuilder : ICriticItemCategoryResponseBuilder
    {
        public List<CriticItemResponse> Build(List<EvaluatedElement> items, string userId)
        {
            var list = new List<CriticItemResponse>();
            if (items == null)
            {
                return list;
            }

            var factory = UnityContainerCommon.GetContainer().Resolve<IEvaluatedFilmWithImageFactory>();
            foreach (var element in items)
            {
                if (element.Items == null)
                {
                    continue;
                }

                foreach (var item in element.Items)
                {
                    if(item.Noter != userId)
                    {
                        continue;
                    }

                    // The copy takes its Type from the parent element, so later category lookups
                    // can tell which category each rating belongs to.
                    var response = factory.Create(new EvaluatedItemFilm(item) {Type = element.Type});
                    list.Add(new CriticItemResponse {Critic = response, Type = CriticItemType.Category});
                }
            }

            return list;
        }
    }
}
