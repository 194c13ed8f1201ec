/*
 * Pages of QuestionOnTagMovies; GetOtherTags also takes a list of tags beside start and offset.
 */
using System.Collections.Generic;
using Common.SharedObject.Questions;

namespace Common.Providers.Tags
{
    public interface ITagsProvider
    {
        IEnumerable<QuestionOnTagMovies> GetTags(int start, int offset);

        IEnumerable<QuestionOnTagMovies> GetOtherTags(List<string> tags,int start, int offset);
    }
}
