/*
 * Builds one Role critic response for each actor the user rated. Each response pairs that rating
 * with a base copy of the actor. A null actor list yields an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.Critics.Models;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;

namespace Common.Core.Critics.Builders
{
    public class CriticItemRoleResponseBuilder : ICriticItemRoleResponseBuilder
    {
        public List<CriticItemResponse> Build(List<Actor> actors, string userId)
        {
            var list = new List<CriticItemResponse>();
            if (actors == null)
            {
                return list;
            }

            foreach (var actor in actors)
            {
                // The null-conditional chain skips actors with no evaluation or no items. Only the
                // user's first rating for each actor is used.
                var item = actor.EvaluateElement?.Items?.FirstOrDefault(a => a.Noter == userId);
                if (item == null)
                {
                    continue;
                }

                list.Add(new CriticItemResponse()
                {
                    Critic = new RolEvaluatedItemResponse(item) {Person = new ActorBase(actor)},
                    Type = CriticItemType.Role
                });
            }

            return list;
        }
    }
}
