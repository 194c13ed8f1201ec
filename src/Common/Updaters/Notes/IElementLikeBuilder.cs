/*
 * BuildLike takes an ILikeables element, a liker and a toLike flag.
 */
using Common.Updaters.Notes;

namespace Common.Updaters.Notes
{
    public interface IElementLikeBuilder
    {
        void BuildLike(ILikeables element, string liker, bool toLike);
    }
}
