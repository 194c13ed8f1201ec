/*
 * Serves as the shared base for builders that turn one stored activity record into an activity
 * response. Building an instance first resolves its reducers, factories and note builders from the
 * shared Unity container, then stores the logger, the activity and the bulk loaders passed in. A
 * subclass's CreateActivityResponse is expected to call CheckArgumentNullException, cast
 * ActivityData to its own data type, and fetch entities through the loader getters. Each getter
 * throws when no loader of the needed entity type was supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.Factories;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public abstract class ActivityResponseBuilder : IActivityResponseBuilder
    {
        /// <summary>
        /// The raw record to convert; it is not checked at construction, only when
        /// CheckArgumentNullException runs.
        /// </summary>
        protected readonly ActivityData ActivityData;
        /// <summary>
        /// Loaders for the entity types an activity refers to; each getter searches this collection
        /// by the loader's Type.
        /// </summary>
        protected readonly ICollection<IEnititiesBulkLoader> ActivitiesBulkLoaders;
        protected readonly IActivityResponseFactory ActivityResponseFactory;
        protected readonly ILogger Logger;
        protected readonly IMovieDataReducer MovieDataReducer;
        protected readonly IPersonDataReducer PersonDataReducer;
        protected readonly ISeriesDataReducer SeriesDataReducer;
        protected readonly ISeasonDataReducer SeasonDataReducer;
        protected readonly IEpisodeDataReducer EpisodeDataReducer;
        protected readonly IUserDataReducer UserDataReducer;
        protected readonly IMovieWithUserGlobalNoteBuilder MovieWithUserGlobalNoteBuilder;
        protected readonly IEpisodeWithGlobalNoteBuilder EpisodeWithGlobalNoteBuilder;
        /// <summary>
        /// Shared container, also used by subclasses to resolve extra services at the moment a
        /// response is built.
        /// </summary>
        protected readonly IUnityContainer Container;

        /// <summary>
        /// Runs before the protected constructor's body because of the this() chain, so every
        /// resolved dependency exists before the caller's arguments are stored.
        /// </summary>
        private ActivityResponseBuilder()
        {
            Container = UnityContainerCommon.GetContainer();
            // Resolved by the named registration Basic (the enum member's name as a string), so a
            // different name selects a different registration or fails to resolve.
            MovieDataReducer = Container.Resolve<IMovieDataReducer>(MovieDataReducerType.Basic.ToString());
            UserDataReducer = Container.Resolve<IUserDataReducer>();
            ActivityResponseFactory = Container.Resolve<IActivityResponseFactory>();
            MovieWithUserGlobalNoteBuilder = Container.Resolve<IMovieWithUserGlobalNoteBuilder>();
            EpisodeWithGlobalNoteBuilder = Container.Resolve<IEpisodeWithGlobalNoteBuilder>();
            SeriesDataReducer = Container.Resolve<ISeriesDataReducer>();
            SeasonDataReducer = Container.Resolve<ISeasonDataReducer>();
            EpisodeDataReducer = Container.Resolve<IEpisodeDataReducer>();
            PersonDataReducer = Container.Resolve<IPersonDataReducer>();
        }

        protected ActivityResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : this()
        {
            Logger = logger;
            ActivityData = activity;
            ActivitiesBulkLoaders = loaders;
        }

        /// <summary>
        /// Deferred null checks that throw for a missing activity or loader collection; Logger is
        /// not checked here.
        /// </summary>
        protected void CheckArgumentNullException()
        {
            if (ActivityData == null) throw new ArgumentNullException("ActivityData");
            if (ActivitiesBulkLoaders == null) throw new ArgumentNullException("ActivitiesBulkLoaders");
        }
        protected IEnititiesBulkLoader GetPersonLoader()
        {
            // SingleOrDefault throws InvalidOperationException if two person loaders were
            // supplied, unlike the user, series, ranking and post getters, which take the first
            // match.
            var loader = ActivitiesBulkLoaders.SingleOrDefault(a => a.Type == ActivityEntityType.Person);
            // No matching loader gives an ArgumentNullException whose text names the missing
            // entity type.
            if (loader == null)
                throw new ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.Person));
            return loader;
        }
        protected IEnititiesBulkLoader GetMovieLoader()
        {
            var loader = ActivitiesBulkLoaders.SingleOrDefault(a => a.Type == ActivityEntityType.Movie);
            if (loader == null)
                throw new ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.Movie));
            return loader;
        }

        protected IEnititiesBulkLoader GetUserLoader()
        {
            // FirstOrDefault: with duplicate user loaders the first one in the collection wins.
            var loader = ActivitiesBulkLoaders.FirstOrDefault(a => a.Type == ActivityEntityType.User);

            if (loader == null)
                throw new ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.User));
            return loader;
        }
        protected IEnititiesBulkLoader GetSeriesLoader()
        {
            var loader = ActivitiesBulkLoaders.FirstOrDefault(a => a.Type == ActivityEntityType.Series);
            if (loader == null)
                throw new ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.Series));
            return loader;
        }
        protected IEnititiesBulkLoader GetUserRankingLoader()
        {
            var loader = ActivitiesBulkLoaders.FirstOrDefault(a => a.Type == ActivityEntityType.UserRanking);
            if (loader == null)
                throw new ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.UserRanking));
            return loader;
        }
        protected IEnititiesBulkLoader GetUserPostLoader()
        {
            var loader = ActivitiesBulkLoaders.FirstOrDefault(a => a.Type == ActivityEntityType.UserPost);
            if (loader == null)
                throw new ArgumentNullException(string.Format("The {0}'s bulk  must be provided.",
                    ActivityEntityType.UserPost));
            return loader;
        }

        /// <summary>
        /// Implementations return the built response, or may return null when a referenced item is
        /// gone, as the comment builders here do.
        /// </summary>
        public abstract ActivityResponse CreateActivityResponse();
    }
}
