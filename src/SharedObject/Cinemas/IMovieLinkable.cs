/*
 * Movie reference that exposes its film base, liked roles, link and id.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace Common.SharedObject.Cinemas
{
    public interface  IMovieLinkable
    {
        IFilmBase Movie { get; }
        List<RoleLiked> GetRoles();
        string GetLink();
        string GetId();
    }
}
