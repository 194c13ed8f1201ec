/*
 * Builds one process-wide Unity container that maps the program's service interfaces to their
 * concrete classes. GetContainer creates the container on first use through a lazy field, runs
 * RegisterTypes on it once, and hands the same container to every later caller. Most registrations
 * are transient, so each Resolve builds a new object graph; a few are marked as container-wide
 * singletons. Many interfaces have several implementations, each stored under the string form of
 * an enum member, so callers can choose one by passing that name to Resolve. A shared property
 * supplies a constructor choice that injects an NLog logger.
 */
using System;
using System.Collections.Generic;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Common.Core.Note;
using Common.Core.Images.Collections;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.Providers.Persons;
using Common.Providers.Movies;
using Common.Core.Users.Tags;
using Common.Core.Users.Suggestions;
using Common.Core.Users.Suggestions.Movies.Builders;
using Common.Suggestions.Movies;
using Common.Suggestions.Movies.FavoritesActors;
using Common.Core.Note.Builders;
using Common.Notes.Patterns;
using Common.Core.Users.Reminders;
using Common.Notes;
using Common.Core.FNews;
using Common.Providers.FNews;
using Common.Factories;
using Common.Core.Users.Preferences;
using Common.Core.Users.Preferences.Categories;
using Common.Core.Users.Preferences.Tags;
using Common.Core.Users.Critics;
using Evrifen.Service.Utilities;
using Evrifen.Service.Utilities.Emails;
using Evrifen.Service.Utilities.PhoneNumber;
using Common.Updaters.Accounts;
using Common.Datas.CollectionFactories.Users;
using Common.Updaters.Movies;
using Common.Updaters.Searches;
using Common.Core.Users.Critics.Comments;
using Common.Core.Users.Critics.Likes;
using Common.Core.Activities.Reducers;
using Common.Core.Activities.Deletors;
using Common.Core.Activities.Models;
using Common.Core.PhotoPropagers;
using Common.Core.Critics;
using Common.Core.Critics.Builders;
using Common.Core.Activities.Extractors;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Builders.Critics;
using Common.Core.Activities.Builders;
using Common.Core.Activities;
using Common.Core.Users.UserProfiles.Builders;
using Common.Core.Rankings.Builders;
using Common.Providers.Users;
using Common.Core.Users.WebSiteVisitors;
using Common.Core.Searches;
using Common.Core.Searches.Classifiers;
using Common.Core.Search.Cache.Models;
using Common.Providers.Searches;
using Common.Core.Images.Providers;
using Common.Updaters.ActiveEntities;
using Common.Providers.ActiveEntities;
using Common.Core.Files.Recorders;
using Common.Core.Images.Recorders;
using Common.Core.Persons.Builders;
using Common.SharedObject.Conversations.Subscribtions;
using Common.Updaters.Comments;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.ESeries;
using Common.Core._Series;
using Common.Core._Series.Episodes.Notes;
using Common.Core.Pertinences;
using Common.Core.Users.Invitations;
using Common.Core.Users.AskAdvices;
using Common.Core.Users.Notifications;
using Common.Core.Users.Notifications.Providers;
using Common.Core.Users.Notifications.ResponseBuilders;
using Common.Core.Users.Notifications.ResponseModels;
using Common.Core.Users.ResponseAskAdvices;
using Common.Core.Users.Feedback;
using Common.Core.Users.AdviseTos;
using Common.Core.Users.Images;
using Common.Core.Users.UserPosts.Builders;
using Common.Core.Users.UserPosts.Models;
using Common.Core.Users.UserRankings;
using Common.Core.Users.UserRankings.Builders;
using Common.Core.Users.UserRankings.Validators;
using Common.Core.Movies.Builders;
using Common.Updaters.Users;
using Common.Updaters.Persons;
using Common.Updaters._Series;
using Common.Updaters._Series.Seasons;
using Common.Updaters._Series.Seasons.Episodes;
using Common.Updaters.Notes;
using Common.Updaters.Activities;
using Common.Updaters.Activities.Critics;
using Common.Updaters._News;
using Common.Updaters.Likers;
using Common.Providers._Series;
using Common.Providers.Tags;
using Common.PageParsers;

namespace Common.Containers
{
    /// <summary>
    /// Static-only holder for the container; it has no instance state, and all callers share the
    /// single container produced by the lazy field below.
    /// </summary>
    public class UnityContainerCommon
    {
        /// <summary>
        /// Holds the container until first use. The Lazy&lt;T&gt; constructor used here is the
        /// thread-safe default, so when several threads call GetContainer at once the factory runs
        /// once and all of them see the same container. If RegisterTypes throws, Lazy&lt;T&gt;
        /// caches that exception, so each later GetContainer call rethrows it instead of retrying.
        /// </summary>
        private static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(
            () =>
                {
                    // A fresh, empty container; nothing else holds a reference to it until the
                    // lambda returns it.
                    var container = new UnityContainer();
                    // Registration has to finish before the container is published. Once the
                    // lambda returns, Container.Value hands out this instance, so any Resolve a
                    // caller makes runs against a container that already holds every mapping
                    // below.
                    RegisterTypes(container);
                    return container;
                });

        /// <summary>
        /// Entry point for all resolution. The first call pays for building and registering the
        /// container. Every call returns the same IUnityContainer, so registrations a caller adds
        /// to it afterwards are visible to all other callers.
        /// </summary>
        public static IUnityContainer GetContainer()
        {
            // Reading Value is what triggers the one-time creation; there is no other path into
            // the lambda.
            return Container.Value;
        }

        // a registration keeps the injection member it is given: each one gets its own
        private static InjectionConstructor injectionConstructor => new InjectionConstructor(new ResolvedParameter<NLog.ILogger>());

