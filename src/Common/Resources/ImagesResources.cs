using System.Configuration;

namespace Common.Resources
{
    /// <summary>
    /// Addresses of the site's default images and of the image folders of the collections (awards, vods, movie categories).
    /// They are under the public images location (appSettings key "images-public-location").
    /// </summary>
    public static class ImagesResources
    {
        #region Private properties

        private static string PublicLocation => (ConfigurationManager.AppSettings["images-public-location"] ?? string.Empty).TrimEnd('/', '\\');

        #endregion

        #region Public properties

        /// <summary>
        /// The folder of the awards images (ends with a /)
        /// </summary>
        public static string AwardsDirectory => $"{PublicLocation}/Awards/";

        /// <summary>
        /// The folder of the vods images (ends with a /)
        /// </summary>
        public static string VodsDirectory => $"{PublicLocation}/Vods/";

        /// <summary>
        /// The folder of the movie categories images (ends with a /)
        /// </summary>
        public static string MovieCategories => $"{PublicLocation}/Categories/";

        /// <summary>
        /// The image of an award, vod or category that has none of its own
        /// </summary>
        public static string DefaultAward => $"{PublicLocation}/Awards/default.award.png";

        /// <summary>
        /// The poster of a movie, series or season that has none
        /// </summary>
        public static string MoviePosterEmpty => $"{PublicLocation}/Defaults/movie.poster.empty.png";

        /// <summary>
        /// The photo of a user that has none
        /// </summary>
        public static string UserEmpty => $"{PublicLocation}/Defaults/user.empty.png";

        /// <summary>
        /// The image of the seo card of a user post that has none
        /// </summary>
        public static string SeoPost => $"{PublicLocation}/Defaults/seo.post.png";

        #endregion
    }
}
