/*
 * Collects every evaluation left by one noter, either across actors' role evaluations or across
 * the category elements of an evaluation pack. Each match is wrapped in a response that carries
 * its actor or category type. Film results also pass through an image factory, which is resolved
 * once from the Unity container.
 */
using Common.Containers;
using Common.Factories;
using Common.SharedObject.PersonBases;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.SharedObject.Conversations
{
    public class EvaluatedItemsFinder : IEvaluatedItemsFinder
    {
        private readonly IEvaluatedFilmWithImageFactory _evaluatedFilmWithImageFactory;

        public EvaluatedItemsFinder()
        {
            _evaluatedFilmWithImageFactory = UnityContainerCommon.GetContainer().Resolve<IEvaluatedFilmWithImageFactory>();
        }

        public List<RolEvaluatedItemResponse> Find(List<Actor> actors, string noter)
        {
            var response = new List<RolEvaluatedItemResponse>();
            foreach (var actor in actors)
            {
                // At most one item is taken per actor, the first whose Noter matches. Actors
                // without an EvaluateElement are skipped.
                var foundItem = actor.EvaluateElement?.Items.FirstOrDefault(a => a.Noter == noter);
                if (foundItem != null)
                {
                    response.Add(new RolEvaluatedItemResponse(foundItem) { Person = actor });
                }
            }
            return response;

        }

        public List<EvaluatedItemFilm> Find(EvaluatePack evaluate, string noter)
        {
            var response = new List<EvaluatedItemFilm>();
            foreach (var element in evaluate.EvaluateElements)
            {
                var foundItem = element.Items?.FirstOrDefault(a => a.Noter == noter);

                if (foundItem != null)
                {
                    EvaluatedItemFilm itemFilm = new EvaluatedItemFilm(foundItem) { Type = element.Type };
                    // The category type is set before the factory call, so the factory receives an
                    // already typed film item.
                    response.Add(_evaluatedFilmWithImageFactory.Create(itemFilm));
                }
            }
            return response;
        }
    }
}
