
/*
 * Contract that returns the photos of one actor, given by actor id, from an entity that carries
 * person photos.
 */
using Common.SharedObject;
using Common.SharedObject.ESeries;

using System.Collections.Generic;

namespace Common.Core.Activities.Builders
{
    public interface IItemRolePhotosProvider
    {
        List<Photo> GetPhotos(IEntityPersonPhotos episode, string actorId);
    }
}
