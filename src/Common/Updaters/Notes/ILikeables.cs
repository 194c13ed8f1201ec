/*
 * Exposes a readable and writable list of Like; IElementLikeBuilder takes ILikeables as its
 * target.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public interface ILikeables
    {
        List<Like> Likes { get; set; }
        
    }
}
