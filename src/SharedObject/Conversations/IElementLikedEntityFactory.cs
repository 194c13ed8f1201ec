/*
 * Creates an ElementLiked by name, optionally with a degree, an image and a pattern.
 */
namespace Common.SharedObject.Conversations
{
    public interface IElementLikedEntityFactory
    {
        ElementLiked Create(string name, int degree);
        ElementLiked Create(string name );
        ElementLiked Create(string name, int degree, string image, string pattern);
    }
}
