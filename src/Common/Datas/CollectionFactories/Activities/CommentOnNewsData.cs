/*
 * Describes a comment on a news item as an activity whose Type is fixed to CommentOnNews after the
 * parent is passed to the base constructor. CommentId, NewsId and CommentatorId are serialised as
 * data members alongside the base fields.
 */
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Datas.CollectionFactories.Activities
{
    [DataContract]
    public class CommentOnNewsData : ActivityData, IExtrableComment, IExtrableElement
    {
        public CommentOnNewsData(ActivityData parent) : base(parent)
        {
            Type = ActivityModelType.CommentOnNews;
        }

        [DataMember]
        public Guid CommentId
        {
            get;
            set;
        }

        [DataMember]
        public string NewsId
        {
            get;
            set;
        }

        [DataMember]
        public string CommentatorId
        {
            get;
            set;
        }
    }
}
