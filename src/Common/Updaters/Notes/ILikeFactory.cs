using Common.SharedObject;

namespace Common.Updaters.Notes
{
    /// <summary>
    /// Creates a like by a liker
    /// </summary>
    public interface ILikeFactory
    {
        /// <summary>
        /// Takes only the liker; other Like fields are left to the implementation.
        /// </summary>
        Like Create(string liker);
    }
}
