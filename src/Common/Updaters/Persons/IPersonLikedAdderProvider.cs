/*
 * GetPerson returns a PersonLiked for a UserConversations user and a Person.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.Persons;

namespace Common.Updaters.Persons
{
    public interface IPersonLikedAdderProvider
    {
        PersonLiked GetPerson(UserConversations user, Person person);
    }
}
