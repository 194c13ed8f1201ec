/*
 * Contract that extracts a list of Photo images from an HTML string.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.Files.Recorders
{
    public interface IImagesFromHtmlProvider
    {
        List<Photo> GetImages(string html);
    }
}
