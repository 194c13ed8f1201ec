/*
 * Records a comment left on a role note of a series episode as an activity document. The parent is
 * handed to the base constructor, and Type is then fixed to CommentOnEpisodeRole. The series,
 * season and episode ids locate the episode, RoleNote and RoleNoterId point at the note and its
 * author, and CommentId is the key RemoveCommentOnNoteRoleEpisode deletes by.
 */
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Datas.CollectionFactories.Activities
{
    [DataContract]
    public class CommentOnEpisodeRoleNoteData : ActivityData, IExtrableSeries, IExtrableElement, IExtrableComment
    {
        public CommentOnEpisodeRoleNoteData(ActivityData parent) : base(parent)
        {
            Type = ActivityModelType.CommentOnEpisodeRole;
        }

        [DataMember]
        public Guid CommentId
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

        [DataMember]
        public string SeriesId
        {
            get;
            set;
        }

        [DataMember]
        public string SeasonId
        {
            get;
            set;
        }

        [DataMember]
        public string EpisodeId
        {
            get;
            set;
        }

        [DataMember]
        public Guid RoleNote
        {
            get;
            set;
        }

        [DataMember]
        public string RoleNoterId
        {
            get;
            set;
        }
    }
}
