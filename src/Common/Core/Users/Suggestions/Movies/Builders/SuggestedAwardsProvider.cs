/*
 * Turns a movie's awards into display entries with images. The award collection loader is resolved
 * once, by name and with the awards file path. Each named award gets its trimmed name and the
 * loader's image, with one entry per name, ordered from highest pertinence; null input gives an
 * empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Note;
using Common.Resources;
using Common.SharedObject.Award;
using MoreLinq;
using Unity;
using Unity.Resolution;
using Utility = Evrifen.Service.Utilities.Utility;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    public class SuggestedAwardsProvider : ISuggestedAwardsProvider
    {
        private readonly ICollectionLoader _collectionLoader;

        public SuggestedAwardsProvider()
        {
            this._collectionLoader = UnityContainerCommon.GetContainer().Resolve<ICollectionLoader>(CollectionLoaderType.Award.ToString(),
                new ParameterOverride("pathFile", FilesResources.Awards));
        }

        public List<AwardForFilmWithImage> GetAwards(IEnumerable<AwardForFilm> awards)
        {
            if (awards == null)
            {
                return new List<AwardForFilmWithImage>();
            }

            // The image is looked up by the untrimmed name while the stored name is trimmed, and
            // DistinctBy keeps the first award for each trimmed name.
            return awards.Where(a => a != null && !Utility.IsNullOrEmpty(a.Name))
                .Select(awardForFilm => new AwardForFilmWithImage(awardForFilm) { Name = awardForFilm.Name.Trim(), Image = this._collectionLoader.GetImage(awardForFilm.Name) })
                .DistinctBy(a => a.Name)
                .OrderByDescending(a => a.GetPertinence())
                .ToList();
        }
    }
}
