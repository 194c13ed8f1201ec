/*
 * Stores a comment on a movie role note as an activity: the base constructor receives a parent
 * activity, and Type is then set to CommentOnRoleNote. CommentId is the field
 * RemoveCommentOnNoteRoleMovie filters on, and RoleNote holds the guid that likes on the note are
 * matched by.
 */
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Datas.CollectionFactories.Activities
{
    [DataContract]
    public class CommentOnMovieRoleNoteData : ActivityData, IExtrableMovie, IExtrableElement, IExtrableComment
    {
        public CommentOnMovieRoleNoteData(ActivityData parent) : base(parent)
        {
            Type = ActivityModelType.CommentOnRoleNote;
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
        public string MovieId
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
