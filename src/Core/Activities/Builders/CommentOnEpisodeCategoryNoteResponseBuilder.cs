/*
 * Builds the response for a comment left on an episode category note. The series, the note's
 * author and the commentator come from the bulk loaders. The season and episode are then found
 * inside the loaded series by id, and the category note and comment by id inside the episode's
 * local critics. Each missing link throws, except a missing comment, which is logged and makes the
 * method return null. The response combines reduced views of the users, series and season, an
 * episode view built for the note's author, and every note of the same type on the episode.
 */
using System;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Factories;
using Common.SharedObject.Conversations;
using NLog;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class CommentOnEpisodeCategoryNoteResponseBuilder : ActivityResponseBuilder
    {
        public CommentOnEpisodeCategoryNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CommentOnEpisodeCategoryNoteData localActivity;
            if ((localActivity = ActivityData as CommentOnEpisodeCategoryNoteData) == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var seriesLoader = GetSeriesLoader();
            var userLoader = GetUserLoader();

            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as Common.SharedObject.ESeries.Series;
            if (series == null)
            {
                throw new Exception(string.Format(@"series with {0} does longer exist", localActivity.SeriesId));
            }

            // Both users come from the same user loader. The noter and the commentator can be the
            // same person, which passes both checks.
            var categoryNoter = userLoader.GetEntityItem(localActivity.CategoryNoterId) as UserConversations;
            if (categoryNoter == null)
            {
                throw new Exception(string.Format(@"user with {0} does longer exist", localActivity.CategoryNoterId));
            }
            
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
            {
                throw new Exception(string.Format(@"user with {0} does longer exist", localActivity.CommentatorId));
            }

            // Seasons and episodes are not in the loaders. They are searched inside the loaded
            // series, and a null Seasons or Episodes collection falls through to the exception
            // below.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);
            if (season == null)
            {
                throw new Exception(string.Format(@"season with {0} id's of series {1} does longer exist", localActivity.SeasonId, series.Id));
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == localActivity.EpisodeId);
            if (episode == null)
            {
                throw new Exception(string.Format(@"episode with {0} id's of season {1} of series {2} does longer exist", localActivity.EpisodeId, season.Id, series.Id));
            }

            // The finder is resolved from the container on each call and searches the episode's
            // local critics for the note id.
            var categoryNote = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.LocalCritics, localActivity.CategoryNoteId);
            if (categoryNote == null)
            {
                throw new Exception(string.Format(@"activity with {0} exist but related categoryNote does longer exist", localActivity.CategoryNoteId));
            }
            
            // A deleted comment does not throw. The error is logged and null is returned, so the
            // caller must accept a null response for this activity.
            var comment = categoryNote.Comments.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment == null)
            {
                Logger.Error(string.Format(@"activity with {0} exist but related comment does longer exist", localActivity.CommentId));
                return null;
            }

            var response = new CommentEpisodeCategoryNoteResponse(ActivityResponseFactory.Create(localActivity));
            response.Commentator = UserDataReducer.GetUser(commentator);
            response.Series = SeriesDataReducer.GetSeries(series);
            response.Season = SeasonDataReducer.GetSeason(season);
            // The episode view receives the category noter, not the commentator.
            response.Episode = EpisodeWithGlobalNoteBuilder.Build(localActivity.SeriesId, localActivity.SeasonId, episode, categoryNoter);
            response.Comment = comment;
            response.CategoryNote = Container.Resolve<IEvaluatedFilmWithImageFactory>().Create(categoryNote);
            // Notes holds the episode's evaluations of the same type as the category note, so the
            // response can show the note in context with the others of that type.
            response.Notes = Container.Resolve<IBasicEvaluatedItemsProvider>().GetEvaluatedItems(episode.LocalCritics, categoryNote.Type);
            response.CategoryNoter = UserDataReducer.GetUser(categoryNoter);
            return response;
        }
    }
}
