/*
 * Builds one AutoMapper mapper that turns a UserConversations into a UserProfile and keeps it in a
 * static field. InitializeMap must run before GetMapper, because until then the field holds its
 * default null and GetMapper returns that null.
 */
using AutoMapper;
using Common.Core.Users.UserProfiles.Models;
using Common.SharedObject.Conversations;
using System.Linq;
using Common.Core.Activities.Models;

namespace Common.Bootstraps
{
    public class AutomapBootstrap
    {
        /// <summary>
        /// Shared by the whole process; each call to InitializeMap replaces it with a new mapper.
        /// </summary>
        public static  IMapper _userQueryConfig;

        public static void InitializeMap()
        {
            _userQueryConfig = new MapperConfiguration(cfg =>
            {
                // PublicationsCount counts only UserPost, UserRanking and the four NoteOn…
                // activity types, so activities of UserPost, LikeOnMovie and NoteOnMovieRole give
                // 2, and null Activities gives 0. The subscription counts fall back to 0 if any
                // link in the Subscribtions.Users chain is null. Tags become the names of the
                // TagsLikedForMovies elements, or an empty list when either is null.
                cfg.CreateMap<UserConversations, UserProfile>()
                .ForMember(dest => dest.PublicationsCount,
                 opt => opt.MapFrom(src => src.Activities != null ? src.Activities.Count(a =>
                                                           a.Type == ActivityModelType.UserPost 
                                                           || a.Type == ActivityModelType.UserRanking
                                                           || a.Type == ActivityModelType.NoteOnMovieRole 
                                                           || a.Type == ActivityModelType.NoteOnMovieCategory
                                                           || a.Type == ActivityModelType.NoteOnEpisodeCategory
                                                           || a.Type == ActivityModelType.NoteOnEpisodeRole) : 0))

                 .ForMember(dest => dest.SubscriptionsCount, opt => opt.MapFrom(src => src.Subscribtions == null || src.Subscribtions.Users == null || src.Subscribtions.Users.Subscriptions == null ? 0 : src.Subscribtions.Users.Subscriptions.Count))
                 .ForMember(dest => dest.SubscribersCount, opt => opt.MapFrom(src => src.Subscribtions == null || src.Subscribtions.Users == null || src.Subscribtions.Users.Subscribers == null ? 0 : src.Subscribtions.Users.Subscribers.Count))
                                            .ForMember(dest => dest.Tags, opt => opt.MapFrom(src => src.TagsLikedForMovies != null && src.TagsLikedForMovies.Elements != null ? src.TagsLikedForMovies.Elements.ToList().Select(a => a.Name).ToList() : new System.Collections.Generic.List<string>()));

            }).CreateMapper();
        }

        public static IMapper GetMapper()
        {
            return _userQueryConfig;
        }
    }
}
