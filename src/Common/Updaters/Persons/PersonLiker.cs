/*
 * Likes or dislikes a person for a user. Like and Dislike share one path: it requires an
 * identifier that passes Utility.IsObjectId and loads the person and the user. It applies the like
 * to the user's PersonLiked copy and to the person, and saves the user, then the person. Finally
 * it adds or removes a person-like activity.
 */
using Common.Containers;
using Common.Exceptions;
using Common.Updaters._Series;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Unity;
using Evrifen.Service.Utilities;
using System;
using Common.Updaters.Likers;

namespace Common.Updaters.Persons
{
    public class PersonLiker : ItemLiker, IEntityLiker
    {
        public void Like(string identifier, string entityId)
        {
            Action(identifier,entityId, true);
        }

        public void Dislike(string identifier, string entityId)
        {
            Action(identifier, entityId, false);
        }

        private void Action(string identifier, string entityId, bool tolike)
        {
            //check if identifier is user
            if (!Utility.IsObjectId(identifier)) throw new NotSupportedException(nameof(identifier));

            // person 
            var entity = Container.Resolve<Providers.Persons.IPersonsProvider>().GetPersonById(entityId);

            if (entity == null) throw new PersonNotExistException(entityId);

            // user
            var user = Container.Resolve<Providers.Users.IUserProvider>().GetUserByIdentifier(identifier);

            // GetPerson after this check adds a PersonLiked to the user when none exists, so even
            // a dislike can save a new entry with no likes on the user.
            if(user==null) throw new Exception($"user with {identifier} does longer exist");

            //UserEntity
            var userEntity = Container.Resolve<IPersonLikedAdderProvider>().GetPerson(user, entity);

            // local like builder
            var localLikeBuilder = Container.Resolve<IElementLikeBuilder>();

            // like in userEntity
            localLikeBuilder.BuildLike(userEntity,identifier,tolike);

            // update user
            Container.Resolve<Common.Updaters.Users.IUserUpdater>().UpdateUser(user);

            // BuildLike skips the add when this identifier has already liked, so a repeated Like
            // keeps a single like, and Dislike removes every like by the identifier.
            localLikeBuilder.BuildLike(entity, identifier, tolike);

            Container.Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(entity);

            // The activity is updated on every call, even when the like state was already what was
            // asked for.
            if (tolike)
            {
                Container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.Person.ToString(), GetUserParameter(user)).Add(entityId, identifier);
            }
            else
            {
                Container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.Person.ToString(), GetUserParameter(user)).Remove(entityId,identifier);
            }
        }
    }
}
