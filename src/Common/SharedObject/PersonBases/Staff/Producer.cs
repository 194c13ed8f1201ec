/*
 * A PersonBase subtype implementing IGetListable; its parent constructor copies matching public
 * properties from an existing PersonBase.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Producer : PersonBase, IGetListable
    {
        public Producer()
        {
        }

        public Producer(PersonBase parent) : base(parent)
        {
        }
    }
}
