/*
 * Fetches News by a single id, by a sequence of ids, or a page by start and offset, plus
 * GetValidateNewsList, a second paged list.
 */
using System.Collections.Generic;
using Common.SharedObject.ENews;

namespace Common.Providers.FNews
{
    public interface INewsProvider
    {
        News GetNews(string newsId);

        IEnumerable<News> GetNewsList(IEnumerable<string> newsIds);

        IEnumerable<News> GetNewsList(int start, int offset);

        IEnumerable<News> GetValidateNewsList(int start, int offset);
    }
}
