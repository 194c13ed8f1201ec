/*
 * Loads a JSON list of named images from a local file or a URL and resolves a free-text name to an
 * image path under a directory that each subclass supplies. The constructor reads and deserializes
 * the list once. GetImage then matches the name against it by case-insensitive containment and
 * prefixes the matching item's path with GetDirectory. When nothing matches, it returns the
 * default award image. The awards and vods loaders differ only in that directory.
 */
using Common.Core.Note;
using Common.Resources;
using Evrifen.Service.Utilities;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;

namespace Common.Core.Images.Collections
{
    public class ImageElement
    {
        public ImageItem Image { get; set; }

        public override string ToString()
        {
            return Image?.ToString() ?? string.Empty;
        }
    }

    public class ImageItem
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public override string ToString()
        {
            return $"Name : {Name} - Path : {Path}";
        }
    }

    public class ImagesCollectionModel : ICollectionModel
    {
        public ImageElement[] Images { get; set; }

        public override string ToString()
        {
            // Images may be absent after deserialization, so a missing array counts as zero.
            var count = Images?.Length ?? 0;
            return $"images : {count}";
        }
    }

    public class AwardsCollectionLoader : ImagesCollectionLoader
    {
        public AwardsCollectionLoader(string pathFile) : base(pathFile)
        {
        }

        protected override string GetDirectory()
        {
            return ImagesResources.AwardsDirectory;
        }
    }

    public class VodsCollectionLoader : ImagesCollectionLoader
    {
        public VodsCollectionLoader(string pathFile) : base(pathFile)
        {
        }

        protected override string GetDirectory()
        {
            return ImagesResources.VodsDirectory;
        }
    }

    public abstract class ImagesCollectionLoader : ICollectionLoader
    {
        /// <summary>
        /// The prefix is placed directly before each item's Path with no separator added, so one of
        /// the two must carry the slash.
        /// </summary>
        protected abstract string GetDirectory();

        public ImagesCollectionModel Model { get; }

        public string GetImage(string name)
        {
            // Matching runs the other way from a lookup: the requested name must contain the item
            // name, with both lowercased and trimmed. For example, "Festival de Cannes 2015"
            // matches an item named "Cannes". The first item in array order wins, so a short,
            // general name listed early takes precedence over more specific ones.
            var imageElement = Model.Images.FirstOrDefault(a => name.ToLower().Trim().Contains(a.Image.Name.ToLower().Trim()));
            if (imageElement == null)
            {
                // This default award image is returned by every subclass, the vods loader
                // included.
                return ImagesResources.DefaultAward;
            }
            var directory = GetDirectory();
            var path = imageElement.Image.Path;
            return $"{directory}{path}";
        }

        protected ImagesCollectionLoader(string pathFile)
        {
            if (pathFile.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(pathFile));
            }
            string content;
            // Any path containing "http" anywhere is downloaded rather than read from disk.
            if (!pathFile.Contains("http"))
            {
                if (!File.Exists(pathFile))
                {
                    throw new FileNotFoundException(pathFile);
                }
                content = File.ReadAllText(pathFile);
            }
            else
            {
                using (var wc = new WebClient())
                {
                    content = wc.DownloadString(pathFile);
                }
            }
            if (content.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(content));
            }
            // The model is built only here; GetImage reads it without reloading.
            Model = new JavaScriptSerializer().Deserialize<ImagesCollectionModel>(content);
        }
    }
}
