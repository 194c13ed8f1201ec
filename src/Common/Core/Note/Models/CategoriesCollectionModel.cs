using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using Common.Resources;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.Core.Note
{
    /// <summary>
    /// Class of a json collection of categories per movie
    /// </summary>
    public class CategoriesCollectionModel : ICollectionModel
    {
        #region Public properties

        /// <summary>
        /// Property to manage the categories collection
        /// </summary>
        public CategoryElement[] Categories { get; set; }

        #endregion
    }

    /// <summary>
    /// Class that represent a category collection item
    /// </summary>
    public class CategoryElement
    {
        #region Public properties

        /// <summary>
        /// to manage the category item
        /// </summary>
        public CategoryItem Category { get; set; }

        #endregion
    }

    /// <summary>
    /// Class that represent a category item
    /// </summary>
    public class CategoryItem
    {
        #region Public properties

        /// <summary>
        /// Property to manage the name of the category item
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property to manage the image of the category item
        /// </summary>
        public string Image { get; set; }

        #endregion
    }

    /// <summary>
    /// Class that represent a collection loader for the category notes
    /// </summary>
    public class CategoryCollectionLoader:ICollectionLoader
    {
        #region Public properties

        /// <summary>
        /// To manage the model with a collection of categories
        /// </summary>
        public CategoriesCollectionModel Model { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// To get the image fro a category item by searching a name
        /// </summary>
        /// <param name="name">The name that contains the category name</param>
        /// <returns>The image of the category or the default award image</returns>
        public string GetImage(string name)
        {
            // A category matches when the lower-cased, trimmed name contains the category's
            // lower-cased, trimmed name. The first match in array order wins. For example, "Best
            // Actor " matches a category named "Actor".
            var category =
                Model.Categories.FirstOrDefault(
                    a => name.ToLower().Trim().Contains(a.Category.Name.ToLower().Trim()));
            // With no match, the default award image is returned. Otherwise the category image is
            // appended to the category image prefix.
            return category == null ? ImagesResources.DefaultAward : $"{ImagesResources.MovieCategories}{category.Category.Image}";
        }

        #endregion

        #region Constructors

        /// <summary>
        /// To initialize the category collection loader with a path file 
        /// </summary>
        /// <param name="pathFile">The local path or the web address of the json file</param>
        public CategoryCollectionLoader(string pathFile)
        {
            // Model is filled once here and never reloaded. A bad path or bad content fails
            // construction.
            if (pathFile.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(pathFile));
            string content;
            // Any path containing the text "http" is downloaded. Anything else is read as a local
            // file, which must exist.
            if (!pathFile.Contains("http"))
            {
                if(!File.Exists(pathFile))
                    throw new FileNotFoundException(pathFile);
                content = File.ReadAllText(pathFile);
            }
            else
            {
                using (var webClient = new WebClient())
                    content = webClient.DownloadString(pathFile);
            }
           
            // Empty content is rejected before deserialization.
            if (content.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(content));
            // JSON property names map onto Categories, Category, Name and Image.
            Model = new JavaScriptSerializer().Deserialize<CategoriesCollectionModel>(content);
        }

        #endregion
    }
}
