/*
 * Holds a user's liked tags or categories and picks out their names by degree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The tags or the categories liked by the user
    /// </summary>
    [Serializable]
    [DataContract]
    public class ElementLikedEntities : ElementsSystemLikedBase, IElementsSystemLiked
    {
        public ElementLikedEntities()
        {
            Elements = new List<ElementLiked>();
        }

        [DataMember]
        public List<ElementLiked> Elements { get; set; }

        public List<string> GetElements(int degree, List<string> tagsToRemoves = null)
        {
            // A null Elements list reads as empty. Names equal to any entry of tagsToRemoves,
            // ignoring case, are left out. For example, degree 2 with elements "Drama" and
            // "Comedy" at degree 2 and removals ["drama"] gives ["Comedy"].
            return (Elements ?? new List<ElementLiked>())
                .Where(a => a.HasThisDegree(degree))
                .Select(a => a.GetName())
                .Where(a => tagsToRemoves == null || !tagsToRemoves.Any(b => string.Equals(a, b, StringComparison.CurrentCultureIgnoreCase)))
                .ToList();
        }

        public List<string> GetElements(List<int> degree)
        {
            // A null degree list gives no names, whereas in a non-null list an element matches if
            // it has any of the listed degrees.
            if (degree == null)
                return new List<string>();

            return (Elements ?? new List<ElementLiked>())
                .Where(a => degree.Any(a.HasThisDegree))
                .Select(a => a.GetName())
                .ToList();
        }

        public bool HasElements(int? degree = null)
        {
            // With no degree it tells whether any element exists at all; with a degree, whether
            // some element has exactly that degree.
            return Elements != null && Elements.Any(a => !degree.HasValue || a.HasThisDegree(degree.Value));
        }
    }
}
