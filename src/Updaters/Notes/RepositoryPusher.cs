/*
 * Shared base for the note pushers. It holds the user being changed plus either an element or a
 * plain string to add, and Commit writes the whole user through the MongoContext singleton.
 */
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Notes
{
    public abstract class RepositoryPusher
    {
        public abstract bool AreadyExist();
        public abstract void Push();
        public abstract void Update();
        public abstract void Remove();
        

        protected IAddableToUserElements ElementToAdd { get; set; }

        protected string SimpleElementToAdd { get; set; }

        protected UserConversations User { get; set; }


        protected RepositoryPusher(UserConversations user)
        {
            User = user;
        }


        /// <summary>
        /// Each two-argument constructor sets only one of ElementToAdd or SimpleElementToAdd; the
        /// other keeps its default of null.
        /// </summary>
        protected RepositoryPusher(UserConversations user
            , IAddableToUserElements result) : this(user)
        {
            ElementToAdd = result;
        }

        protected RepositoryPusher(UserConversations user, string element)
            : this(user)
        {
            SimpleElementToAdd = element;
        }

        /// <summary>
        /// Virtual, so a subclass can change how the user is saved.
        /// </summary>
        protected virtual void Commit()
        {
            MongoContext.Instance.UserConversationFactory.UpdateUser(User);
        }
    }
}
