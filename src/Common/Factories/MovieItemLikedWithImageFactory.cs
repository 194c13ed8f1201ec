/*
 * Wraps a liked film item in a copy that carries an image. The image is looked up in the category
 * collection loader by the text of the item's Type.
 */
using System;
using Common.Containers;
using Common.Core.Note;
using Common.Resources;
using Common.SharedObject.Conversations;
using Unity;
using Unity.Resolution;

namespace Common.Factories
{
    public class MovieItemLikedWithImageFactory : IItemLikedWithImageFactory
    {
        private readonly ICollectionLoader _collectionLoader;

        public MovieItemLikedWithImageFactory()
        {
            // Resolved once per factory instance from the shared container with the categories
            // file, then reused by each Create.
            _collectionLoader = UnityContainerCommon.GetContainer().Resolve<ICollectionLoader>(
                CollectionLoaderType.Category.ToString(), new ParameterOverride("pathFile", FilesResources.Categories));
        }

        public FilmItemLikedWithImage Create(FilmItemLiked model)
        {
            // A null model throws before any lookup.
            if (model == null) throw new ArgumentNullException(nameof(model));

            return new FilmItemLikedWithImage(model)
            {
                Image = _collectionLoader.GetImage(model.Type.ToString())
            };
        }
    }
}
