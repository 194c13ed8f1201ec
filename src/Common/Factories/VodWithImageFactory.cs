/*
 * Builds a VodWithImage from a vod, looking up its image by the vod's name in the vod collection
 * loader.
 */
using System;
using Common.Containers;
using Common.Core.Note;
using Common.Resources;
using Common.SharedObject;
using Unity;
using Unity.Resolution;

namespace Common.Factories
{
    public class VodWithImageFactory : IVodWithImageFactory
    {
        private readonly ICollectionLoader _collectionLoader;

        public VodWithImageFactory()
        {
            // Resolved once per instance with the vods file and shared by every Create call.
            _collectionLoader = UnityContainerCommon.GetContainer().Resolve<ICollectionLoader>(
                CollectionLoaderType.Vod.ToString(), new ParameterOverride("pathFile", FilesResources.Vods));
        }

        public VodWithImage Create(Vod vod)
        {
            if (vod == null) throw new ArgumentNullException(nameof(vod));

            // Only Name is copied. A null name is looked up as an empty string, so GetImage never
            // receives null.
            return new VodWithImage
            {
                Name = vod.Name,
                Image = _collectionLoader.GetImage(vod.Name ?? string.Empty)
            };
        }
    }
}
