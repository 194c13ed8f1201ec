/*
 * Creates a season with a freshly generated MongoDB ObjectId string and the given URL as Link.
 */
namespace Common.SharedObject.ESeries
{
    public class SeasonFactory : ISeasonFactory
    {
        public Season Create(string url)
        {
            return new Season
            {
                Id = MongoDB.Bson.ObjectId.GenerateNewId().ToString(),
                Link = url
            };
        }
    }
}
