namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// An element that a repository pusher adds to the user's own elements
    /// </summary>
    public interface IAddableToUserElements
    {
    }
}
