/*
 * Wraps an evaluated film in a copy that carries an image. The image is looked up in the category
 * collection loader by the text of the film's Type.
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
    public class EvaluatedFilmWithImageFactory : IEvaluatedFilmWithImageFactory
    {
        private readonly ICollectionLoader _collectionLoader;

        public EvaluatedFilmWithImageFactory()
        {
            // Resolved once per factory instance with the categories file and reused by every
            // Create call.
            _collectionLoader = UnityContainerCommon.GetContainer().Resolve<ICollectionLoader>(
                CollectionLoaderType.Category.ToString(), new ParameterOverride("pathFile", FilesResources.Categories));
        }

        public EvaluatedFilmWithImage Create(EvaluatedItemFilm element)
        {
            // A null element throws before the loader is used.
            if (element == null) throw new ArgumentNullException(nameof(element));

            return new EvaluatedFilmWithImage(element)
            {
                Image = _collectionLoader.GetImage(element.Type.ToString())
            };
        }
    }
}
