/*
 * Builds ElementLiked objects from a name, and optionally a degree, image and pattern.
 */
namespace Common.SharedObject.Conversations
{
    public class ElementLikedEntityFactory : IElementLikedEntityFactory
    {
        public ElementLiked Create(string name, int degree)
        {
            return new ElementLiked
            {
                Name = name,
                Degree = degree
            };
        }

        public ElementLiked Create(string name)
        {
            return new ElementLiked
            {
                Name = name
            };
        }

        /// <summary>
        /// Delegates to Create(name, degree) and then sets the image and pattern on the result.
        /// </summary>
        public ElementLiked Create(string name, int degree, string image, string pattern)
        {
            var response = Create(name, degree);
            response.Image = image;
            response.Pattern = pattern;
            return response;
        }
    }
}
