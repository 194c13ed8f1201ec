/*
 * A PersonBase subtype implementing IGetListable; its copy constructor takes matching public
 * properties from another PersonBase.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Writer : PersonBase, IGetListable
    {
        public Writer()
        {
        }

        public Writer(PersonBase person) : base(person)
        {
        }
    }
}
