/*
 * Liked element that tests a degree and reports its name.
 */
namespace Common.SharedObject.Conversations
{
    public interface IElementLiked
    {
        bool HasThisDegree(int degree);
        string GetName();
    }
}
