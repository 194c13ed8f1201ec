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
    public class Director : PersonBase, IGetListable
    {
        public Director()
        {

        }

        public Director(PersonBase parent) : base(parent)
        {
        }
    }
}
