/*
 * Creates an ElementBaseLiked from a note value and a comment.
 */
namespace Common.SharedObject.Conversations
{
    public interface IElementBaseLikedFactory
    {
        ElementBaseLiked Create(double note, string comment);
    }
}
