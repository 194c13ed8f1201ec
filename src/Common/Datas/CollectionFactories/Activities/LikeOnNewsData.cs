/*
 * Describes a like on a news item, with Type set to LikeOnNews by the constructor. LikerId and
 * NewsId are the two fields RemoveLikeOnNews matches together to delete such likes.
 */
using Common.Core.Activities.Models;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Datas.CollectionFactories.Activities
{
    [DataContract]
    public class LikeOnNewsData : ActivityData
    {
        public LikeOnNewsData(ActivityData parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnNews;
        }

        [DataMember]
        public string NewsId
        {
            get;
            set;
        }

        [DataMember]
        public string LikerId
        {
            get;
            set;
        }
    }
}
