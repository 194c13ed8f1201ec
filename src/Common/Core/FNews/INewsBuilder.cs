/*
 * Contract that returns news items for a user id, taking start and offset.
 */
using Common.SharedObject.ENews;
using System.Collections.Generic;

namespace Common.Core.FNews
{
    public interface INewsBuilder
    {
        IEnumerable<UserNews> GetNews(string userid, int start, int offset);
    }
}