        /// <summary>
        /// Registers every mapping on the given container. Unity looks dependencies up when Resolve
        /// runs, not when RegisterType runs, so one registration may rely on a type registered
        /// further down, and the order of these calls matters only when the same interface and name
        /// are registered twice, in which case the later call wins. With no lifetime manager, a
        /// registration is transient: each Resolve builds a new object, along with new instances of
        /// its transient dependencies.
        /// </summary>
        private static void RegisterTypes(IUnityContainer container)
        {

            // Feedback and movie-advice services. Each is registered with no name and no
            // constructor selection, so a plain Resolve of the interface returns a new instance
            // built with Unity's own constructor choice.
            container.RegisterType<IFeedbackMailSender, FeedbackMailSender>();
            container.RegisterType<IAdviseMovieToBuilder, AdviseMovieToBuilder>();

            //AdviseMovieTo
            container.RegisterType<IAdviseMovieToNotificationBuilder, AdviseMovieToNotificationBuilder>();
            // Advice-notification pipeline: builders, an email sender, and the notification
            // updater and provider. All are transient, so services that resolve them do not share
            // instances with each other.
            container.RegisterType<IAdviseMovieToEmailSender, AdviseMovieToEmailSender>();
            container.RegisterType<IUserNotificationsUpdater, UserNotificationsUpdater>();
            container.RegisterType<IUserNotificationProvider, UserNotificationProvider>();

            //UserNotificationResponsesBuilder
            container.RegisterType<IUserNotificationResponsesBuilder, UserNotificationResponsesBuilder>(injectionConstructor);
            container.RegisterType<IUserNotificationResponsesBuilder, UserNotificationResponsesBuilder>(injectionConstructor);

            //UserNotificationResponseModels
            container.RegisterType<INotificationResponseBuilder, AdviseMovieToUserNotificationResponseBuilder>(
                UserNotificationType.AdviseMovieTo.ToString(),
                injectionConstructor);
            // Named response builders keyed by UserNotificationType. A caller holding a
            // notification type can call Resolve with its ToString(); for example
            // UserNotificationType.AskAdviceForMovie gives the name "AskAdviceForMovie" and
            // returns this builder. A type with no matching name has no registration, and that
            // Resolve fails.
            container.RegisterType<INotificationResponseBuilder, AskAdviceForMovieUserNotificationResponseBuilder>(
                UserNotificationType.AskAdviceForMovie.ToString(),
                injectionConstructor);
            container.RegisterType<
                INotificationResponseBuilder,
                ResponseForMovieAdviceAskingNotificationResponseBuilder>(
                UserNotificationType.ResponseForMovieAdviceAsking.ToString(),
                injectionConstructor);

            // The response factory is registered without a name, separately from the named
            // builders above, and is resolved like any other single service.
            container.RegisterType<INotificationResponseFactory, NotificationResponseFactory>();

            // The bulk-loader provider and its aggregator are registered unnamed. The individual
            // IEnititiesBulkLoader implementations are registered under ActivityEntityType names
            // further down.
            container.RegisterType<IEnititiesBulkLoaderProvider, EnititiesBulkLoaderProvider>();
            container.RegisterType<IBulkLoadersAggregator, BulkLoadersAggregator>();

            // Services for the ask-advice and advice-response flows, plus shared movie,
            // subscription and user-image services. These are plain transient mappings with no
            // names, so adding a second implementation of any of them would need a name to tell
            // the two apart.
            container.RegisterType<IResponseForMovieAdviceAskingBuilder, ResponseForMovieAdviceAskingBuilder>();
            container.RegisterType<IResponseForMovieAdviceAskingEmailSender, ResponseForMovieAdviceAskingEmailSender>();
            container.RegisterType<
                IResponseForMovieAdviceAskingNotificationBuilder,
                ResponseForMovieAdviceAskingNotificationBuilder>();
            container.RegisterType<IMoviesSharedBuilder, MoviesSharedBuilder>();
            container.RegisterType<IAskAdviceForMovieBuilder, AskAdviceForMovieBuilder>();
            container.RegisterType<IAskAdviceForMoviEmailSender, AskAdviceForMoviEmailSender>();
            container.RegisterType<IAskAdviceForMovieUserNotificationBuilder, AskAdviceForMovieUserNotificationBuilder>();
            container.RegisterType<IUserNotificationFactory, UserNotificationFactory>();
            container.RegisterType<IUserSubscriptionsHandler, UserSubscriptionsHandler>();
            container.RegisterType<IUserImagesProvider, UserImagesProvider>();

            // User ranking and user post handling. The image-producing handlers get the
            // logger-injecting constructor; the factory, provider and updater use Unity's default
            // construction.
            container.RegisterType<IUserRankingResponseHandler, UserRankingResponseHandler>();

            container.RegisterType<IUserNoteImageGenerator, UserNoteImageGenerator>(injectionConstructor);
            container.RegisterType<IUserRankingsImageHandler, UserRankingsImageHandler>(injectionConstructor);
            container.RegisterType<IUserPostHandler, UserPostHandler>(injectionConstructor);
            container.RegisterType<IUserPostFactory, UserPostFactory>();
            container.RegisterType<IUserPostsProvider, UserPostsProvider>();
            // IUserPostUpdater maps to UserPostRankingUpdater, so resolving the post updater
            // interface yields this class, not one named after the interface.
            container.RegisterType<IUserPostUpdater, UserPostRankingUpdater>();

            // Helpers for page screenshots, ranking titles and filmography additions. They are
            // transient and unnamed.
            container.RegisterType<IElementScreenShorter, ElementScreenShorter>();
            container.RegisterType<IUserRankingTitleProvider, UserRankingTitleProvider>();
            container.RegisterType<IFilmographyAdder, FilmographyAdder>();

            container.RegisterType<IUserRankingUpdater, UserRankingUpdater>();
            container.RegisterType<IUserRankingsProvider, UserRankingsProvider>();

            // Ranking factory and handler. IUserRankingHandler resolves to UserRankingBuilder,
            // which is built through its logger-only constructor.
            container.RegisterType<IUserRankingFactory, UserRankingFactory>();
            container.RegisterType<IUserRankingHandler, UserRankingBuilder>(injectionConstructor);
            // Validators keyed by UserRankingType. The validator for a ranking is chosen by
            // passing the enum member's name to Resolve; for example UserRankingType.MoviesByYear
            // becomes "MoviesByYear" and resolves UserMoviesByYearRankingValidator. Renaming an
            // enum member changes its key, so the matching Resolve would no longer find a
            // registration.
            container.RegisterType<IUserRankingValidator, UserMoviesRankingValidator>(
                UserRankingType.Movies.ToString());
            container.RegisterType<IUserRankingValidator, UserMoviesByDirectorRankingValidator>(
                UserRankingType.MoviesByDirector.ToString());
            container.RegisterType<IUserRankingValidator, UserMoviesByActorRankingValidator>(
                UserRankingType.MoviesByActor.ToString());
            container.RegisterType<IUserRankingValidator, UserMoviesByYearRankingValidator>(
                UserRankingType.MoviesByYear.ToString());
            container.RegisterType<IUserRankingValidator, UserMoviesByTagRankingValidator>(
                UserRankingType.MoviesByTag.ToString());
            // The series, season, episode and actor validators continue the same pattern: one
            // registration per UserRankingType member, each under that member's ToString().
            container.RegisterType<IUserRankingValidator, UserSeriesRankingValidator>(
                UserRankingType.Series.ToString());
            container.RegisterType<IUserRankingValidator, UserSeriesByCreatorRankingValidator>(
                UserRankingType.SeriesByCreator.ToString());
            container.RegisterType<IUserRankingValidator, UserSeriesByYearRankingValidator>(
                UserRankingType.SeriesByYear.ToString());
            container.RegisterType<IUserRankingValidator, UserSeriesByActorRankingValidator>(
                UserRankingType.SeriesByActor.ToString());
            container.RegisterType<IUserRankingValidator, UserSeriesByTagRankingValidator>(
                UserRankingType.SeriesByTag.ToString());
            // Seasons is registered on a single line, but the keying is the same as in the
            // neighbouring validator registrations.
            container.RegisterType<IUserRankingValidator, UserSeasonsRankingValidator>(UserRankingType.Seasons.ToString());
            container.RegisterType<IUserRankingValidator, UserSeasonsByTagRankingValidator>(
                UserRankingType.SeasonsByTag.ToString());
            container.RegisterType<IUserRankingValidator, UserSeasonsByActorRankingValidator>(
                UserRankingType.SeasonsByActor.ToString());
            container.RegisterType<IUserRankingValidator, UserEpisodesRankingValidator>(
                UserRankingType.Episodes.ToString());
            container.RegisterType<IUserRankingValidator, UserEpisodesByActorRankingValidator>(
                UserRankingType.EpisodesByActor.ToString());
            container.RegisterType<IUserRankingValidator, UserEpisodesByTagRankingValidator>(
                UserRankingType.EpisodesByTag.ToString());
            container.RegisterType<IUserRankingValidator, UserEpisodesByDirectorRankingValidator>(
                UserRankingType.EpisodesByDirector.ToString());
            // Actor-based ranking kinds, also keyed by UserRankingType. ActorsByEpisode, for
            // example, resolves UserActorsByEpisodeRankingValidator.
            container.RegisterType<IUserRankingValidator, UserActorsRankingValidator>(
                    UserRankingType.Actors.ToString());
            container.RegisterType<IUserRankingValidator, UserActorsByMovieRankingValidator>(
                UserRankingType.ActorsByMovie.ToString());
            container.RegisterType<IUserRankingValidator, UserActorsBySeriesRankingValidator>(
                UserRankingType.ActorsBySeries.ToString());
            container.RegisterType<IUserRankingValidator, UserActorsBySeasonRankingValidator>(
                UserRankingType.ActorsBySeason.ToString());
            container.RegisterType<IUserRankingValidator, UserActorsByEpisodeRankingValidator>(
                UserRankingType.ActorsByEpisode.ToString());

            // Website visitor tracking: handler, provider, factory and updater, each a transient
            // unnamed mapping.
            container.RegisterType<IWebSiteVisitorHandler, WebSiteVisitorHandler>();
            container.RegisterType<IWebsiteVisitorsProvider, WebsiteVisitorsProvider>();
            container.RegisterType<IWebsiteVisitorFactory, WebsiteVisitorFactory>();
            container.RegisterType<IWebsiteVisitorUpdater, WebsiteVisitorUpdater>();

            // File handlers for posts, notes and rankings. Each is built through its logger-only
            // constructor and gets a distinct injection member, as the shared property's comment
            // explains. Resolution succeeds only if the container can produce an NLog.ILogger when
            // the handler is built.
            container.RegisterType<IUserPostFileHandler, UserPostFileHandler>(injectionConstructor);
            container.RegisterType<IUserCategoryMovieNoteFileHandler, UserCategoryMovieNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserRoleMovieNoteFileHandler, UserRoleMovieNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserCategoryEpisodeNoteFileHandler, UserCategoryEpisodeNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserRoleEpisodeNoteFileHandler, UserRoleEpisodeNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserSeriesGlobalNoteFileHandler, UserSeriesGlobalNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserMovieGlobalNoteFileHandler, UserMovieGlobalNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserSeasonGlobalNoteFileHandler, UserSeasonGlobalNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserEpisodeGlobalNoteFileHandler, UserEpisodeGlobalNoteFileHandler>(injectionConstructor);
            container.RegisterType<IUserRankingFileHandler, UserRankingFileHandler>(injectionConstructor);

            // Helpers that read SEO data, plain text and images out of HTML. They are registered
            // unnamed and without constructor selection.
            container.RegisterType<ITwitterSeoInfoProvider, TwitterSeoInfoProvider>();
            container.RegisterType<ITextFromHtmlProvider, TextFromHtmlProvider>();
            container.RegisterType<IImagesFromHtmlProvider, ImagesFromHtmlProvider>();

            container.RegisterType<ICategoryLabelProvider, CategoryLabelProvider>();

            // The search engine and the movie sorter builder are simple transient mappings.
            container.RegisterType<ISearchEngine, SearchEngine>();

            container.RegisterType<IMoviesSorterBuilder, MoviesSorterBuilder>();

            // Photo providers for episode roles, episode categories, movie roles and movie
            // categories; each interface has exactly one implementation here.
            container.RegisterType<IEpisodeRoleNotePhotosProvider, EpisodeRoleNotePhotosProvider>();
            container.RegisterType<IEpisodeCategoryPhotosProvider, EpisodeCategoryPhotosProvider>();
            container.RegisterType<IMovieRolePhotosProvider, MovieRolePhotosProvider>();
            container.RegisterType<IMovieCategoryPhotosProvider, MovieCategoryPhotosProvider>();

            // Image handlers and file recorders that take the logger-only constructor. A new
            // handler, and so a new logger resolution, is made on each Resolve because none of
            // these registrations has a lifetime manager.
            container.RegisterType<IUserImageHandler, UserImageHandler>(injectionConstructor);
            container.RegisterType<IUserProfileImageHandler, UserProfileImageHandler>(injectionConstructor);
            container.RegisterType<IUserMovieCategoryImageHandler, UserMovieCategoryImageHandler>(injectionConstructor);
            container.RegisterType<IUserEpisodeCategoryImageHandler, UserEpisodeCategoryImageHandler>(injectionConstructor);
            container.RegisterType<IUserMovieRoleImageHandler, UserMovieRoleImageHandler>(injectionConstructor);
            container.RegisterType<IUserEpisodeRoleImageHandler, UserEpisodeRoleImageHandler>(injectionConstructor);
            container.RegisterType<IUserPostFileRecorder, UserPostFileRecorder>(injectionConstructor);
            container.RegisterType<IUserGlobalNoteFileRecorder, UserGlobalNoteFileRecorder>(injectionConstructor);
            container.RegisterType<IUserNoteFileRecorder, UserNoteFileRecorder>(injectionConstructor);
            container.RegisterType<IUserRankingFileRecorder, UserRankingFileRecorder>(injectionConstructor);
            // Local recorders are registered without an injection member, so Unity chooses their
            // constructor itself and resolves whatever parameters that constructor declares.
            container.RegisterType<IUserNoteImageLocalRecorder, UserNoteImageLocalRecorder>();
            container.RegisterType<IUserRankingImageLocalRecorder, UserRankingImageLocalRecorder>();
            container.RegisterType<IUserProfileImagelocalRecorder, UserProfileImagelocalRecorder>();
            container.RegisterType<IUserProfileImagelocalRecorder, UserProfileImagelocalRecorder>();
            container.RegisterType<IUserEpisodeCategoryImageLocalRecorder, UserEpisodeCategoryImageLocalRecorder>();
            container.RegisterType<IUserMovieCategoryImageLocalRecorder, UserMovieCategoryImageLocalRecorder>();
            container.RegisterType<IUserEpisodeRoleImageLocalRecorder, UserEpisodeRoleImageLocalRecorder>();
            container.RegisterType<IUserMovieRoleImageLocalRecorder, UserMovieRoleImageLocalRecorder>();
            container.RegisterType<IUserImageLocalRecorder, UserImageLocalRecorder>();

            // Comment-related helpers. CommentAdderProvider is mapped here under
            // IItemLikedCommentAdderProvider and again later under ICommentAdderProvider; each
            // interface resolves its own new instance, so the two do not share state.
            container.RegisterType<IUserMovieItemFinder, UserMovieItemFinder>();
            container.RegisterType<IItemLikedCommentAdderProvider, CommentAdderProvider>();
            container.RegisterType<ICommentRecursiveFinder, CommentRecursiveFinder>();

            // The unnamed isolated-activities deletor is resolved directly. The per-activity
            // deletors that follow are keyed by ActivityModelType.
            container.RegisterType<IIsolatedActivitiesDeletor, IsolatedActivitiesDeletor>();
            // Deletors keyed by ActivityModelType. The name of an activity's model type picks the
            // class that removes it; for example ActivityModelType.LikeOnPerson becomes
            // "LikeOnPerson" and resolves LikeOnPersonActivityDeletor. An activity type with no
            // registered name has no deletor.
            container.RegisterType<IUserActivityDeletor, CommentOnPersonActivityDeletor>(ActivityModelType.CommentOnPerson.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnPersonActivityDeletor>(ActivityModelType.LikeOnPerson.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnEpisodeRoleActivityDeletor>(ActivityModelType.CommentOnEpisodeRole.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnEpisodeCategoryActivityDeletor>(ActivityModelType.CommentOnEpisodeCategory.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnEpisodeCategoryActivityDeletor>(ActivityModelType.LikeOnEpisodeCategory.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnEpisodeRoleActivityDeletor>(ActivityModelType.LikeOnEpisodeRole.ToString());
            container.RegisterType<IUserActivityDeletor, NoteOnEpisodeRoleActivityDeletor>(ActivityModelType.NoteOnEpisodeRole.ToString());
            container.RegisterType<IUserActivityDeletor, NoteOnEpisodeCategoryActivityDeletor>(ActivityModelType.NoteOnEpisodeCategory.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnEpisodeActivityDeletor>(ActivityModelType.CommentOnEpisode.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnSeasonActivityDeletor>(ActivityModelType.CommentOnSeason.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnSeriesActivityDeletor>(ActivityModelType.CommentOnSeries.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnEpisodeActivityDeletor>(ActivityModelType.LikeOnEpisode.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnSeasonActivityDeletor>(ActivityModelType.LikeOnSeason.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnSeriesActivityDeletor>(ActivityModelType.LikeOnSeries.ToString());
            // Critic-related activity kinds on episodes, seasons, series and movies. Comment, like
            // and critic variants are each registered under their own ActivityModelType name.
            container.RegisterType<IUserActivityDeletor, CommentOnCriticEpisodeActivityDeletor>(ActivityModelType.CommentOnCriticEpisode.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnCriticEpisodeActivityDeletor>(ActivityModelType.LikeOnCriticEpisode.ToString());
            container.RegisterType<IUserActivityDeletor, CriticOnEpisodeActivityDeletor>(ActivityModelType.CriticOnEpisode.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnCriticSeasonActivityDeletor>(ActivityModelType.CommentOnCriticSeason.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnCriticSeasonActivityDeletor>(ActivityModelType.LikeOnCriticSeason.ToString());
            container.RegisterType<IUserActivityDeletor, CriticOnSeasonActivityDeletor>(ActivityModelType.CriticOnSeason.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnCriticSeriesActivityDeletor>(ActivityModelType.CommentOnCriticSeries.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnCriticSeriesActivityDeletor>(ActivityModelType.LikeOnCriticSeries.ToString());
            container.RegisterType<IUserActivityDeletor, CriticOnSeriesActivityDeletor>(ActivityModelType.CriticOnSeries.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnCriticMovieActivityDeletor>(ActivityModelType.CommentOnCriticMovie.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnCriticMovieActivityDeletor>(ActivityModelType.LikeOnCriticMovie.ToString());
            container.RegisterType<IUserActivityDeletor, CriticOnMovieActivityDeletor>(ActivityModelType.CriticOnMovie.ToString());
            // News, movie note, role note and category note activity deletors, still keyed by
            // ActivityModelType names.
            container.RegisterType<IUserActivityDeletor, LikeOnNewsActivityDeletor>(ActivityModelType.LikeOnNews.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnNewsActivityDeletor>(ActivityModelType.CommentOnNews.ToString());
            container.RegisterType<IUserActivityDeletor, NoteOnMovieRoleActivityDeletor>(ActivityModelType.NoteOnMovieRole.ToString());
            container.RegisterType<IUserActivityDeletor, NoteOnMovieCategoryActivityDeletor>(ActivityModelType.NoteOnMovieCategory.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnRoleNoteActivityDeletor>(ActivityModelType.LikeOnRoleNote.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnCategoryNoteActivityDeletor>(ActivityModelType.LikeOnCategoryNote.ToString());
            container.RegisterType<IUserActivityDeletor, LikeOnMovieActivityDeletor>(ActivityModelType.LikeOnMovie.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnMovieActivityDeletor>(ActivityModelType.CommentOnMovie.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnCategoryNoteActivityDeletor>(ActivityModelType.CommentOnCategoryNote.ToString());
            container.RegisterType<IUserActivityDeletor, CommentOnRoleNoteActivityDeletor>(ActivityModelType.CommentOnRoleNote.ToString());
            // Reaction-on-comment activity kinds get their own deletors, separate from the comment
            // deletors above, under the ReactionOnComment... model type names.
            container.RegisterType<IUserActivityDeletor, ReactionOnCommentCategoryNoteActivityDeletor>(ActivityModelType.ReactionOnCommentCategoryNote.ToString());
            container.RegisterType<IUserActivityDeletor, ReactionOnCommentMovieActivityDeletor>(ActivityModelType.ReactionOnCommentMovie.ToString());
            container.RegisterType<IUserActivityDeletor, ReactionOnCommentRoleNoteActivityDeletor>(ActivityModelType.ReactionOnCommentRoleNote.ToString());

            // Person and film data loading, completion, ordering and summary builders. All are
            // unnamed transient mappings.
            container.RegisterType<IPersonFilmsLoader, PersonFilmsLoader>();
            container.RegisterType<IMissingDataListCompletor, MissingDataListCompletor>();
            container.RegisterType<IDataListOrderClassifier, DataListOrderClassifier>();
            container.RegisterType<IPersonsWithCorrectPhotoProvider, PersonsWithCorrectPhotoProvider>();
            container.RegisterType<IEvaluatedItemsFinder, EvaluatedItemsFinder>();
            container.RegisterType<IPersonSummariesBuilder, PersonSummariesBuilder>();
            container.RegisterType<IPersonAwardsSummaryBuilder, PersonAwardsSummaryBuilder>();
            container.RegisterType<IPersonFilmsSummaryBuilder, PersonFilmsSummaryBuilder>();
            container.RegisterType<IPersonSeriesSummaryBuilder, PersonSeriesSummaryBuilder>();
            container.RegisterType<IBasicEvaluatedItemsProvider, BasicEvaluatedItemsProvider>();
            container.RegisterType<IPersonLikedAdderProvider, PersonLikedAdderProvider>();
            container.RegisterType<IUserRankingAdderProvider, UserRankingAdderProvider>();
            container.RegisterType<IUserPostAdderProvider, UserPostAdderProvider>();
            // Copiers for person, series, actor, film and user ranking data. Each copier is
            // resolved fresh, so no copier instance is reused across Resolve calls.
            container.RegisterType<IPersonDataCopier, PersonDataCopier>();
            container.RegisterType<ISeriesDataCopier, SeriesDataCopier>();
            container.RegisterType<IActorsDataCopier, ActorsDataCopier>();
            container.RegisterType<IFilmDataCopier, FilmDataCopier>();
            container.RegisterType<IUserRankingCopier, UserRankingCopier>();
            
            // Active entity and searched entity services. ISearchedEntityUpdater maps to
            // SeachedEntityUpdater, a class name spelled differently from the interface.
            container.RegisterType<IActiveEntityUpdater, ActiveEntityUpdater>();
            container.RegisterType<IActiveEntitiesProvider, ActiveEntitiesProvider>();
            container.RegisterType<ISearchedEntityBuilder, SearchedEntityBuilder>();
            container.RegisterType<ISearchedEntityFactory, SearchedEntityFactory>();
            container.RegisterType<ISearchedEntityProvider, SearchedEntityProvider>();
            container.RegisterType<ISearchedEntityUpdater, SeachedEntityUpdater>();

            // Evaluated-item compression and processing, plus finders for principal critics and
            // evaluated category elements.
            container.RegisterType<IUserEvaluatedItemsCompressor, UserEvaluatedItemsCompressor>();
            container.RegisterType<IUserEvaluatedItemsProcessor, UserEvaluatedItemsProcessor>();
            container.RegisterType<IPrincipalCriticFinder, PrincipalCriticFinder>();
            container.RegisterType<ICategoryEvaluatedElementFinder, CategoryEvaluatedElementFinder>();
            // Critics response builders for movies, series, seasons, episodes and films, each
            // built through its logger-only constructor.
            container.RegisterType<IMovieCriticsResponseBuilder, MovieCriticsResponseBuilder>(injectionConstructor);
            container.RegisterType<ISeriesCriticsReponseBuilder, SeriesCriticsReponseBuilder>(injectionConstructor);
            container.RegisterType<ISeasonCriticsResponseBuilder, SeasonCriticsResponseBuilder>(injectionConstructor);
            container.RegisterType<IEpisodeCriticsResponseBuilder, EpisodeCriticsResponseBuilder>(injectionConstructor);
            container.RegisterType<IFilmFullCriticsResponseBuilder, FilmFullCriticsResponseBuilder>(injectionConstructor);
            container.RegisterType<IFilmCriticsResponseBuilder, FilmCriticsResponseBuilder>(injectionConstructor);
            // Finders that extract user ids from critics and roles, and the critic item response
            // builders, all with default construction.
            container.RegisterType<IUserIdsFromCriticsFinder, UserIdsFromCriticsFinder>();
            container.RegisterType<IUserIdsFromLocalCriticsFinder, UserIdsFromLocalCriticsFinder>();
            container.RegisterType<IUserIdsFromRolesFinder, UserIdsFromRolesFinder>();
            container.RegisterType<ICriticItemGeneralResponseBuilder, CriticItemGeneralResponseBuilder>();
            container.RegisterType<ICriticItemCategoryResponseBuilder, CriticItemCategoryResponseBuilder>();
            container.RegisterType<ICriticItemRoleResponseBuilder, CriticItemRoleResponseBuilder>();
            // Critics summary response builders. Like the full response builders above, they
            // require a resolvable NLog.ILogger.
            container.RegisterType<IMovieCriticsSummaryResponseBuilder, MovieCriticsSummaryResponseBuilder>(injectionConstructor);
            container.RegisterType<ISeriesCriticsSummaryResponseBuilder, SeriesCriticsSummaryResponseBuilder>(injectionConstructor);
            container.RegisterType<ISeasonCriticsSummaryResponseBuilder, SeasonCriticsSummaryResponseBuilder>(injectionConstructor);
            container.RegisterType<IEpisodeCriticsSummaryResponseBuilder, EpisodeCriticsSummaryResponseBuilder>(injectionConstructor);
            container.RegisterType<ICriticItemSummaryResponseBuilder, CriticItemSummaryResponseBuilder>();

            // Photo providers for seasons and series, and a random photo picker.
            container.RegisterType<ISeasonAllPhotosProvider, SeasonAllPhotosProvider>();
            container.RegisterType<ISeriesAllPhotosProvider, SeriesAllPhotosProvider>();
            container.RegisterType<IPhotosRandomProvider, PhotosRandomProvider>();

            container.RegisterType<IActorBaseCleaner, ActorBaseCleaner>();

            // IItemRolePhotosProvider resolves to EpisodeRolePhotosProvider, which is also the
            // implementation chosen whenever role photos are asked for through this interface.
            container.RegisterType<IItemRolePhotosProvider, EpisodeRolePhotosProvider>();
            container.RegisterType<IGlobalNoteProvider, GlobalNoteProvider>();
            container.RegisterType<IEpisodeLikedFinder, EpisodeLikedFinder>();

            // Liked-entity factories for episodes and seasons.
            container.RegisterType<IEpisodeLikedFactory, EpisodeLikedFactory>();
            container.RegisterType<ISeasonLikedFactory, SeasonLikedFactory>();

            // Adders for category notes, comments, role notes and evaluated items.
            // ICommentAdderProvider is the second interface mapped to CommentAdderProvider.
            container.RegisterType<IFilmCategoryNoteAdderProvider, FilmCategoryNoteAdderProvider>();
            container.RegisterType<ICommentAdderProvider, CommentAdderProvider>();
            container.RegisterType<IFilmRoleNoteAdderProvider, FilmRoleNoteAdderProvider>();
            container.RegisterType<IFilmEvaluatedItemAdder, FilmEvaluatedItemAdder>();
            container.RegisterType<IFilmActorEvaluatedItemAdder, FilmActorEvaluatedItemAdder>();

            // Adders for critics, episodes, seasons and liked series.
            container.RegisterType<ICriticAdderProvider, CriticAdderProvider>();
            container.RegisterType<IEpisodeAdderProvider, EpisodeAdderProvider>();
            container.RegisterType<ISeasonAdderProvider, SeasonAdderProvider>();
            container.RegisterType<ISeriesLikedAdderProvider, SeriesLikedAdderProvider>();

            // Episode role and category handlers built with the logger-only constructor.
            container.RegisterType<IEpisodeRoleHandler, EpisodeRoleHandler>(injectionConstructor);
            container.RegisterType<IEpisodeCategoryHandler, EpisodeCategoryHandler>(injectionConstructor);

            container.RegisterType<IFilmCategoryEvaluatedAddProvider, FilmCategoryEvaluatedAddProvider>();

            // IEvaluatedItemFinder resolves to EvaluatedRoleFinder; IEpisodeItemFinder below
            // resolves to EpisodeCategoryItemFinder.
            container.RegisterType<IEpisodeRoleItemFinder, EpisodeRoleItemFinder>();
            container.RegisterType<IEvaluatedItemFinder, EvaluatedRoleFinder>();
            
            // Adders for liked roles and films.
            container.RegisterType<IRoleLikedItemAdder, RoleLikedItemAdder>();
            container.RegisterType<IFilmLikedItemAdder, FilmLikedItemAdder>();

            container.RegisterType<IEpisodeItemFinder, EpisodeCategoryItemFinder>();
            container.RegisterType<IMovieRoleItemFinder, MovieRoleItemFinder>();
            container.RegisterType<IMovieCategoryItemFinder, MovieCategoryItemFinder>();

            // Likers for seasons and episodes and handlers for comments on them. These have no
            // names, because each interface has a single implementation.
            container.RegisterType<ISeasonLiker, SeasonLiker>();
            container.RegisterType<IEpisodeLiker, EpisodeLiker>();

            container.RegisterType<ICommentOnCriticFilmFactory, CommentOnCriticFilmFactory>();
            container.RegisterType<IEpisodeCommentHandler, EpisodeCommentHandler>();
            container.RegisterType<ISeasonCommentHandler, SeasonCommentHandler>();
            container.RegisterType<IEpisodeCriticCommentHandler, EpisodeCriticCommentHandler>();
            container.RegisterType<ISeasonCriticCommentHandler, SeasonCriticCommentHandler>();
            
            // Film critic comment handlers and likers keyed by CriticFilmType.
            // CriticFilmType.Series becomes "Series" and resolves SeriesCriticCommentHandler or
            // SeriesCriticLiker, depending on the interface requested.
            container.RegisterType<IFilmCriticCommentHandler, MovieCriticCommentHandler>(CriticFilmType.Movie.ToString());
            container.RegisterType<IFilmCriticCommentHandler, SeriesCriticCommentHandler>(CriticFilmType.Series.ToString());
            container.RegisterType<IFilmCriticLiker, MovieCriticLiker>(CriticFilmType.Movie.ToString());
            container.RegisterType<IFilmCriticLiker, SeriesCriticLiker>(CriticFilmType.Series.ToString());
            // Season and episode critic likers have one implementation each, so they are unnamed.
            container.RegisterType<ISeasonCriticLiker, SeasonCriticLiker>();
            container.RegisterType<IEpisodeCriticLiker, EpisodeCriticLiker>();

            // Critic finders: season and episode are unnamed, while film critic finders are split
            // by CriticFilmType name into the movie and series variants.
            container.RegisterType<IUserEpisodeCriticFinder, UserEpisodeCriticFinder>();
            container.RegisterType<IUserSeasonCriticFinder, UserSeasonCriticFinder>();
            container.RegisterType<IUserFilmCriticFinder, UserMovieCriticFinder>(CriticFilmType.Movie.ToString());
            container.RegisterType<IUserFilmCriticFinder, UserSeriesCriticFinder>(CriticFilmType.Series.ToString());

            // Factories for likes on critics and for critics on films.
            container.RegisterType<ILikeOnCriticFilmFactory, LikeOnCriticFilmFactory>();
            container.RegisterType<ICriticOnFilmFactory, CriticOnFilmFactory>();

            // Note critic handlers. Season and episode use the logger-only constructor, and the
            // film variant is chosen by CriticFilmType name.
            container.RegisterType<ISeasonNoteCriticHandler, SeasonNoteCriticHandler>(injectionConstructor);
            container.RegisterType<IEpisodeCriticHandler, EpisodeCriticHandler>(injectionConstructor);
            container.RegisterType<IUserCriticsBuilder, UserCriticsBuilder>();
            container.RegisterType<IFilmCriticsBuilder, FilmCriticsBuilder>();
            container.RegisterType<INoteCriticFilmHandler, SeriesNoteCriticHandler>(CriticFilmType.Series.ToString());
            container.RegisterType<INoteCriticFilmHandler, MovieNoteCriticHandler>(CriticFilmType.Movie.ToString());
            container.RegisterType<IFilmBaseFactory, FilmBaseFactory>();
            
            // Factories and builders for series, seasons, episodes, videos and photos.
            container.RegisterType<IElementBaseLikedFactory, ElementBaseLikedFactory>();
            container.RegisterType<ISeriesLikedFactory, SeriesLikedFactory>();
            container.RegisterType<ISeriesBuilder, SeriesBuilder>();
            container.RegisterType<IEpisodeFactory, EpisodeFactory>();
            container.RegisterType<ISeasonFactory, SeasonFactory>();
            // Series updaters keyed by EntityUpdaterType: Resolve with "Normal" gives
            // SeriesUpdater and with "Batch" gives SeriesBatchUpdater. There is no unnamed
            // ISeriesUpdater, so a Resolve without a name has no registration to use.
            container.RegisterType<ISeriesUpdater, SeriesUpdater>(EntityUpdaterType.Normal.ToString());
            container.RegisterType<ISeriesUpdater, SeriesBatchUpdater>(EntityUpdaterType.Batch.ToString());
            // The series list provider takes the logger-only constructor, while the classification
            // provider and updater use default construction.
            container.RegisterType<ISeriesListProvider, SeriesListProvider>(injectionConstructor);
            container.RegisterType<ISeriesClassificationProvider, SeriesClassificationProvider>();
            container.RegisterType<ISeriesClassificationUpdater, SeriesClassificationUpdater>();
            container.RegisterType<IVideoFactory, VideoFactory>();
            container.RegisterType<IPhotoFactory, PhotoFactory>();

            // Page result and series providers.
            container.RegisterType<IPageResultProvider, PageResultProvider>();
            container.RegisterType<ISeriesProvider, SeriesProvider>();

            // Complete person and movie builders. Only the person builder has its constructor
            // selected; ICompleteMovieBuilder maps to CompletMovieBuilder.
            container.RegisterType<ICompletePersonBuilder, CompletePersonBuilder>(injectionConstructor);
            container.RegisterType<ICompleteMovieBuilder, CompletMovieBuilder>();

            container.RegisterType<IEpisodeWithGlobalNoteBuilder, EpisodeWithGlobalNoteBuilder>();
            container.RegisterType<IMovieWithUserGlobalNoteBuilder, MovieWithUserGlobalNoteBuilder>();

            // Liked-entity checkers keyed by ItemLikedEntitiesCheckerType, with one for movies and
            // one for series.
            container.RegisterType<IItemLikedEntitiesChecker, MovieLikedEntitiesChecker>(ItemLikedEntitiesCheckerType.Movie.ToString());
            container.RegisterType<IItemLikedEntitiesChecker, SeriesLikedEntitiesChecker>(ItemLikedEntitiesCheckerType.Series.ToString());
            
            // User note response builders for movies, episodes, series and seasons, all built
            // through the logger-only constructor.
            container.RegisterType<IUserMovieNoteBuilder, UserMovieNoteBuilder>(injectionConstructor);
            container.RegisterType<IUserMovieNoteItemBuilder, UserMovieNoteItemBuilder>(injectionConstructor);
            container.RegisterType<IUserEpisodeNoteResponseBuilder, UserEpisodeNoteResponseBuilder>(injectionConstructor);
            container.RegisterType<IUserEpisodeNoteItemResponseBuilder, UserEpisodeNoteItemResponseBuilder>(injectionConstructor);
            container.RegisterType<IUserSeriesNoteResponseBuilder, UserSeriesNoteResponseBuilder>(injectionConstructor);
            container.RegisterType<IUserSeasonNoteResponseBuilder, UserSeasonNoteResponseBuilder>(injectionConstructor);

            // Account and external authentication builders and factory.
            container.RegisterType<IAccountBuilder, AccountBuilder>();
            container.RegisterType<IExternalAuthenticationBuilder, ExternalAuthenticationBuilder>();
            container.RegisterType<IExternalAuthFactory, ExternalAuthFactory>();

            //MovieUpdater
            container.RegisterType<IMovieUpdater, MovieNormalUpdater>(EntityUpdaterType.Normal.ToString());
            // Movie updaters follow the same Normal/Batch naming as the series and person
            // updaters, so the same EntityUpdaterType name picks the matching mode for each entity
            // kind.
            container.RegisterType<IMovieUpdater, MovieBatchUpdater>(EntityUpdaterType.Batch.ToString());

            // The subscription handler is built through the constructor that takes a
            // SubscribtionItems, and that value is resolved from the container each time a handler
            // is built.
            container.RegisterType<ISubscriptionHandler, SubscriptionHandler>(
                new InjectionConstructor(new ResolvedParameter<SubscribtionItems>()));

            // Activity finders for user posts and rankings, and reaction finders keyed by
            // ReactionActivityType; for example "RoleNote" resolves
            // ReactionOnCommentRoleNoteActivityFinder.
            container.RegisterType<IUserPostActivityFinder, UserPostActivityFinder>();
            container.RegisterType<IUserRankingActivityFinder, UserRankingActivityFinder>();
            container.RegisterType<IReactionActivityFinder, ReactionOnCommentCategoryActivityFinder>(ReactionActivityType.CategoryNote.ToString());
            container.RegisterType<IReactionActivityFinder, ReactionOnCommentMovieActivityFinder>(ReactionActivityType.Movie.ToString());
            container.RegisterType<IReactionActivityFinder, ReactionOnCommentRoleNoteActivityFinder>(ReactionActivityType.RoleNote.ToString());
            container.RegisterType<INoteOnItemCategoryActivityFinder, NoteOnItemCategoryActivityFinder>();
            container.RegisterType<INoteOnRoleActivityFinder, NoteOnMovieRoleActivityFinder>();
            // This unnamed registration and the one named "Actor" further down both map
            // ILikeOnItemNoteActivityFinder to LikeOnRoleNoteActivityFinder, so a plain Resolve
            // and a Resolve with "Actor" yield the same class, while "Category" yields
            // LikeOnCategoryNoteActivityFinder.
            container.RegisterType<ILikeOnItemNoteActivityFinder, LikeOnRoleNoteActivityFinder>();
            // Like finders keyed by LikeOnEnityActivityType. Movies, News, Person, Series, Season,
            // Episode, UserRanking and UserPost each have their own finder under the member's
            // name.
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnMovieActivityFinder>(LikeOnEnityActivityType.Movies.ToString());
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnNewsActivityFinder>(LikeOnEnityActivityType.News.ToString());
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnPersonActivityFinder>(LikeOnEnityActivityType.Person.ToString());
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnSeriesActivityFinder>(LikeOnEnityActivityType.Series.ToString());
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnSeasonActivityFinder>(LikeOnEnityActivityType.Season.ToString());
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnEpisodeActivityFinder>(LikeOnEnityActivityType.Episode.ToString());
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnUserRankingActivityFinder>(LikeOnEnityActivityType.UserRanking.ToString());
            container.RegisterType<ILikeOnEntityActivityFinder, LikeOnUserPostActivityFinder>(LikeOnEnityActivityType.UserPost.ToString());
            // Critic and like-on-critic activity finders, plus the comment activity finder, are
            // single unnamed mappings.
            container.RegisterType<ICriticOnEntityActivityFinder, CriticOnEntityActivityFinder>();
            container.RegisterType<ILikeCriticOnEntityActivityFinder, LikeCriticOnEntityActivityFinder>();
            container.RegisterType<ILikeOnItemNoteActivityFinder, LikeOnRoleNoteActivityFinder>(ElementNoterType.Actor.ToString());
            container.RegisterType<ILikeOnItemNoteActivityFinder, LikeOnCategoryNoteActivityFinder>(ElementNoterType.Category.ToString());
            container.RegisterType<ICommentActivityFinder, CommentActivityFinder>();
            // Movie activity finders keyed by MovieActivityFinder names. An unnamed mapping for
            // the same interface is added further down, so a Resolve without a name gets the
            // add-as-favourite finder.
            container.RegisterType<IMovieActivityFinder, AddAsFavoriteMovieActivityFinder>(MovieActivityFinder.AddAsFavorite.ToString());
            container.RegisterType<IMovieActivityFinder, AddAsMovieAreadyWatchedActivityFinder>(MovieActivityFinder.AddAsMovieAreadyWatched.ToString());
            container.RegisterType<IMovieActivityFinder, AddAsMovieToWatchActivityFinder>(MovieActivityFinder.AddAsMovieToWatch.ToString());

            // Factories and builders for persons, news, favourite actors and activity responses.
            container.RegisterType<IPersonBaseFactory, PersonBaseFactory>();

            container.RegisterType<INewsBuilder, NewsBuilder>();

            container.RegisterType<IFavoritesActorsBuider, FavoritesActorsBuider>();
            container.RegisterType<INewsProvider, NewsProvider>();
            container.RegisterType<IActivityResponseFactory, ActivityResponseFactory>();

            // The role-liked builder takes the logger-only constructor; the reminder builder uses
            // default construction.
            container.RegisterType<IRoleLikedBuilder, RoleLikedBuilder>(injectionConstructor);
            container.RegisterType<IMovieReminderBuilder, MovieReminderBuilder>();
            container.RegisterType<IMovieReminderBuilder, MovieReminderBuilder>();

            // Factories that pair VOD entries, liked items and evaluated films with images.
            container.RegisterType<IVodWithImageFactory, VodWithImageFactory>();
            container.RegisterType<IItemLikedWithImageFactory, MovieItemLikedWithImageFactory>();
            container.RegisterType<IEvaluatedFilmWithImageFactory, EvaluatedFilmWithImageFactory>();

            // Setup for compiling the movies to suggest.
            container.RegisterType<IMoviesToSuggestCompileSetupper, MoviesToSuggestCompileSetupper>();
            
            // Movie-liked pattern handling. The handler and the two finders need the logger; the
            // pattern builder and photo fixer do not.
            container.RegisterType<IMovieLikedPatternHandler, MovieLikedPatternHandler>(injectionConstructor);
            container.RegisterType<IMovieLikedByUserIdFinder, MovieLikedByUserIdFinder>(injectionConstructor);
            container.RegisterType<IMovieLikedByUserFinder, MovieLikedByUserFinder>(injectionConstructor);
            container.RegisterType<IMovieLikedPatternBuilder, MovieLikedPatternBuilder>();
            container.RegisterType<IPersonsPhotoFixer, PersonsPhotoFixer>();

            // Person providers, text finders and updaters.
            container.RegisterType<IPersonsProvider, PersonsProvider>();
            // ContainerControlledLifetimeManager makes this a singleton for the container: the
            // first Resolve builds the finder, and every later Resolve returns that same object,
            // so any state it holds is shared across all callers and threads.
            container.RegisterType<IPersonInTextFinder, PersonInTextFinder>(new ContainerControlledLifetimeManager());
            // Person updaters keyed by EntityUpdaterType, in the same Normal/Batch split as movies
            // and series.
            container.RegisterType<IPersonUpdater, PersonNormalUpdater>(EntityUpdaterType.Normal.ToString());
            container.RegisterType<IPersonUpdater, PersonBatchUpdater>(EntityUpdaterType.Batch.ToString());
            // Collection loaders keyed by CollectionLoaderType, each with its own
            // container-controlled lifetime, so there is one instance per name (one Vod, one
            // Award, one Category) rather than one for the whole interface. Each loader is built
            // through its single-string constructor, and that string is resolved from the
            // container on first build only.
            container.RegisterType<ICollectionLoader, VodsCollectionLoader>(CollectionLoaderType.Vod.ToString(),
                new ContainerControlledLifetimeManager(), new InjectionConstructor(typeof(string)));
            container.RegisterType<ICollectionLoader, AwardsCollectionLoader>(CollectionLoaderType.Award.ToString(),
                new ContainerControlledLifetimeManager(), new InjectionConstructor(typeof(string)));
            container.RegisterType<ICollectionLoader, CategoryCollectionLoader>(CollectionLoaderType.Category.ToString(),
                new ContainerControlledLifetimeManager(), new InjectionConstructor(typeof(string)));

            // Movie suggestion, suggested awards and suggested user movie builders.
            container.RegisterType<IMoviesSuggestionProvider, MoviesSuggestionProvider>();

            container.RegisterType<ISuggestedAwardsProvider, SuggestedAwardsProvider>();

            container.RegisterType<ISuggestedUserMoviesBuilder, SuggestedUserMoviesBuilder>();

            container.RegisterType<ISuggestedUserMovieBuilder, SuggestedUserMovieBuilder>();

            // Actor suggestion and tag handling. The entity tags builder, tags validator and tag
            // suggestion builder need the logger; the other tag services do not.
            container.RegisterType<ISuggestedActorsBuilder, SuggestedActorsBuilder>();
            container.RegisterType<IUserTagsBuilder, UserTagsBuilder>();
            container.RegisterType<INoUserTagsBuilder, NoUserTagsBuilder>();
            container.RegisterType<ITagSamplesFormator, TagSamplesFormator>();
            container.RegisterType<IUserEntityTagsBuilder, UserEntityTagsBuilder>(injectionConstructor);
            container.RegisterType<IUserTagsValidator, UserTagsValidator>(injectionConstructor);
            container.RegisterType<IEntityTagsSuggestionBuilder, EntityTagsSuggestionBuilder>(injectionConstructor);
            container.RegisterType<ITagsProvider, TagsProvider>();
            // Preference builders keyed by PreferenceType: "Category" gives
            // UserCategeoryPreferenceBuilder and "Tag" gives UserTagPreferenceBuilder.
            container.RegisterType<IUserPreferenceBuilder, UserCategeoryPreferenceBuilder>(PreferenceType.Category.ToString());
            container.RegisterType<IUserPreferenceBuilder, UserTagPreferenceBuilder>(PreferenceType.Tag.ToString());
            // The preferences handler is built through the constructor whose only parameter is a
            // PreferenceType, and that value is resolved from the container when the handler is
            // built.
            container.RegisterType<IUserPreferencesHandler, UserPreferencesHandler>(
                new InjectionConstructor(new ResolvedParameter<PreferenceType>()));

            // The liked-entity factory is a single unnamed mapping.
            container.RegisterType<IElementLikedEntityFactory, ElementLikedEntityFactory>();

            // Contact suggestion and user tracking services.
            container.RegisterType<IContactSuggestionProvider, ContactSuggestionProvider>();
            container.RegisterType<IContactSuggestionBuilder, ContactSuggestionBuilder>();
            container.RegisterType<IUserTrackingBuilder, UserTrackingBuilder>();
            container.RegisterType<IUserTrackingProvider, UserTrackingProvider>();
            container.RegisterType<IUserTrackingFactory, UserTrackingFactory>();
            container.RegisterType<IUserTrackingUpdater, UserTrackingUpdater>();

            // The subscriptions factory is unnamed. The managers below are keyed by
            // SubscribtionsManagerType, so "Users" and "Movies" each resolve their own manager.
            container.RegisterType<IUserSubscribtionsFactory, UserSubscribtionsFactory>();

            container.RegisterType<ISubscribtionsManager, UsersSubscribtionsManager>(
                SubscribtionsManagerType.Users.ToString());
            container.RegisterType<ISubscribtionsManager, MoviesSubscribtionsManager>(
                SubscribtionsManagerType.Movies.ToString());

            // Data reducers for persons, series, seasons, episodes and users are unnamed. The
            // movie reducer is split by MovieDataReducerType name into a basic variant and one
            // that keeps notes.
            container.RegisterType<IPersonDataReducer, PersonDataReducer>();
            container.RegisterType<ISeriesDataReducer, SeriesDataReducer>();
            container.RegisterType<ISeasonDataReducer, SeasonDataReducer>();
            container.RegisterType<IEpisodeDataReducer, EpisodeDataReducer>();
            container.RegisterType<IMovieDataReducer, MovieDataReducer>(MovieDataReducerType.Basic.ToString());
            container.RegisterType<IMovieDataReducer, MovieWithNoteDataReducer>(
                MovieDataReducerType.WithNote.ToString());
            container.RegisterType<IUserDataReducer, UserDataReducer>();

            // Gives IMovieActivityFinder an unnamed default alongside the three named finders
            // above; named Resolve calls are unaffected and still pick their own class.
            container.RegisterType<IMovieActivityFinder, AddAsFavoriteMovieActivityFinder>();

            // The activity builder takes the logger-only constructor.
            container.RegisterType<IUserActivityBuilder, UserActivityBuilder>(injectionConstructor);

            // Activity providers and builders. The IUserActivitiesBuilder names from
            // UserActivitiesBuilderType pick between the user-only and user-community builders,
            // both built with the logger.
            container.RegisterType<IUserActivitiesProvider, UserActivitiesProvider>();
            container.RegisterType<IAllUserActivitiesBuilder, AllUserActivitiesBuilder>(injectionConstructor);
            container.RegisterType<IMovieCommentActivitiesBuilder, MovieCommentActivitiesBuilder>(injectionConstructor);
            container.RegisterType<IUserActivitiesBuilder, UserActivitiesBuilder>(UserActivitiesBuilderType.UserOnly.ToString(), injectionConstructor);
            container.RegisterType<IUserActivitiesBuilder, UserCommunityActivitiesBuilder>(UserActivitiesBuilderType.UserCommunity.ToString(), injectionConstructor);
            
            // The evaluate item finder is built through its constructor taking a Cinema, and that
            // Cinema is resolved from the container.
            container.RegisterType<IEvaluateItemFinder, EvaluateItemFinder>(new InjectionConstructor(new ResolvedParameter<Cinema>()));
            // Id extractors keyed by ExtrableEntityType; for example "Person" resolves
            // PersonIdsExtractor. Each entity kind has one extractor.
            container.RegisterType<IEntityIdsExtractor, UserIdsExtractor>(ExtrableEntityType.User.ToString());
            container.RegisterType<IEntityIdsExtractor, MovieIdsExtractor>(ExtrableEntityType.Movie.ToString());
            container.RegisterType<IEntityIdsExtractor, SeriesIdsExtractor>(ExtrableEntityType.Series.ToString());
            container.RegisterType<IEntityIdsExtractor, PersonIdsExtractor>(ExtrableEntityType.Person.ToString());
            container.RegisterType<IEntityIdsExtractor, UserRankingIdsExtractor>(ExtrableEntityType.UserRanking.ToString());
            container.RegisterType<IEntityIdsExtractor, UserPostIdsExtractor>(ExtrableEntityType.UserPost.ToString());
            // Bulk loaders keyed by ActivityEntityType for persons, series, users, movies, user
            // rankings and user posts. The activity response builders below take a collection of
            // IEnititiesBulkLoader through their constructor.
            container.RegisterType<IEnititiesBulkLoader, ActivitiesPersonsBulkLoader>(ActivityEntityType.Person.ToString());
            container.RegisterType<IEnititiesBulkLoader, ActivitiesSeriesBulkLoader>(ActivityEntityType.Series.ToString());
            container.RegisterType<IEnititiesBulkLoader, ActivitiesUsersBulkLoader>(ActivityEntityType.User.ToString());
            container.RegisterType<IEnititiesBulkLoader, ActivitiesMoviesBulkLoader>(ActivityEntityType.Movie.ToString());
            container.RegisterType<IEnititiesBulkLoader, ActivitiesUserRankingsBulkLoader>(ActivityEntityType.UserRanking.ToString());
            container.RegisterType<IEnititiesBulkLoader, ActivitiesUserPostsBulkLoader>(ActivityEntityType.UserPost.ToString());
            
            // Activity response builders keyed by ActivityModelType. Each one is built through the
            // constructor taking an NLog.ILogger, an ActivityData and an ICollection of
            // IEnititiesBulkLoader, all three resolved from the container. A builder whose
            // constructor does not match that exact parameter list fails at resolution.
            container.RegisterType<IActivityResponseBuilder, CriticOnMovieResponseBuilder>(ActivityModelType.CriticOnMovie.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CriticOnSeriesResponseBuilder>(ActivityModelType.CriticOnSeries.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CriticOnSeasonResponseBuilder>(ActivityModelType.CriticOnSeason.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CriticOnEpisodeResponseBuilder>(ActivityModelType.CriticOnEpisode.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnCriticMovieResponseBuilder>(ActivityModelType.LikeOnCriticMovie.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnCriticSeriesResponseBuilder>(ActivityModelType.LikeOnCriticSeries.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnCriticSeasonResponseBuilder>(ActivityModelType.LikeOnCriticSeason.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnCriticEpisodeResponseBuilder>(ActivityModelType.LikeOnCriticEpisode.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnCriticMovieResponseBuilder>(ActivityModelType.CommentOnCriticMovie.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnCriticSeriesResponseBuilder>(ActivityModelType.CommentOnCriticSeries.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnCriticSeasonResponseBuilder>(ActivityModelType.CommentOnCriticSeason.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnCriticEpisodeResponseBuilder>(ActivityModelType.CommentOnCriticEpisode.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            // Comment, like and note activity kinds on episodes, seasons, series and news reuse
            // the same three-parameter constructor selection and the same ActivityModelType
            // keying.
            container.RegisterType<IActivityResponseBuilder, CommentOnEpisodeResponseBuilder>(ActivityModelType.CommentOnEpisode.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnSeasonResponseBuilder>(ActivityModelType.CommentOnSeason.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnSeriesResponseBuilder>(ActivityModelType.CommentOnSeries.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnNewsResponseBuilder>(ActivityModelType.CommentOnNews.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnNewsResponseBuilder>(ActivityModelType.LikeOnNews.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnSeriesResponseBuilder>(ActivityModelType.LikeOnSeries.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnSeasonResponseBuilder>(ActivityModelType.LikeOnSeason.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnEpisodeResponseBuilder>(ActivityModelType.LikeOnEpisode.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, NoteOnEpisodeRoleResponseBuilder>(ActivityModelType.NoteOnEpisodeRole.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, NoteOnEpisodeCategoryResponseBuilder>(ActivityModelType.NoteOnEpisodeCategory.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            // ActivityModelType.LikeOnEpisodeRole maps to LikeOnEpisodeRoleNoteResponseBuilder.
            // Keys come from the enum, not from the class name, so a lookup by activity type finds
            // the builder whichever way the class is named.
            container.RegisterType<IActivityResponseBuilder, LikeOnEpisodeRoleNoteResponseBuilder>(ActivityModelType.LikeOnEpisodeRole.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnEpisodeRoleNoteResponseBuilder>(ActivityModelType.CommentOnEpisodeRole.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnEpisodeCategoryNoteResponseBuilder>(ActivityModelType.LikeOnEpisodeCategory.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnEpisodeCategoryNoteResponseBuilder>(ActivityModelType.CommentOnEpisodeCategory.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            // Person, movie, category note and role note activities, including reactions on
            // comments, are keyed the same way as the episode kinds above.
            container.RegisterType<IActivityResponseBuilder, CommentOnPersonResponseBuilder>(ActivityModelType.CommentOnPerson.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnMovieResponseBuilder>(ActivityModelType.CommentOnMovie.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnCategoryNoteResponseBuilder>(ActivityModelType.CommentOnCategoryNote.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnRoleNoteResponseBuilder>(ActivityModelType.CommentOnRoleNote.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, ReactionOnCommentCategoryNoteResponseBuilder>(ActivityModelType.ReactionOnCommentCategoryNote.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, ReactionOnCommentMovieResponseBuilder>(ActivityModelType.ReactionOnCommentMovie.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, ReactionOnCommentRoleNoteResponseBuilder>(ActivityModelType.ReactionOnCommentRoleNote.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnMovieResponseBuilder>(ActivityModelType.LikeOnMovie.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnPersonResponseBuilder>(ActivityModelType.LikeOnPerson.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnCategoryNoteResponseBuilder>(ActivityModelType.LikeOnCategoryNote.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnRoleNoteResponseBuilder>(ActivityModelType.LikeOnRoleNote.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, NoteOnMovieCategoryResponseBuilder>(ActivityModelType.NoteOnMovieCategory.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, NoteOnMovieRoleResponseBuilder>(ActivityModelType.NoteOnMovieRole.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            // Activities for adding a movie as to-watch, favourite or already-watched have their
            // own response builders, keyed by the matching ActivityModelType members.
            container.RegisterType<IActivityResponseBuilder, AddAsMovieToWatchResponseBuilder>(ActivityModelType.AddAsMovieToWatch.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, AddAsFavoriteMovieResponseBuilder>(ActivityModelType.AddAsFavoriteMovie.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, AddAsMovieAreadyWatchedResponseBuilder>(ActivityModelType.AddAsMovieAreadyWatched.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            // User ranking and user post activities, together with likes and comments on them, are
            // the last activity response builders registered.
            container.RegisterType<IActivityResponseBuilder, UserRankingResponseBuilder>(ActivityModelType.UserRanking.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, UserPostResponseBuilder>(ActivityModelType.UserPost.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnUserPostResponseBuilder>(ActivityModelType.LikeOnUserPost.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnUserPostResponseBuilder>(ActivityModelType.CommentOnUserPost.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, LikeOnUserRankingResponseBuilder>(ActivityModelType.LikeOnUserRanking.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));
            container.RegisterType<IActivityResponseBuilder, CommentOnUserRankingResponseBuilder>(ActivityModelType.CommentOnUserRanking.ToString(),
                new InjectionConstructor(new ResolvedParameter<NLog.ILogger>(), new ResolvedParameter<ActivityData>(), new ResolvedParameter<ICollection<IEnititiesBulkLoader>>()));

            // Activity updaters for user posts and rankings are built through the constructor
            // whose only parameter is a UserConversations, resolved from the container each time
            // an updater is built.
            container.RegisterType<IUserPostActivityUpdater, UserPostActivityUpdater>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IUserRankingActivityUpdater, UserRankingActivityUpdater>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));

            // Critic activity updaters for episodes, seasons and films use the same
            // UserConversations constructor. ICommentOnCriticFilmActivityUpdater and
            // ICriticOnFilmActivityUpdater resolve to the movie variants.
            container.RegisterType<ICommentOnCritricEpisodeActivityUpdater, CommentOnCritricEpisodeActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnCritricSeasonActivityUpdater, CommentOnCritricSeasonActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnCriticFilmActivityUpdater, CommentOnCriticMovieActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnCritricEpisodeActivityUpdater, LikeOnCritricEpisodeActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnCritricSeasonActivityUpdater, LikeOnCritricSeasonActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnCritricFilmActivityUpdater, LikeOnCritricFilmActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICriticOnEpisodeActivityUpdater, CriticOnEpisodeActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICriticOnSeasonActivityUpdater, CriticOnSeasonActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICriticOnFilmActivityUpdater, CriticOnMovieActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));

            // The general activity updater uses default construction, unlike the per-activity
            // updaters around it.
            container.RegisterType<IActivityUpdater, ActivityUpdater>();
            // Like, comment and note activity updaters for episodes, seasons and episode notes,
            // each taking a UserConversations.
            container.RegisterType<ILikeOnEpisodeActivityUpdater, LikeOnEpisodeActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnSeasonActivityUpdater, LikeOnSeasonActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEpisodeCategoryNoteUpdater, CommentOnEpisodeCategoryNoteUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<INoteOnEpisodeCategoryActivityUpdater, NoteOnEpisodeCategoryActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEpisodeRoleNoteUpdater, CommentOnEpisodeRoleNoteUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnEpisodeRoleNoteActivityUpdater, LikeOnEpisodeRoleNoteActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<INoteOnEpisodeRoleActivityUpdater, NoteOnEpisodeRoleActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnEpisodeCategoryNoteActivityUpdater, LikeOnEpisodeCategoryNoteActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEpisodeActivityUpdater, CommentOnEpisodeActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnSeasonActivityUpdater, CommentOnSeasonActivityUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // Comment updaters keyed by CommentOnEntityActivityUpdaterType. A name such as
            // "Person" selects CommentOnPersonActivityUpdater, and each of them is built with a
            // UserConversations.
            container.RegisterType<ICommentOnEntityActivityUpdater, CommentOnNewsActivityUpdater>(
                CommentOnEntityActivityUpdaterType.News.ToString(),
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEntityActivityUpdater, CommentOnSeriesActivityUpdater>(
                CommentOnEntityActivityUpdaterType.Series.ToString(),
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEntityActivityUpdater, CommentOnMovieActivityUpdater>(
                CommentOnEntityActivityUpdaterType.Movie.ToString(),
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEntityActivityUpdater, CommentOnPersonActivityUpdater>(
                CommentOnEntityActivityUpdaterType.Person.ToString(),
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEntityActivityUpdater, CommentOnUserRankingUpdater>(
                CommentOnEntityActivityUpdaterType.UserRanking.ToString(),
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnEntityActivityUpdater, CommentOnUserPostUpdater>(
                CommentOnEntityActivityUpdaterType.UserPost.ToString(),
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // Comment and reaction updaters for category notes, role notes and movie comments.
            container.RegisterType<ICommentOnCategoryNoteUpdater, CommentOnCategoryNoteUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IReactionOnCommentCategoryUpdater, ReactionOnCommentCategoryUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ICommentOnMovieRoleNoteUpdater, CommentOnRoleNoteUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IReactionOnCommentRoleNoteUpdater, ReactionOnCommentRoleNoteUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IReactionOnCommentMovieUpdater, ReactionOnCommentMovieUpdater>(
                new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // Like updaters keyed by LikeOnEnityActivityType. This is the same enum that keys the
            // like finders, so one name, such as "Series", selects both the finder and the updater
            // for that entity kind.
            container.RegisterType<ILikeOnEntityActivityUpdater, LikeOnMovieActivityUpdater>(LikeOnEnityActivityType.Movies.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnEntityActivityUpdater, LikeOnUserRankingActivityUpdater>(LikeOnEnityActivityType.UserRanking.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnEntityActivityUpdater, LikeOnUserPostActivityUpdater>(LikeOnEnityActivityType.UserPost.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnEntityActivityUpdater, LikeOnSeriesActivityUpdater>(LikeOnEnityActivityType.Series.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnEntityActivityUpdater, LikeOnNewsActivityUpdater>(LikeOnEnityActivityType.News.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnEntityActivityUpdater, LikeOnPersonActivityUpdater>(LikeOnEnityActivityType.Person.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // Note and like updaters for movie categories and roles, each with the
            // UserConversations constructor.
            container.RegisterType<ILikeOnCategoryNoteActivityUpdater, LikeOnCategoryNoteUpdater>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<ILikeOnMovieRoleNoteActivityUpdater, LikeOnMovieRoleNoteActivityUpdater>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<INoteOnMovieCategoryActivityUpdater, NoteOnMovieCategoryUpdater>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<INoteOnMovieRoleUpdater, NoteOnMovieRoleUpdater>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // Add-movie updaters keyed by ElementFilmType. Three names resolve to the same class:
            // AreadySeen, AlreadySeenAndLiked and AlreadySeenAndLoved each give
            // AddAsMovieAreadyWatchedActivityUpdater, while AlreadySeenAndMyFavorite gives the
            // favourite updater and MustToSee gives the to-watch updater.
            container.RegisterType<IAddMovieActivityUpdater, AddAsFavoriteMovieActivityUpdater>(ElementFilmType.AlreadySeenAndMyFavorite.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IAddMovieActivityUpdater, AddAsMovieAreadyWatchedActivityUpdater>(ElementFilmType.AreadySeen.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IAddMovieActivityUpdater, AddAsMovieAreadyWatchedActivityUpdater>(ElementFilmType.AlreadySeenAndLiked.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IAddMovieActivityUpdater, AddAsMovieAreadyWatchedActivityUpdater>(ElementFilmType.AlreadySeenAndLoved.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // NotInterested maps to NothingActivityUpdater with no constructor selection, so
            // Unity's own constructor choice applies to it, unlike its neighbours.
            container.RegisterType<IAddMovieActivityUpdater, NothingActivityUpdater>(ElementFilmType.NotInterested.ToString());
            container.RegisterType<IAddMovieActivityUpdater, AddAsMovieToWatchActivityUpdater>(ElementFilmType.MustToSee.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));

            // The activity factory is unnamed. The liked-movie adder and updater take the
            // UserConversations constructor.
            container.RegisterType<IActivityFactory, ActivityFactory>();
            container.RegisterType<IMovieLikedAdderProvider, MovieLikedAdderProvider>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IMovieLikedUpdater, MovieLikedUpdater>(new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // The same class is registered twice under different names and constructors. With
            // "IdentifierRoleLiked" Unity builds RoleLikedFinder from a string, and with
            // "UserRoleLiked" it builds it from a UserConversations. MovieItemLikedFinder follows
            // the same split for IdentifierMovieItem and UserMovieItem.
            container.RegisterType<IItemLikedFinder, RoleLikedFinder>(ItemLikedFinderType.IdentifierRoleLiked.ToString(), new InjectionConstructor(new ResolvedParameter<string>()));
            container.RegisterType<IItemLikedFinder, RoleLikedFinder>(ItemLikedFinderType.UserRoleLiked.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            container.RegisterType<IItemLikedFinder, MovieItemLikedFinder>(ItemLikedFinderType.IdentifierMovieItem.ToString(), new InjectionConstructor(new ResolvedParameter<string>()));
            container.RegisterType<IItemLikedFinder, MovieItemLikedFinder>(ItemLikedFinderType.UserMovieItem.ToString(), new InjectionConstructor(new ResolvedParameter<UserConversations>()));
            // Factories for liked film items, liked roles, evaluated items, evaluated roles and
            // liked movies.
            container.RegisterType<IFilmItemLikedFactory, FilmItemLikedFactory>();
            container.RegisterType<IRoleLikedFactory, RoleLikedFactory>();

            container.RegisterType<IEvaluateItemFactory, EvaluateItemFactory>();
            container.RegisterType<IEvaluatedRoleFactory, EvaluatedRoleFactory>();
            container.RegisterType<IMovieLikedFactory, MovieLikedFactory>();
            // The local comment provider is built through its constructor taking an ICommentables,
            // resolved from the container.
            container.RegisterType<ILocalCommentProvider, LocalCommentProvider>(new InjectionConstructor(new ResolvedParameter<ICommentables>()));
            // Comment, like and element builders and factories with default construction.
            container.RegisterType<ICommentFactory, CommentFactory>();
            container.RegisterType<ILikeFactory, LikeFactory>();
            container.RegisterType<IElementLikeBuilder, ElementLikeBuilder>();
            container.RegisterType<IElementCommentBuilder, ElementCommentBuilder>();

            // MovieActorNoter appears under two interfaces. The "Actor" IMovieElementNoter
            // registration has no constructor selection, while the IMovieActorNoter registration
            // uses the logger-only constructor.
            container.RegisterType<IMovieElementNoter, MovieActorNoter>(ElementNoterType.Actor.ToString());
            container.RegisterType<IMovieActorNoter, MovieActorNoter>(injectionConstructor);

            // MovieCategoryNoter is registered under IMovieCategoryNoter and under the "Category"
            // IMovieElementNoter name, and both registrations use the logger-only constructor.
            container.RegisterType<IMovieCategoryNoter, MovieCategoryNoter>(injectionConstructor);
            container.RegisterType<IMovieElementNoter, MovieCategoryNoter>(ElementNoterType.Category.ToString(), injectionConstructor);

            // The news updater, plus comment handlers keyed by EntityCommentHandlerType: News,
            // Movie, Person and Series.
            container.RegisterType<INewsUpdater, NewsUpdater>();
            container.RegisterType<IEntityCommentHandler, NewsCommentHandler>(EntityCommentHandlerType.News.ToString());
            container.RegisterType<IEntityCommentHandler, MovieCommentHandler>(EntityCommentHandlerType.Movie.ToString());
            container.RegisterType<IEntityCommentHandler, PersonCommentHandler>(EntityCommentHandlerType.Person.ToString());

            container.RegisterType<IEntityCommentHandler, SeriesCommentHandler>(EntityCommentHandlerType.Series.ToString());

            // Likers keyed by EntityLikerType, one for each of news, movies, persons and series.
            container.RegisterType<IEntityLiker, NewsLiker>(EntityLikerType.News.ToString());
            container.RegisterType<IEntityLiker, MovieLiker>(EntityLikerType.Movie.ToString());
            container.RegisterType<IEntityLiker, PersonLiker>(EntityLikerType.Person.ToString());
            container.RegisterType<IEntityLiker, SeriesLiker>(EntityLikerType.Series.ToString());

            // Movie providers for general use and for a user.
            container.RegisterType<IMoviesProvider, MoviesProvider>();
            container.RegisterType<IUserMoviesProvider, UserMoviesProvider>();

            // Validators keyed by ValidatorType: "Email" gives EmailValidator and "PhoneNumber"
            // gives PhoneNumberValidator.
            container.RegisterType<IValidator, EmailValidator>(ValidatorType.Email.ToString());
            container.RegisterType<IValidator, PhoneNumberValidator>(ValidatorType.PhoneNumber.ToString());

            // User invitations, updaters and providers, plus the pertinence check of a user for a
            // movie.
            container.RegisterType<IUserInvitationsManager, UserInvitationsManager>();

            container.RegisterType<IUserUpdater, UserUpdater>();
            // Scheduled movie providers keyed by MoviesScheduledProviderType, with AlwaysProjected
            // and ThisWeek each selecting their own provider.
            container.RegisterType<IMoviesScheduledProvider, MoviesAlwaysProjectedProvider>(
                MoviesScheduledProviderType.AlwaysProjected.ToString());
            container.RegisterType<IMoviesScheduledProvider, MoviesThisWeekProvider>(
                MoviesScheduledProviderType.ThisWeek.ToString());
            container.RegisterType<IUserProvider, UserProvider>();
            container.RegisterType<IPertinenceUserForMovie, PertinenceUserForMovie>();

            // Searchable level classification and person photo propagation.
            container.RegisterType<ILevelItemSearchableClassifier, LevelItemSearchableClassifier>();
            container.RegisterType<IPersonProfilPhotoPropagerFactory, PersonProfilPhotoPropagerFactory>();
            container.RegisterType<IPersonPhotosPropager, PersonPhotosPropager>();

            // Award classification is a container-wide singleton like the person text finder: one
            // instance is built on first Resolve and then shared.
            container.RegisterType<IAwardClassification, AwardClassification>(
                new ContainerControlledLifetimeManager());

            // Searcher factories keyed by SearcherType: "Global", "Movie" and "Person" each pick a
            // different factory, and no unnamed ISearcherFactory is registered.
            container.RegisterType<ISearcherFactory, GlobalSearcherFactory>(SearcherType.Global.ToString());
            container.RegisterType<ISearcherFactory, MoviesSearcherFactory>(SearcherType.Movie.ToString());
            container.RegisterType<ISearcherFactory, PersonsSearcherFactory>(SearcherType.Person.ToString());
        }
    }
}
