/*
 * Writes a news item to the news collection through the MongoContext singleton, with no checks of
 * its own.
 */
using Common.Datas;
using Common.SharedObject.ENews;

namespace Common.Updaters._News
{
    public class NewsUpdater : INewsUpdater
    {
        public void Update(News news)
        {
            MongoContext.Instance.NewsCollectionFactory.Update(news);
        }
        
    }
}
