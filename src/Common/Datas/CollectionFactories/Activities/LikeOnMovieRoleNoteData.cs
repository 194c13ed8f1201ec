/*
 * Activity record for a like on a movie role note. It hands the parent to the ActivityData
 * constructor, then sets Type to LikeOnRoleNote, which overrides any value set by the base.
 */
using System;
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class LikeOnMovieRoleNoteData : ActivityData, IExtrableMovie, ILikeRoleNotable
  {
    public LikeOnMovieRoleNoteData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.LikeOnRoleNote;
    }

    [DataMember]
    public Guid LikeId { get; set; }

    [DataMember]
    public string LikerId { get; set; }

    [DataMember]
    public string MovieId { get; set; }

    [DataMember]
    public Guid RoleNote { get; set; }

    [DataMember]
    public string RoleNoterId { get; set; }
  }
}
