/*
 * Contract with six getters, one for each ActivityEntityType value: person, movie, user, series,
 * user ranking and user post. Init takes a collection of IEnititiesBulkLoader, and each of those
 * loaders reports its own Type.
 */
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using System.Collections;
using System.Collections.Generic;

namespace Common.Core.Activities.Builders
{
    public interface IEnititiesBulkLoaderProvider
    {
        void Init(ICollection<IEnititiesBulkLoader> loaders);
        IEnititiesBulkLoader GetPersonLoader();
        IEnititiesBulkLoader GetMovieLoader();
        IEnititiesBulkLoader GetUserLoader();
        IEnititiesBulkLoader GetSeriesLoader();


        IEnititiesBulkLoader GetUserRankingLoader();
        IEnititiesBulkLoader GetUserPostLoader();
    }
}
