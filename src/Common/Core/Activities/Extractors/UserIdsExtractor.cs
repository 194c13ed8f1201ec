/*
 * Collects the distinct ids of every user linked to a batch of activity and notification elements.
 * Each ActivityData adds its owner's UserId, plus the commenters, likers, reactors, note authors
 * or critic authors that its Type calls for. Each UserNotificationData adds its UserId plus one
 * sender or responder. The Type value decides which concrete class the element must be, and if the
 * two disagree the whole call fails with InvalidCastException. An activity type with no case adds
 * only the owner, but a notification type with no case throws ArgumentOutOfRangeException.
 */
using Common.Datas.CollectionFactories.Activities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Activities.Extractors
{
    public class UserIdsExtractor : IEntityIdsExtractor
    {
        public IEnumerable<string> GetEnityIds(IEnumerable<Datas.CollectionFactories.Activities.IExtrableElement> data)
        {
            // A null sequence is rejected before any work is done; an empty sequence skips the
            // loop and returns an empty list.
            if (data == null)
                throw new ArgumentNullException("data");

            // Duplicates are allowed to pile up here, because they are removed once, at the end,
            // by Distinct.
            var userIds = new List<string>();
            foreach (var item in data)
            {
                // An item that is neither ActivityData nor UserNotificationData adds nothing. An
                // item that is both goes through both blocks, because they are separate ifs rather
                // than an else-if chain.
                if (item as ActivityData != null)
                {
                    var activityData = item as ActivityData;
                    // The owner is added before the switch, so it is collected for every activity
                    // type, including types that have no case below.
                    userIds.Add(activityData.UserId);

                    // Each case casts the item to the class that matches Type.
                    switch (activityData.Type)
                    {
                        // E.g. an activity owned by u1 that u2 commented on adds u1 here and u2 in
                        // this case.
                        case Activities.Models.ActivityModelType.CommentOnMovie:
                            var commentOnMovieData = item as CommentOnMovieData;
                            // The null checks in every case turn a Type that does not match the
                            // runtime class into an InvalidCastException with the message "item",
                            // and the list built so far is lost with it.
                            if (commentOnMovieData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnMovieData.CommentatorId);
                            break;

                        // Adds the category note's author and then the commentator, so up to three
                        // ids can come from this one element before deduplication.
                        case Activities.Models.ActivityModelType.CommentOnCategoryNote:
                            var commentOnCategoryNoteData = item as CommentOnCategoryNoteData;
                            if (commentOnCategoryNoteData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnCategoryNoteData.CategoryNoterId);
                            userIds.Add(commentOnCategoryNoteData.CommentatorId);
                            break;

                        // The enum member CommentOnRoleNote is paired with the class
                        // CommentOnMovieRoleNoteData; this case adds the role note's author and
                        // the commentator.
                        case Activities.Models.ActivityModelType.CommentOnRoleNote:
                            var commentOnRoleNoteData = item as CommentOnMovieRoleNoteData;
                            if (commentOnRoleNoteData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnRoleNoteData.RoleNoterId);
                            userIds.Add(commentOnRoleNoteData.CommentatorId);
                            break;

                        // The enum member ReactionOnCommentCategoryNote is paired with the class
                        // ReactionOnCommentCategoryData; this case adds three extra ids: the
                        // category note's author, the parent comment's author and the reacting
                        // user.
                        case Activities.Models.ActivityModelType.ReactionOnCommentCategoryNote:
                            var reactionOnCommentCategoryData = item as ReactionOnCommentCategoryData;
                            if (reactionOnCommentCategoryData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(reactionOnCommentCategoryData.CategoryNoterId);
                            userIds.Add(reactionOnCommentCategoryData.CommentatorParentId);
                            userIds.Add(reactionOnCommentCategoryData.ReactionUserId);
                            break;

                        // Adds two extra ids: the parent comment's author and the reacting user.
                        case Activities.Models.ActivityModelType.ReactionOnCommentMovie:
                            var reactionOnCommentMovieData = item as ReactionOnCommentMovieData;
                            if (reactionOnCommentMovieData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(reactionOnCommentMovieData.CommentatorParentId);
                            userIds.Add(reactionOnCommentMovieData.ReactionUserId);
                            break;

                        // Adds the parent comment's author, the reacting user and the role note's
                        // author, in that order.
                        case Activities.Models.ActivityModelType.ReactionOnCommentRoleNote:
                            var reactionOnCommentRoleNoteData = item as ReactionOnCommentRoleNoteData;
                            if (reactionOnCommentRoleNoteData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(reactionOnCommentRoleNoteData.CommentatorParentId);
                            userIds.Add(reactionOnCommentRoleNoteData.ReactionUserId);
                            userIds.Add(reactionOnCommentRoleNoteData.RoleNoterId);
                            break;

                        // Adds the liker; e.g. an activity owned by u1 and liked by u1 collects u1
                        // twice, and Distinct later keeps one copy.
                        case Activities.Models.ActivityModelType.LikeOnMovie:
                            var likeOnMovieData = item as LikeOnMovieData;
                            if (likeOnMovieData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnMovieData.LikerId);
                            break;

                        // Adds the category note's author and then the liker.
                        case Activities.Models.ActivityModelType.LikeOnCategoryNote:
                            var likeOnCategoryNoteData = item as LikeOnCategoryNoteData;
                            if (likeOnCategoryNoteData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnCategoryNoteData.CategoryNoterId);
                            userIds.Add(likeOnCategoryNoteData.LikerId);
                            break;

                        // The enum member LikeOnRoleNote is paired with the class
                        // LikeOnMovieRoleNoteData; this case adds the role note's author and the
                        // liker.
                        case Activities.Models.ActivityModelType.LikeOnRoleNote:
                            var likeOnRoleNoteData = item as LikeOnMovieRoleNoteData;
                            if (likeOnRoleNoteData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnRoleNoteData.RoleNoterId);
                            userIds.Add(likeOnRoleNoteData.LikerId);
                            break;

                        // Adds only the user who gave the category note, besides the owner.
                        case Activities.Models.ActivityModelType.NoteOnMovieCategory:
                            var noteOnMovieCategoryData = item as NoteOnMovieCategoryData;
                            if (noteOnMovieCategoryData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(noteOnMovieCategoryData.CategoryNoterId);
                            break;

                        // Adds only the user who gave the role note, besides the owner.
                        case Activities.Models.ActivityModelType.NoteOnMovieRole:
                            var noteOnMovieRoleData = item as NoteOnMovieRoleData;
                            if (noteOnMovieRoleData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(noteOnMovieRoleData.RoleNoterId);
                            break;

                        // A news comment adds just its commentator, so this element yields at most
                        // two ids.
                        case Activities.Models.ActivityModelType.CommentOnNews:
                            var commentOnNewsData = item as CommentOnNewsData;
                            if (commentOnNewsData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnNewsData.CommentatorId);
                            break;

                        // A news like adds just the liker.
                        case Activities.Models.ActivityModelType.LikeOnNews:
                            var likeOnNews = item as LikeOnNewsData;
                            if (likeOnNews == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnNews.LikerId);
                            break;

                        // The critic classes call their author field UserCritic, not a name ending
                        // in Id; a bare critic adds only that author.
                        case Activities.Models.ActivityModelType.CriticOnMovie:
                            var criticOnMovie = item as CriticOnMovieData;
                            if (criticOnMovie == null)
                                throw new InvalidCastException("item");
                            userIds.Add(criticOnMovie.UserCritic);
                            break;

                        // The critic like classes call their liker field Liker, not LikerId; this
                        // case adds the liker and then the critic's author.
                        case Activities.Models.ActivityModelType.LikeOnCriticMovie:
                            var likeOnCriticMovie = item as LikeOnCriticMovieData;
                            if (likeOnCriticMovie == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnCriticMovie.Liker);
                            userIds.Add(likeOnCriticMovie.UserCritic);
                            break;

                        // Adds the commentator and then the critic's author.
                        case Activities.Models.ActivityModelType.CommentOnCriticMovie:
                            var commentOnCriticMovie = item as CommentOnCriticMovieData;
                            if (commentOnCriticMovie == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnCriticMovie.CommentatorId);
                            userIds.Add(commentOnCriticMovie.UserCritic);
                            break;

                        // The series, season and episode critic cases follow the same pattern as
                        // the movie critic cases: the critic alone adds one id, and a like or
                        // comment on it adds two.
                        case Activities.Models.ActivityModelType.CriticOnSeries:
                            var criticOnSeries = item as CriticOnSeriesData;
                            if (criticOnSeries == null)
                                throw new InvalidCastException("item");
                            userIds.Add(criticOnSeries.UserCritic);
                            break;

                        // Liker first, then the series critic's author.
                        case Activities.Models.ActivityModelType.LikeOnCriticSeries:
                            var likeOnCriticSeries = item as LikeOnCriticSeriesData;
                            if (likeOnCriticSeries == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnCriticSeries.Liker);
                            userIds.Add(likeOnCriticSeries.UserCritic);
                            break;

                        // Commentator first, then the series critic's author.
                        case Activities.Models.ActivityModelType.CommentOnCriticSeries:
                            var commentOnCriticSeries = item as CommentOnCriticSeriesData;
                            if (commentOnCriticSeries == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnCriticSeries.CommentatorId);
                            userIds.Add(commentOnCriticSeries.UserCritic);
                            break;

                        // Season critic: adds only its author.
                        case Activities.Models.ActivityModelType.CriticOnSeason:
                            var criticOnSeason = item as CriticOnSeasonData;
                            if (criticOnSeason == null)
                                throw new InvalidCastException("item");
                            userIds.Add(criticOnSeason.UserCritic);
                            break;

                        // Liker first, then the season critic's author.
                        case Activities.Models.ActivityModelType.LikeOnCriticSeason:
                            var likeOnCriticSeason = item as LikeOnCriticSeasonData;
                            if (likeOnCriticSeason == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnCriticSeason.Liker);
                            userIds.Add(likeOnCriticSeason.UserCritic);
                            break;

                        // Commentator first, then the season critic's author.
                        case Activities.Models.ActivityModelType.CommentOnCriticSeason:
                            var commentOnCriticSeason = item as CommentOnCriticSeasonData;
                            if (commentOnCriticSeason == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnCriticSeason.CommentatorId);
                            userIds.Add(commentOnCriticSeason.UserCritic);
                            break;

                        // Episode critic: adds only its author.
                        case Activities.Models.ActivityModelType.CriticOnEpisode:
                            var criticOnEpisode = item as CriticOnEpisodeData;
                            if (criticOnEpisode == null)
                                throw new InvalidCastException("item");
                            userIds.Add(criticOnEpisode.UserCritic);
                            break;

                        // Liker first, then the episode critic's author.
                        case Activities.Models.ActivityModelType.LikeOnCriticEpisode:
                            var likeOnCriticEpisode = item as LikeOnCriticEpisodeData;
                            if (likeOnCriticEpisode == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnCriticEpisode.Liker);
                            userIds.Add(likeOnCriticEpisode.UserCritic);
                            break;

                        // Commentator first, then the episode critic's author.
                        case Activities.Models.ActivityModelType.CommentOnCriticEpisode:
                            var commentOnCriticEpisode = item as CommentOnCriticEpisodeData;
                            if (commentOnCriticEpisode == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnCriticEpisode.CommentatorId);
                            userIds.Add(commentOnCriticEpisode.UserCritic);
                            break;

                        // Likes on a series, season or episode each add only the liker, read from
                        // LikerId.
                        case Activities.Models.ActivityModelType.LikeOnSeries:
                            var likeOnSeriesData = item as LikeOnSeriesData;
                            if (likeOnSeriesData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnSeriesData.LikerId);
                            break;

                        // Same as the series like: adds just the liker.
                        case Activities.Models.ActivityModelType.LikeOnSeason:
                            var likeOnSeasonData = item as LikeOnSeasonData;
                            if (likeOnSeasonData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnSeasonData.LikerId);
                            break;

                        // Same as the series like: adds just the liker.
                        case Activities.Models.ActivityModelType.LikeOnEpisode:
                            var likeOnEpisodeData = item as LikeOnEpisodeData;
                            if (likeOnEpisodeData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnEpisodeData.LikerId);
                            break;

                        // Comments on a series, season or episode each add only the commentator.
                        case Activities.Models.ActivityModelType.CommentOnSeries:
                            var commentOnSeriesData = item as CommentOnSeriesData;
                            if (commentOnSeriesData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnSeriesData.CommentatorId);
                            break;

                        // Same as the series comment: adds just the commentator.
                        case Activities.Models.ActivityModelType.CommentOnSeason:
                            var commentOnSeasonData = item as CommentOnSeasonData;
                            if (commentOnSeasonData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnSeasonData.CommentatorId);
                            break;

                        // Same as the series comment: adds just the commentator.
                        case Activities.Models.ActivityModelType.CommentOnEpisode:
                            var commentOnEpisodeData = item as CommentOnEpisodeData;
                            if (commentOnEpisodeData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnEpisodeData.CommentatorId);
                            break;

                        // Adds the user who gave the episode category note.
                        case Activities.Models.ActivityModelType.NoteOnEpisodeCategory:
                            var noteOnEpisodeCategoryData = item as NoteOnEpisodeCategoryData;
                            if (noteOnEpisodeCategoryData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(noteOnEpisodeCategoryData.CategoryNoterId);
                            break;

                        // Adds the user who gave the episode role note.
                        case Activities.Models.ActivityModelType.NoteOnEpisodeRole:
                            var noteOnEpisodeRoleData = item as NoteOnEpisodeRoleData;
                            if (noteOnEpisodeRoleData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(noteOnEpisodeRoleData.RoleNoterId);
                            break;

                        // The enum member LikeOnEpisodeRole is paired with the class
                        // LikeOnEpisodeRoleNoteData; this case adds the role note's author and the
                        // liker.
                        case Activities.Models.ActivityModelType.LikeOnEpisodeRole:
                            var likeOnEpisodeRoleData = item as LikeOnEpisodeRoleNoteData;
                            if (likeOnEpisodeRoleData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnEpisodeRoleData.RoleNoterId);
                            userIds.Add(likeOnEpisodeRoleData.LikerId);
                            break;

                        // The enum member LikeOnEpisodeCategory is paired with the class
                        // LikeOnEpisodeCategoryNoteData; this case adds the category note's author
                        // and the liker.
                        case Activities.Models.ActivityModelType.LikeOnEpisodeCategory:
                            var likeOnEpisodeCategoryData = item as LikeOnEpisodeCategoryNoteData;
                            if (likeOnEpisodeCategoryData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnEpisodeCategoryData.CategoryNoterId);
                            userIds.Add(likeOnEpisodeCategoryData.LikerId);
                            break;

                        // The enum member CommentOnEpisodeRole is paired with the class
                        // CommentOnEpisodeRoleNoteData; this case adds the role note's author and
                        // the commentator.
                        case Activities.Models.ActivityModelType.CommentOnEpisodeRole:
                            var commentOnEpisodeRoleData = item as CommentOnEpisodeRoleNoteData;
                            if (commentOnEpisodeRoleData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnEpisodeRoleData.RoleNoterId);
                            userIds.Add(commentOnEpisodeRoleData.CommentatorId);
                            break;

                        // The enum member CommentOnEpisodeCategory is paired with the class
                        // CommentOnEpisodeCategoryNoteData; this case adds the category note's
                        // author and the commentator.
                        case Activities.Models.ActivityModelType.CommentOnEpisodeCategory:
                            var commentOnEpisodeCategoryData = item as CommentOnEpisodeCategoryNoteData;
                            if (commentOnEpisodeCategoryData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnEpisodeCategoryData.CategoryNoterId);
                            userIds.Add(commentOnEpisodeCategoryData.CommentatorId);
                            break;

                        // A comment on a person adds only the commentator.
                        case Activities.Models.ActivityModelType.CommentOnPerson:
                            var commentOnPersonData = item as CommentOnPersonData;
                            if (commentOnPersonData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnPersonData.CommentatorId);
                            break;

                        // A like on a person adds only the liker.
                        case Activities.Models.ActivityModelType.LikeOnPerson:
                            var likeOnPersonData = item as LikeOnPersonData;
                            if (likeOnPersonData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnPersonData.LikerId);
                            break;

                        // The user-ranking and user-post kinds below are the same kinds
                        // IsolatedActivitiesDeletor leaves untouched. This case adds
                        // UserRankingData.UserId next to the owner added before the switch, and if
                        // the two are equal, Distinct keeps one copy.
                        case Activities.Models.ActivityModelType.UserRanking:
                            var userRankingData = item as UserRankingData;
                            if (userRankingData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(userRankingData.UserId);
                            break;

                        // Adds the ranking's UserId and then the commentator.
                        case Activities.Models.ActivityModelType.CommentOnUserRanking:
                            var commentOnUserRankingData = item as CommentOnUserRankingData;
                            if (commentOnUserRankingData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnUserRankingData.UserId);
                            userIds.Add(commentOnUserRankingData.CommentatorId);
                            break;

                        // Adds the ranking's UserId and then the liker.
                        case Activities.Models.ActivityModelType.LikeOnUserRanking:
                            var likeOnUserRankingData = item as LikeOnUserRankingData;
                            if (likeOnUserRankingData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnUserRankingData.UserId);
                            userIds.Add(likeOnUserRankingData.LikerId);
                            break;

                        // Adds UserPostData.UserId next to the owner, and equal values merge at
                        // the end.
                        case Activities.Models.ActivityModelType.UserPost:
                            var userPostData = item as UserPostData;
                            if (userPostData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(userPostData.UserId);
                            break;

                        // Adds the post's UserId and then the commentator.
                        case Activities.Models.ActivityModelType.CommentOnUserPost:
                            var commentOnUserPostData = item as CommentOnUserPostData;
                            if (commentOnUserPostData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(commentOnUserPostData.UserId);
                            userIds.Add(commentOnUserPostData.CommentatorId);
                            break;

                        // Adds the post's UserId and then the liker, which covers the last
                        // activity type handled here.
                        case Activities.Models.ActivityModelType.LikeOnUserPost:
                            var likeOnUserPostData = item as LikeOnUserPostData;
                            if (likeOnUserPostData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(likeOnUserPostData.UserId);
                            userIds.Add(likeOnUserPostData.LikerId);
                            break;
                    }
                }

                // Notifications follow the same pattern: the recipient's UserId first, then one
                // extra id chosen by Type.
                if (item as Common.Core.Users.Notifications.UserNotificationData != null)
                {
                    var notificationData = item as Common.Core.Users.Notifications.UserNotificationData;
                    userIds.Add(notificationData.UserId);

                    switch (notificationData.Type)
                    {
                        // Adds the user who sent the advice request.
                        case Users.Notifications.UserNotificationType.AskAdviceForMovie:
                            var askAdviceForMovieNotificationData = item as Users.Notifications.AskAdviceForMovieUserNotificationData;
                            if (askAdviceForMovieNotificationData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(askAdviceForMovieNotificationData.UserSender);
                            break;

                        // Adds the user who answered the request.
                        case Users.Notifications.UserNotificationType.ResponseForMovieAdviceAsking:
                            var responseForMovieAdviceAskingNotificationData = item as Users.Notifications.ResponseForMovieAdviceAskingNotificationData;
                            if (responseForMovieAdviceAskingNotificationData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(responseForMovieAdviceAskingNotificationData.UserResponder);
                            break;

                        // Adds the user who sent the advice.
                        case Users.Notifications.UserNotificationType.AdviseMovieTo:
                            var adviseMovieToNotificationData = item as Users.Notifications.AdviseMovieToUserNotificationData;
                            if (adviseMovieToNotificationData == null)
                                throw new InvalidCastException("item");
                            userIds.Add(adviseMovieToNotificationData.UserSender);
                            break;

                        // Unlike the activity switch, which keeps just the owner for a type it
                        // does not list, a notification type not listed here stops the call.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            // Removes duplicates across all elements. E.g. a LikeOnMovie owned by u1 and liked by
            // u2, plus a CommentOnNews owned by u2 and commented on by u3, collect u1, u2, u2 and
            // u3, and the list returned holds u1, u2 and u3.
            return userIds.Distinct().ToList();
        }
    }
}
