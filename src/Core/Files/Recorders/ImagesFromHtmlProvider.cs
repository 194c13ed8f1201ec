/*
 * Parses HTML with HtmlAgilityPack and returns one Photo per img element that has a src attribute,
 * in document order. Sizes come from Utility.GetHeigthWidthImage, whose Item1 is taken as height
 * and Item2 as width.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace Common.Core.Files.Recorders
{
    public class ImagesFromHtmlProvider : IImagesFromHtmlProvider
    {
        public List<Photo> GetImages(string html)
        {
            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);
            var imageNodes = htmlDoc.DocumentNode.SelectNodes("//img[@src]");
            // SelectNodes yields null, not an empty collection, when nothing matches.
            if (imageNodes == null)
            {
                return new List<Photo>();
            }
            return imageNodes.Select(img => img.Attributes["src"].Value).Select(src => new {src, result = Utility.GetHeigthWidthImage(src)}).Select(a => new Photo {Height = a.result.Item1, Width = a.result.Item2, Image = a.src}).ToList();
        }
    }
}
