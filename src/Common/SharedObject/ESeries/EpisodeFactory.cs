/*
 * Creates Episode objects with a freshly generated MongoDB ObjectId, kept as a string, optionally
 * setting a link afterward.
 */
namespace Common.SharedObject.ESeries
{
    public class EpisodeFactory : IEpisodeFactory
    {
        public Episode CreatEpisode(string link)
        {
            var episode = CreatEpisode();
            episode.Link = link;
            return episode;
        }

        public Episode CreatEpisode()
        {
            return new Episode
            {
                Id = MongoDB.Bson.ObjectId.GenerateNewId().ToString()
            };
        }
    }
}
