/*
 * Aggregate user document stored as Data: identity and credentials, one conversation record per
 * bot provider, activities and publications, and the movies, series, persons, tags and categories
 * the user liked. Provider records are read through a switch on ProviderConversationType and
 * created on demand by GetOrCreateProviderConversations, which both the sender-id constructor and
 * AddConversation use. The search and suggestion interfaces are answered from these collections,
 * for example pertinence from activities and subscribers, and favorite actors from the roles
 * inside liked movies. Password hash, salt and the two codes carry IgnoreDataMember, so data
 * contract serialization leaves them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.Core.Activities;
using Common.Core.Search.Cache.Models;
using Common.Core.Users.Notifications;
using Common.Core.Users.UserPosts.Models;
using Common.Core.Users.UserRankings;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations.Contacts;
using Common.SharedObject.Conversations.Subscribtions;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The site's user: identity, conversations with the bots, activities and the user's own items on the entities
    /// </summary>
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class UserConversations : Data, ISearcheable, IPertinence, IUserSuggestable, IActivityEntityItem
    {
        /// <summary>
        /// From this note (excellent, monumental) a role makes its actor one of the user's favorites
        /// </summary>
        private const int FavoriteRoleDegree = 3;

        #region Constructors

        /// <summary>
        /// Every collection starts empty. The provider records, Subscribtions, MoviesToSuggest,
        /// Email, PhoneNumber, Authentications and UserLocation stay null until something sets
        /// them.
        /// </summary>
        public UserConversations()
        {
            Movies = new MovieLikedEntities();
            Series = new SeriesLikedEntities();
            Persons = new PersonLikedEntities();
            TagsLikedForMovies = new ElementLikedEntities();
            CategoriesLikedForMovies = new ElementLikedEntities();
            InterestedUserPosts = new UserPostLikedEntities();
            InterestedUserRankings = new UserRankingLikedEntities();
            Contacts = new UserContactsSystem();
            Activities = new List<ActivityData>();
            Notifications = new List<UserNotificationData>();
            Photos = new List<Photo>();
            Images = new List<PhotoWithPersons>();
            Rankings = new List<UserRanking>();
            Posts = new List<UserPost>();
            WebSites = new List<WebSite>();
            MoviesToRemind = new List<UserMovieToRemind>();
        }

        public UserConversations(string firstName, string lastName, string email, byte[] passwordHash, byte[] passwordSalt)
            : this()
        {
            FirstName = firstName;
            LastName = lastName;
            // A missing part leaves no stray space: first name "ab" with a null or empty last name
            // gives "ab", not "ab ".
            Name = $"{firstName} {lastName}".Trim();
            Email = new EmailEntity { Email = email };
            PasswordHash = passwordHash;
            PasswordSalt = passwordSalt;
        }

        /// <summary>
        /// Creates only the record of the given provider and stores the sender id there; with None
        /// no record is made and the sender id is dropped.
        /// </summary>
        public UserConversations(string senderId, ProviderConversationType type)
            : this()
        {
            var conversations = GetOrCreateProviderConversations(type);
            if (conversations != null)
            {
                conversations.SenderId = senderId;
            }
        }

        #endregion

        #region Identity

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public EmailEntity Email { get; set; }

        [DataMember]
        public PhoneNumberEntity PhoneNumber { get; set; }

        [IgnoreDataMember]
        public byte[] PasswordHash { get; set; }

        [IgnoreDataMember]
        public byte[] PasswordSalt { get; set; }

        [IgnoreDataMember]
        public string ResetPasswordCode { get; set; }

        [IgnoreDataMember]
        public string ActivateAccountCode { get; set; }

        [DataMember]
        public ExternalAuthentications Authentications { get; set; }

        [DataMember]
        public UserLocation UserLocation { get; set; }

        [DataMember]
        public List<WebSite> WebSites { get; set; }

        #endregion

        #region Conversations

        /// <summary>
        /// Each provider has its own record, null until GetOrCreateProviderConversations creates
        /// it.
        /// </summary>
        [DataMember]
        public ProviderConversations FacebookConversations { get; set; }

        [DataMember]
        public ProviderConversations SkypeConversations { get; set; }

        [DataMember]
        public ProviderConversations MicrosoftEmulatorConversations { get; set; }

        [DataMember]
        public ProviderConversations TestConversations { get; set; }

        /// <summary>
        /// None yields null, and any value not listed in the switch throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ProviderConversations GetProviderConversations(ProviderConversationType type)
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    return FacebookConversations;
                case ProviderConversationType.Skype:
                    return SkypeConversations;
                case ProviderConversationType.MicrosoftEmulator:
                    return MicrosoftEmulatorConversations;
                case ProviderConversationType.Test:
                    return TestConversations;
                case ProviderConversationType.None:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Returns the existing record, or creates, assigns and returns a new one; None returns
        /// null. A value unknown to the switch never reaches the second switch, because
        /// GetProviderConversations has already thrown, so that switch has no default.
        /// </summary>
        private ProviderConversations GetOrCreateProviderConversations(ProviderConversationType type)
        {
            var conversations = GetProviderConversations(type);
            if (conversations != null || type == ProviderConversationType.None)
                return conversations;

            conversations = new ProviderConversations();
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    FacebookConversations = conversations;
                    break;
                case ProviderConversationType.Skype:
                    SkypeConversations = conversations;
                    break;
                case ProviderConversationType.MicrosoftEmulator:
                    MicrosoftEmulatorConversations = conversations;
                    break;
                case ProviderConversationType.Test:
                    TestConversations = conversations;
                    break;
            }
            return conversations;
        }

        /// <summary>
        /// Id of the user on the first provider he talks with
        /// </summary>
        public string GetSenderId()
        {
            // Takes the first non-null record in the fixed order Facebook, Skype, emulator, Test,
            // and then its SenderId. A Skype record with a null SenderId still wins over a Test
            // record that has one, giving null.
            return (FacebookConversations ?? SkypeConversations ?? MicrosoftEmulatorConversations ?? TestConversations)?.SenderId;
        }

        public void AddConversation(ProviderConversationType type, ConversationItem conversation)
        {
            // Checked before any provider record is created; for None the item is then discarded
            // without error.
            if (conversation == null)
                throw new ArgumentNullException(nameof(conversation));

            var conversations = GetOrCreateProviderConversations(type);
            if (conversations == null)
                return;

            // Items is settable and may be null, so a list is created before adding.
            if (conversations.Items == null)
                conversations.Items = new List<ConversationItem>();

            conversations.Items.Add(conversation);
        }

        public List<ConversationItem> GetConversations(ProviderConversationType type)
        {
            // Gives a new empty list when the record or its Items is missing, or for None. That
            // list is not attached to the user, so adding to it stores nothing.
            return GetProviderConversations(type)?.Items ?? new List<ConversationItem>();
        }

        #endregion

        #region Activities and publications

        [DataMember]
        public List<ActivityData> Activities { get; set; }

        [DataMember]
        public List<UserNotificationData> Notifications { get; set; }

        [DataMember]
        public List<Photo> Photos { get; set; }

        [DataMember]
        public List<PhotoWithPersons> Images { get; set; }

        [DataMember]
        public List<UserRanking> Rankings { get; set; }

        [DataMember]
        public List<UserPost> Posts { get; set; }

        #endregion

        #region Items of the user on the entities

        [DataMember]
        public MovieLikedEntities Movies { get; set; }

        [DataMember]
        public SeriesLikedEntities Series { get; set; }

        [DataMember]
        public PersonLikedEntities Persons { get; set; }

        [DataMember]
        public ElementLikedEntities TagsLikedForMovies { get; set; }

        [DataMember]
        public ElementLikedEntities CategoriesLikedForMovies { get; set; }

        [DataMember]
        public UserPostLikedEntities InterestedUserPosts { get; set; }

        [DataMember]
        public UserRankingLikedEntities InterestedUserRankings { get; set; }

        [DataMember]
        public UserSubscribtions Subscribtions { get; set; }

        [DataMember]
        public UserContactsSystem Contacts { get; set; }

        [DataMember]
        public List<UserMovieToRemind> MoviesToRemind { get; set; }

        [DataMember]
        public MoviesToSuggest MoviesToSuggest { get; set; }

        #endregion

        #region Names

        public bool HasThisName(string term)
        {
            // A null or empty term matches nothing.
            if (string.IsNullOrEmpty(term))
                return false;

            term = term.ToLower();
            // Case-insensitive substring match. The joined form lets a term span both names:
            // FirstName "ab", LastName "cd" and term "b c" match only "ab cd".
            return new[] { Name, FirstName, LastName, Alias, $"{FirstName} {LastName}" }
                .Any(a => !string.IsNullOrEmpty(a) && a.ToLower().Contains(term));
        }

        /// <summary>
        /// The user reduced to his identity, to be carried by the responses
        /// </summary>

        public override string GetName()
        {
            return Name;
        }

        public override string GetImage()
        {
            return Photo;
        }

        #endregion

        #region ISearcheable

        public string GetId()
        {
            return Id;
        }

        public string GetPhoto()
        {
            return Photo;
        }

        public int GetPertinence()
        {
            // Each activity counts 1 and each subscriber 10, so 4 activities and 3 subscribers
            // give 4 + 30 = 34; null collections count as 0.
            return (Activities?.Count ?? 0) + (Subscribtions?.Users?.Subscribers?.Count ?? 0) * 10;
        }

        public string GetDescription()
        {
            // Rebuilt from the current first and last names, so it can differ from Name once Name
            // is set separately.
            return $"{FirstName} {LastName}".Trim();
        }

        #endregion

        #region IUserSuggestable

        public bool HasMovies()
        {
            return Movies?.Elements != null && Movies.Elements.Any();
        }

        public string GetLastMovieLink()
        {
            // The last liked movie in list order, or null when the list is missing or empty.
            return Movies?.Elements?.LastOrDefault()?.GetLink();
        }

        public bool AreadySuggested(string link)
        {
            // Compares links with ==, an exact, case-sensitive match.
            return Movies?.Elements != null && Movies.Elements.Any(a => a.GetLink() == link);
        }

        public IElementsSystemLiked GetTagsLiked()
        {
            return TagsLikedForMovies;
        }

        public IElementsSystemLiked GetCategoriesLiked()
        {
            return CategoriesLikedForMovies;
        }

        public IList<IMovieLinkable> GetMovies(ElementFilmType type)
        {
            // Keeps movies whose Pattern equals the enum member's ToString text exactly; the
            // result is a new list each call.
            return (Movies?.Elements ?? new List<MovieLiked>())
                .Where(a => a.Pattern == type.ToString())
                .Cast<IMovieLinkable>()
                .ToList();
        }

        public IList<IMovieLinkable> GetMovies()
        {
            return (Movies?.Elements ?? new List<MovieLiked>())
                .Cast<IMovieLinkable>()
                .ToList();
        }

        /// <summary>
        /// The actors whom the user gave a monumental or excellent note on a movie
        /// </summary>
        public IEnumerable<IActorLiked> GetFavoritesActors()
        {
            // Flattens the roles of every liked movie and keeps those with an actor whose degree
            // is at least FavoriteRoleDegree. It groups them by actor link, or by actor id when
            // the link is null, and keeps the highest-degree role per group. One actor rated 3 and
            // 5 gives a single entry at 5; a role rated 2 is dropped.
            return (Movies?.Elements ?? new List<MovieLiked>())
                .SelectMany(a => a.GetRoles())
                .Where(a => a?.Actor != null && a.Degree >= FavoriteRoleDegree)
                .GroupBy(a => a.Actor.Link ?? a.Actor.Id)
                .Select(a => a.OrderByDescending(b => b.Degree).First())
                .Cast<IActorLiked>()
                .ToList();
        }

        #endregion
    }
}
