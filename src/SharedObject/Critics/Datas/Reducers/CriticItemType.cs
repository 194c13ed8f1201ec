using Common.Core.Files.Models;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.Transformators.News.Titles;
using System.Runtime.Serialization;

namespace Common.Core.Critics.Models
{
    [DataContract]
    public enum CriticItemType
    {
        [EnumMember]
        General, [EnumMember]
        Category, [EnumMember]
        Role
    }
}
