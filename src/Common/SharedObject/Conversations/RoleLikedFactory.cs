/*
 * Creates RoleLiked entries stamped with the current local time. The overloads build on one
 * another.
 */
using System;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public class RoleLikedFactory : IRoleLikedFactory
    {
        public RoleLiked Create()
        {
            return new RoleLiked
            {
                Id = Guid.NewGuid(),
                Date = DateTime.Now
            };
        }

        public RoleLiked Create(Guid id, ActorBase actor)
        {
            return new RoleLiked
            {
                Id = id,
                Date = DateTime.Now,
                Person = GetPerson(actor)
            };
        }

        public RoleLiked Create(ActorBase actor)
        {
            var response = Create();
            response.Person = GetPerson(actor);
            return response;
        }

        /// <summary>
        /// Degree and pattern are set after Create(actor), which has already given a new Guid, the
        /// time and the copied actor.
        /// </summary>
        public RoleLiked Create(double degree, string pattern, ActorBase actor)
        {
            var response = Create(actor);
            response.Degree = degree;
            response.Pattern = pattern;
            return response;
        }

        /// <summary>
        /// Builds a new ActorBase from the given actor, so the role holds its own ActorBase object
        /// rather than the caller's; a null actor stays null.
        /// </summary>
        private static ActorBase GetPerson(ActorBase actor)
        {
            return actor == null ? null : new ActorBase(actor);
        }
    }
}
