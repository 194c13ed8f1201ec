/*
 * Records one user's note on an actor's role in a series episode, and handles likes and comment
 * threads on those notes. Each public method checks the ids it receives with Utility.IsObjectId,
 * then walks from series to season to episode and sometimes to actor, throwing when a level is
 * missing. Changes are written twice: once to the series-side evaluated item stored on the actor,
 * and once to the user's own tree of series, season, episode and role entries. Both copies are
 * then saved through IUserUpdater and ISeriesUpdater. Activity records come last, and Note and
 * AddDescription also start a background upload that is not awaited.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Core.Files.Recorders;
using Common.Core.Users.Critics;
using Common.Exceptions;
using Common.Factories;
using Common.Notes;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using Common.Updaters._Series;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core._Series.Episodes.Notes
{
    /// <summary>
    /// Keeps no state of its own, and every service is resolved from Container inside each method.
    /// Calls therefore do not depend on one another through this instance.
    /// </summary>
    public class EpisodeRoleHandler : Noter, IEpisodeRoleHandler
    {
        public EpisodeRoleHandler(ILogger logger):base(logger)
        {
            
        }
        
        /// <summary>
        /// Sets the noter's degree for the actor matched by actorLink and returns the user-side
        /// role entry. The series-side item gets the same degree, keyed by that entry's Id.
        /// </summary>
        public ElementBaseLiked Note(string noter, string seriesId, string seasonId, string episodeId, 
            string actorLink , Guid? noteElementId, double degree, string pattern)
        {
            // Malformed identifiers are rejected before any provider call, so no lookup runs for
            // them.
            if (!Utility.IsObjectId(noter)) throw new NotSupportedException(nameof(noter));

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            if (user == null) throw new UserNotExistException(noter);

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);
            
            // Seasons may be null, and the null-conditional makes a missing list behave like a
            // missing season so it reaches the throw below.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            
            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
           
            // The actor is matched by Link here and in AddDescription. Like, Comment and the
            // remove methods match it by Id instead.
            var actor = episode.Actors?.FirstOrDefault(a => a.Link == actorLink);
            if (actor == null) throw new Exception($"actor {actorLink} for  episode {episode} for season {seasonId} for movie {seriesId}  does longer exist");

            // The user is handed to resolution as a parameter override named user. The chain then
            // gets the series, season and episode entries of that user in order, and each step
            // needs the previous result.
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(new ParameterOverride("user", user))
                .GetSeries(series);
            var seasonLike = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var userEpisodeLike = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLike, episode);
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>().GetRoleLikedWithCreation(userEpisodeLike, actor);
            // Degree is assigned on the returned entry, so after repeated calls the stored value
            // is the last degree passed in.
            userRoleNote.Degree = degree;
            // The role entry is attached to the episode entry before the user is saved, so
            // UpdateUser persists the new degree.
            Container.Resolve<IRoleLikedItemAdder>().Build(userEpisodeLike,userRoleNote);
            Container.Resolve<IUserUpdater>().UpdateUser(user);

            // The series-side item takes the user note's Id. Later methods rely on this shared Id
            // and find both copies through noteElementId. Id.Value throws if the entry has no Id.
            Container.Resolve<IFilmActorEvaluatedItemAdder>().Build(userRoleNote.Id.Value, actor, degree, noter);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // The activity id returned here is handed to the upload so that the file record refers
            // to this activity.
            var activityId = Container.Resolve<INoteOnEpisodeRoleActivityUpdater>(GetUserParameter(user))
                        .Add(seriesId, seasonId, episodeId, userRoleNote.Id.Value, noter);
           
            // The upload runs on the thread pool and is not awaited. Note returns before it
            // finishes, and an exception inside it does not propagate to the caller.
            Task.Run(async () =>
            {
                await Task.Yield();
                // GetLoggerParam supplies the logger when the file handler is resolved.
                Container.Resolve<IUserRoleEpisodeNoteFileHandler>(GetLoggerParam()).Upload(noter, seriesId, seasonId, episodeId,userRoleNote.Id.Value, activityId);
            });

            return userRoleNote;       
        }

        /// <summary>
        /// Stores the same comment text on the noter's role entry and on the series-side item, both
        /// found by noteElementId. Unlike Note, it creates nothing and throws when either copy is
        /// missing.
        /// </summary>
        public void AddDescription(string noter, string seriesId, string seasonId, string episodeId, 
            string actorLink, Guid noteElementId, string commentDescription)
        {
            if (!Utility.IsObjectId(noter)) throw new NotSupportedException(nameof(noter));

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            if (user == null) throw new UserNotExistException(noter);

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");

            var actor = episode.Actors?.FirstOrDefault(a => a.Link == actorLink);
            if (actor == null) throw new Exception($"actor {actorLink} for  episode {episode} for season {seasonId} for movie {seriesId}  does longer exist");
            // The user's entry is found in the user's own tree by noteElementId. The actor found
            // above is used only to check that it exists and to search its series-side items
            // below.
            var userRoleNote = Container.Resolve<IEpisodeRoleItemFinder>().Find(user, seriesId, seasonId, episodeId, noteElementId);

            if (userRoleNote == null) throw new Exception($"Impossible to find roleLiked for actor {actor.Id} for  episode {episode} for season {seasonId} for movie {seriesId}  does longer exist");
            userRoleNote.Comment = commentDescription;
            // The user is saved before the series-side lookup, so if that lookup throws, the user
            // copy already holds the new text and the series copy does not.
            Container.Resolve<IUserUpdater>().UpdateUser(user);
          
            // Only items under this one actor are searched, so a noteElementId that belongs to
            // another actor of the episode is reported as missing.
            var episodeRoleNote = actor.EvaluateElement?.Items?.FirstOrDefault(a => a.Id == noteElementId);
            if (episodeRoleNote == null) throw new Exception($"Impossible to find note for user {noter} of episode {episode} for season {seasonId} for movie {seriesId}  does longer exist");

            episodeRoleNote.Comment = commentDescription;
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // A note activity is added again for the description, using the user note's Id as Note
            // does.
            var activityId = Container.Resolve<INoteOnEpisodeRoleActivityUpdater>(GetUserParameter(user))
                    .Add(seriesId, seasonId, episodeId, userRoleNote.Id.Value, noter);

            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserRoleEpisodeNoteFileHandler>(GetLoggerParam()).Upload(noter, seriesId, seasonId, episodeId, userRoleNote.Id.Value, activityId);
            });
        }

        /// <summary>
        /// Adds or removes the liker's like on a role note. It first changes the series-side item,
        /// then the matching entry in the liker's own tree, then adds or removes an activity
        /// depending on toLike. ownerNote is only validated and passed on to the activity.
        /// </summary>
        public void Like(string ownerNote, string seriesId, string seasonId, string episodeId, string actorId , Guid noteElementId, string liker,
            bool toLike)
        {
            if (!Utility.IsObjectId(ownerNote)) throw new NotSupportedException(nameof(ownerNote));
            if (!Utility.IsObjectId(liker)) throw new NotSupportedException(nameof(liker));

            // One builder instance applies the like to both copies, so both get the same liker and
            // toLike values.
            var likeBuilder = Container.Resolve<IElementLikeBuilder>();

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (user == null) throw new UserNotExistException(ownerNote);

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");

            var actor = episode.Actors?.FirstOrDefault(a => a.Id == actorId);
            if (actor == null) throw new Exception($"actor {actorId} for  episode {episode} for season {seasonId} for movie {seriesId}  does longer exist");

            // FindRoleNote receives all actors of the episode, so the note is found by
            // noteElementId rather than under the actor matched above.
            var evaluateItem = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(episode.Actors, noteElementId);
            if (evaluateItem == null) throw new EpisodeRoleNoteNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId);

            likeBuilder.BuildLike(evaluateItem, liker, toLike);
            // The series is saved before the user tree is read, so a failure in the user-side
            // lookup leaves the series-side like stored.
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
        
            // The tree walked here belongs to the liker, not to the note's owner, so the liker's
            // copy of the note is the one changed.
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLike = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var userEpisodeLike = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLike, episode);
            // The lookup uses the series item's Id, which Note set equal to the user note's Id,
            // together with an ActorBase that holds only the actor Id.
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>()
                .GetRoleLiked(userEpisodeLike, evaluateItem.Id.Value, new ActorBase {Id = actor.Id}  ) ;

            if(userRoleNote == null) throw new Exception($"roleLiked {noteElementId} for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            likeBuilder.BuildLike(userRoleNote, liker, toLike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);

            // When toLike is true, a like activity naming the owner is added. When it is false,
            // the activity is removed by note Id and liker, with ElementNoterType.Actor passed in.
            if (toLike)
            {
                Container.Resolve<ILikeOnEpisodeRoleNoteActivityUpdater>(GetUserParameter(user))
                    .Add(seriesId, seasonId, episodeId, noteElementId, liker, ownerNote);
            }
            else
            {
                Container.Resolve<ILikeOnEpisodeRoleNoteActivityUpdater>(GetUserParameter(user))
                    .Remove(noteElementId, liker, ElementNoterType.Actor);
            }
        }

        /// <summary>
        /// Creates one comment and attaches that same instance to the series-side role item and to
        /// the commentator's user-side role entry. It then records a comment activity and returns
        /// the comment.
        /// </summary>
        public LocalComment Comment(string ownerNote, string seriesId, string seasonId, string episodeId
            , string actorId, Guid noteElementId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(ownerNote)) throw new NotSupportedException(nameof(ownerNote));
            if (!Utility.IsObjectId(commentator)) throw new NotSupportedException(nameof(commentator));

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (user == null) throw new UserNotExistException(ownerNote);

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");

            var actor = episode.Actors?.FirstOrDefault(a => a.Id == actorId);
            if (actor == null) throw new Exception($"actor {actorId} for  episode {episode} for season {seasonId} for movie {seriesId}  does longer exist");

            var evaluateItem = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(episode.Actors, noteElementId);
            if (evaluateItem == null) throw new EpisodeRoleNoteNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId);

            // The factory builds the comment from the commentator and the text. Its Id is later
            // used for the activity and by RemoveComment.
            var commentDomain = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            commentBuilder.AddComment(evaluateItem, commentDomain);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLike = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var userEpisodeLike = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLike, episode);
            // The full actor object is passed here, whereas Like builds an ActorBase with only the
            // Id.
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>()
                .GetRoleLiked(userEpisodeLike, evaluateItem.Id.Value, actor );
          
            commentBuilder.AddComment(userRoleNote, commentDomain);

            Container.Resolve<IUserUpdater>().UpdateUser(user);

            // The activity is keyed by the new comment's Id, which RemoveComment later uses to
            // delete it.
            Container.Resolve<ICommentOnEpisodeRoleNoteUpdater>(GetUserParameter(user)).Add(commentDomain.Id, seriesId, seasonId, episodeId, noteElementId, commentator, ownerNote);
            return commentDomain;
        }

        /// <summary>
        /// Removes a top-level comment from a role note, and also from the commentator's own tree
        /// when that entry exists. An unknown commentId returns without changes. No caller id is
        /// taken, so the user to update comes from the stored comment's Commentator.
        /// </summary>
        public void RemoveComment(string seriesId, string seasonId, string episodeId, string actorId, Guid noteElementId, Guid commentId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
    
            // No actor lookup comes first here. actorId is used only below, to find the user's
            // role entry.
            var episodeRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(episode.Actors, noteElementId);
            if(episodeRoleNote == null) throw new EpisodeRoleNoteNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId);
            
            // Only the note's direct Comments list is searched, so only top-level comments match.
            // Replies go through RemoveCommentFromComment.
            var commentDomain = episodeRoleNote?.Comments?.FirstOrDefault(a => a.Id == commentId);
            if (commentDomain == null) return;
            
            var roleNoteCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var userDomain = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentDomain.Commentator);

            // The user's role entry is reached through a null-conditional chain. Any missing level
            // gives null, and the user-side removal is then skipped.
            var seriesBase = userDomain?.Series.Elements.FirstOrDefault(a => a.Series?.Id == seriesId);
            var userRoleNote = seriesBase?.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId)
                ?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId)
                ?.Roles?.FirstOrDefault(a => a.Actor?.Id == actorId);
            
            // The user is saved whenever the series entry exists, even if no role entry was found
            // under it.
            if (seriesBase != null)
            {
                if (userRoleNote != null)
                    roleNoteCommentBuilder.RemoveComment(userRoleNote, commentDomain.Id);
                Container.Resolve<IUserUpdater>().UpdateUser(userDomain);
            }

            roleNoteCommentBuilder.RemoveComment(episodeRoleNote, commentDomain.Id);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // If the commentator no longer exists, the comment is still removed from the series,
            // but the activity removal is not attempted.
            if (userDomain == null) return;
            Container.Resolve<ICommentOnEpisodeRoleNoteUpdater>(GetUserParameter(userDomain))
                .Remove(commentDomain.Id);
        }

        /// <summary>
        /// Adds a reply under the comment that ICommentRecursiveFinder returns for parentCommentId,
        /// and also adds it to the commentator's role entry. The new comment is returned.
        /// </summary>
        public LocalComment CommentToComment(string ownerNote, string seriesId, string seasonId, 
            string episodeId, string actorId, Guid noteElementId, Guid parentCommentId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(ownerNote)) throw new NotSupportedException(nameof(ownerNote));
            if (!Utility.IsObjectId(commentator)) throw new NotSupportedException(nameof(commentator));

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (user == null) throw new UserNotExistException(ownerNote);

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");

            var evaluateItem = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(episode.Actors, noteElementId);
            if (evaluateItem == null) throw new EpisodeRoleNoteNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId);

            var rootCommentDomain = Container.Resolve<ICommentRecursiveFinder>().Find(evaluateItem, parentCommentId);
            if (rootCommentDomain == null) throw new CommentEpisodeRoleNoteCriticNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId, parentCommentId.ToString());

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            var commentDomain = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            // On the series side the reply goes under the parent comment. On the user side it is
            // added directly to the role entry, as in Comment.
            commentBuilder.AddComment(rootCommentDomain, commentDomain);

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLike = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var userEpisodeLike = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLike, episode);
            // GetResponse takes the same inputs as FindRoleNote and supplies the note Id and
            // Person.Id used to find the user's role entry, so no actor id from the caller is
            // needed.
            var roleNote = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.Actors, noteElementId);
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>()
                .GetRoleLiked(userEpisodeLike, roleNote.Id.Value, new ActorBase {Id = roleNote.Person.Id}  ) ;

            commentBuilder.AddComment(userRoleNote, commentDomain);

            // Here the user is saved before the series, the reverse of the order used in Comment.
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
 
            return commentDomain;
        }

        /// <summary>
        /// Deletes one direct child of parentCommentId from the series copy, and the comment with
        /// the same Id from its writer's role entry. An unknown commentId returns before anything
        /// is changed.
        /// </summary>
        public void RemoveCommentFromComment(string ownerNote, string seriesId, string seasonId, string episodeId
            , string actorId, Guid noteElementId, Guid parentCommentId, Guid commentId)
        {
            if (!Utility.IsObjectId(ownerNote)) throw new NotSupportedException(nameof(ownerNote));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new SeasonNotExistException(seriesId, seasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new EpisodeNotExistException(seriesId, seasonId, episodeId);

            var actor = episode.Actors?.FirstOrDefault(a => a.Id == actorId);
            if (actor == null) throw new Exception($"actor {actorId} for  episode {episode} for season {seasonId} for movie {seriesId}  does longer exist");

            var roleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(episode.Actors, noteElementId);
            if (roleNote == null) throw new EpisodeRoleNoteNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId);

            var rootCommentDomain = Container.Resolve<ICommentRecursiveFinder>().Find(roleNote, parentCommentId);
            if (rootCommentDomain == null) throw new CommentEpisodeRoleNoteCriticNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId, parentCommentId.ToString());
           
            // Only direct children of the parent are checked, so the Id must sit exactly one level
            // under parentCommentId.
            var commentRemoved = rootCommentDomain.Comments?.FirstOrDefault(a => a.Id == commentId);
            if (commentRemoved == null) return;
            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The series-side removal happens before the user lookup, so it still takes effect
            // when the writer no longer exists.
            commentBuilder.RemoveComment(rootCommentDomain, commentId);

            // The user updated is the writer of the removed comment, read from Commentator, not
            // ownerNote.
            var userDomain = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentRemoved.Commentator);
            var seriesBase = userDomain?.Series.Elements.FirstOrDefault(a => a.Series?.Id == seriesId);
            var userRoleNote = seriesBase?.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId)
                ?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId)
                ?.Roles?.FirstOrDefault(a => a.Actor?.Id == actorId);

            // The user-side removal happens only when both the series entry and the role entry
            // exist. Otherwise the user is saved unchanged.
            if (seriesBase != null)
                if (userRoleNote != null)
                    commentBuilder.RemoveComment(userRoleNote, commentRemoved.Id);

            Container.Resolve<IUserUpdater>().UpdateUser(userDomain);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
        }

        /// <summary>
        /// Adds or removes a like on a comment under a role note. It changes the series copy first,
        /// then the liker's own copy, which ICommentAdderProvider returns.
        /// </summary>
        public void LikeComment(string seriesId, string seasonId, string episodeId, Guid noteElementId, Guid commentId, string liker, bool tolike)
        {
            if (!Utility.IsObjectId(liker)) throw new NotSupportedException(nameof(liker));
            if(!Utility.IsObjectId(liker)) throw new NotSupportedException(nameof(liker));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null) throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null) throw new SeasonNotExistException(seriesId, seasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null) throw new EpisodeNotExistException(seriesId, seasonId, episodeId);

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (user == null) throw new UserNotExistException(liker);

            var roleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(episode.Actors, noteElementId);
            if (roleNote == null) throw new EpisodeRoleNoteNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId);

            // The comment is found by commentId through the finder, both here and, via GetComment,
            // on the user side below.
            var commentDomain = Container.Resolve<ICommentRecursiveFinder>().Find(roleNote, commentId);
            if (commentDomain == null) throw new CommentEpisodeRoleNoteCriticNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId, commentId.ToString());

            var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
            elementLikeBuilder.BuildLike(commentDomain, liker, tolike);
            // The series is saved before the user tree is read, so a failure in the lookups below
            // leaves the series-side like stored.
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLike = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var userEpisodeLike = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLike, episode);
            var response = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.Actors, noteElementId);
            // The liker's role entry is found by the note Id and the note's Person.Id, as in
            // CommentToComment.
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>()
                .GetRoleLiked(userEpisodeLike, response.Id.Value, new ActorBase { Id = response.Person.Id });
            // GetComment returns the comment object under the liker's role entry, and the like is
            // applied to that object.
            var commentEpisodeRoleNote = Container.Resolve<ICommentAdderProvider>().GetComment(userRoleNote, commentDomain);

            elementLikeBuilder.BuildLike(commentEpisodeRoleNote, liker, tolike);
            // Only the user is saved here, and no activity is recorded for comment likes, unlike
            // Like.
            Container.Resolve<IUserUpdater>().UpdateUser(user);
        }
    }
}
