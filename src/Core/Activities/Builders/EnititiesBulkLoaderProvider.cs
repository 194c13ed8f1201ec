/*
 * Holds a collection of bulk loaders and hands out the one that matches a requested entity type,
 * using the same lookup rules as the getters in ActivityResponseBuilder. Init must run before any
 * getter, because until then the collection is null and the LINQ calls throw
 * ArgumentNullException. Person and movie lookups allow at most one matching loader, the other
 * lookups take the first match, and every getter throws when none matches.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;

namespace Common.Core.Activities.Builders
{
    public class EnititiesBulkLoaderProvider : IEnititiesBulkLoaderProvider
    {
        /// <summary>
        /// Holds the reference passed to Init, so later changes to that collection are seen by the
        /// getters; calling Init again replaces it.
        /// </summary>
        private ICollection<IEnititiesBulkLoader> _loaders;
        public void Init(ICollection<IEnititiesBulkLoader> loaders)
        {
            _loaders = loaders;
        }
        public IEnititiesBulkLoader GetPersonLoader()
        {
            // Two person loaders make SingleOrDefault throw InvalidOperationException.
            var loader = _loaders.SingleOrDefault(a => a.Type == ActivityEntityType.Person);
            if (loader == null)
                throw new System.ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.Person));
            return loader;
        }

        public IEnititiesBulkLoader GetMovieLoader()
        {
            var loader = _loaders.SingleOrDefault(a => a.Type == ActivityEntityType.Movie);
            if (loader == null)
                throw new System.ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.Movie));
            return loader;
        }

        public IEnititiesBulkLoader GetUserLoader()
        {
            // With several user loaders, the first one in collection order is returned.
            var loader = _loaders.FirstOrDefault(a => a.Type == ActivityEntityType.User);

            if (loader == null)
                throw new System.ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.User));
            return loader;
        }
        public IEnititiesBulkLoader GetSeriesLoader()
        {
            var loader = _loaders.FirstOrDefault(a => a.Type == ActivityEntityType.Series);
            if (loader == null)
                throw new System.ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.Series));
            return loader;
        }


        public IEnititiesBulkLoader GetUserRankingLoader()
        {
            var loader = _loaders.FirstOrDefault(a => a.Type == ActivityEntityType.UserRanking);
            if (loader == null)
                throw new System.ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.UserRanking));
            return loader;
        }

        public IEnititiesBulkLoader GetUserPostLoader()
        {
            var loader = _loaders.FirstOrDefault(a => a.Type == ActivityEntityType.UserPost);
            if (loader == null)
                throw new System.ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.UserPost));
            return loader;
        }
    }
}
