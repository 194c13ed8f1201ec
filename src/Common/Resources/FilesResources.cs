using System;
using System.IO;

namespace Common.Resources
{
    /// <summary>
    /// Paths of the json collection files shipped with the library (copied to the Resources folder of the output directory)
    /// and read by the collection loaders
    /// </summary>
    public static class FilesResources
    {
        #region Private properties

        /// <summary>
        /// The folder of the collection files: Resources under the application base directory
        /// </summary>
        private static string Folder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        #endregion

        #region Public properties

        /// <summary>
        /// The json collection of the awards images (read by the awards collection loader)
        /// </summary>
        public static string Awards => Path.Combine(Folder, "awards.json");

        /// <summary>
        /// The json collection of the vods images (read by the vods collection loader)
        /// </summary>
        public static string Vods => Path.Combine(Folder, "vods.json");

        /// <summary>
        /// The json collection of the movie categories images (read by the categories collection loader)
        /// </summary>
        public static string Categories => Path.Combine(Folder, "categories.json");

        #endregion
    }
}
