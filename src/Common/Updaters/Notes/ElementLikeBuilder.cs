using System;
using System.Linq;
using Common.Containers;
using Common.SharedObject;
using Unity;

namespace Common.Updaters.Notes
{
    public class ElementLikeBuilder : IElementLikeBuilder
    {
        private readonly ILikeFactory _likeFactory;

        public ElementLikeBuilder()
        {
            // The factory comes from the shared container when the builder is constructed.
            _likeFactory = Common.Containers.UnityContainerCommon.GetContainer().Resolve<ILikeFactory>();
        }

        /// <summary>
        /// this method buld like status for element 
        /// </summary>
        /// <param name="element">element that ben given - it can be movie,comment and etc</param>
        /// <param name="liker">liker identifier</param>
        /// <param name="toLike">toLike status</param>
        public void BuildLike(ILikeables element, string liker, bool toLike)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));

            if (element.Likes == null) element.Likes = new System.Collections.Generic.List<Like>();

            // Liking twice adds no second entry. Liking when already liked falls through both
            // branches and does nothing. Unliking removes every like by that liker, and does
            // nothing if there is none.
            if (toLike && element.Likes.All(a => a.Liker != liker))
            {
                element.Likes.Add(_likeFactory.Create(liker));
            }
            else if (!toLike)
            {
                element.Likes.RemoveAll(a => a.Liker == liker);
            }
        }
    }
}
