/*
 * A serializable data contract with no members, so it carries no data.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class UserLocation
    {
    }
}
