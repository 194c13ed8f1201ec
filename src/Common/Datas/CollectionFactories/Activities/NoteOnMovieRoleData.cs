/*
 * Activity record for a role note on a movie. It passes the parent to the ActivityData
 * constructor, then sets Type to NoteOnMovieRole, overriding the base.
 */
using System;
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class NoteOnMovieRoleData : ActivityData, IExtrableMovie, INoteRolable
  {
    public NoteOnMovieRoleData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.NoteOnMovieRole;
    }

    [DataMember]
    public string MovieId { get; set; }

    [DataMember]
    public Guid RoleNote { get; set; }

    [DataMember]
    public string RoleNoterId { get; set; }
  }
}
