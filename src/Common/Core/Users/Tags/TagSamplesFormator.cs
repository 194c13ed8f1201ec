using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.Core.Users.Tags
{
    /// <summary>
    /// Reduces the sample movies of a tag to what is shown: the movies with a poster, once each
    /// </summary>
    public class TagSamplesFormator : ITagSamplesFormator
    {
        public List<Cinema> GetList(ICollection<Cinema> input)
        {
            if (input == null)
            {
                return new List<Cinema>();
            }

            return input.Where(a => a != null && !a.Photo.IsNullOrEmpty())
                .DistinctBy(a => a.Link)
                .Select(a => new Cinema
                {
                    Id = a.Id,
                    Name = a.Name,
                    Link = a.Link,
                    Photo = a.Photo,
                    ReleaseDate = a.ReleaseDate
                })
                .ToList();
        }
    }
}
