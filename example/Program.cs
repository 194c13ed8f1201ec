/*
 * Runs the library once, the way a caller would. It sets up the mappings and the shared container,
 * then stores a new account and a movie. It then runs the comment handler, the liker and the
 * activity builder, each resolved from the container by a name taken from an enum member's
 * ToString. At the end it prints the movie's likers, its comment count and a page of the user's
 * activities.
 */
using System;
using System.Linq;
using Common.Bootstraps;
using Common.Containers;
using Common.Core.Activities.Builders;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.Updaters.Comments;
using Common.Updaters.Likers;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;

namespace Example
{
    /// <summary>
    /// What a caller of the library does: gets the container, makes a user and a movie, comments and likes the movie, reads the user's feed
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            AutomapBootstrap.InitializeMap();
            var container = UnityContainerCommon.GetContainer();

            // The Guid in the email gives each run a distinct address.
            var userId = MongoContext.Instance.UserConversationFactory.CreateAccount("Ada", "Lovelace", $"ada.{Guid.NewGuid():N}@example.test", new byte[] { 1 }, new byte[] { 2 });
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "Metropolis", Link = "/movies/metropolis", ReleaseDate = new DateTime(1927, 1, 10) };
            MongoContext.Instance.CinemaFactory.Add(movie);
            Console.WriteLine($"user {userId}, movie {movie.Id} '{movie.Name}'");

            var comment = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Movie.ToString())
                .AddComment(userId, movie.Id, "A masterpiece of the silent era.");
            Console.WriteLine($"comment {comment.Id}: '{comment.Comment}' by {comment.Commentator}");

            container.Resolve<IEntityLiker>(EntityLikerType.Movie.ToString()).Like(userId, movie.Id);
            // Reads the movie back from the store so the printout shows the like and the comment
            // as they were stored.
            var liked = MongoContext.Instance.CinemaFactory.GetCinemaById(movie.Id);
            Console.WriteLine($"movie likes: {string.Join(", ", liked.Likes.Select(a => a.Liker))}; comments: {liked.Comments.Count}");

            // ParameterOverride fills the builder's constructor parameter named logger, so the
            // string must match that parameter's name.
            var feed = container.Resolve<IUserActivitiesBuilder>(UserActivitiesBuilderType.UserOnly.ToString(),
                    new ParameterOverride("logger", LogManager.GetCurrentClassLogger()))
                .GetActivityDatas(userId, 0, 10);
            foreach (var activity in feed)
            {
                Console.WriteLine($"activity {activity.Type} by {activity.UserId} on {activity.Date:u} ({activity.GetType().Name})");
            }
        }
    }
}
