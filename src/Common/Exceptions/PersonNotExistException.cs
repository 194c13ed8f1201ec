/*
 * Signals that no person has the given id, and the message includes that id.
 */
using System;

namespace Common.Exceptions
{
    public class PersonNotExistException : Exception
    {
        public PersonNotExistException()
        {

        }
        public PersonNotExistException(string personId)
            : base(string.Format("Person with id {0} doesn't exist", personId))
        {

        }
    }
}
