/*
 * Creates ElementBaseLiked instances from a note and a comment.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public class ElementBaseLikedFactory : IElementBaseLikedFactory
    {
        /// <summary>
        /// Each call assigns a new random Guid as Id, so two calls with equal arguments still give
        /// distinct elements.
        /// </summary>
        public ElementBaseLiked Create(double note, string comment)
        {
            return new ElementBaseLiked
            {
                Id = Guid.NewGuid(),
                Degree = note,
                Comment = comment
            };
        }
    }
}
