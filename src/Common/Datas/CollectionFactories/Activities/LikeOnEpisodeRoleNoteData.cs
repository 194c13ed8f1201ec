/*
 * Activity record for a like on an episode role note, keyed by series, season and episode ids. It
 * passes the parent to the ActivityData constructor and then sets Type to LikeOnEpisodeRole.
 */
using System;
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class LikeOnEpisodeRoleNoteData : ActivityData, IExtrableSeries, ILikeRoleNotable
  {
    /// <summary>
    /// Type is assigned after the base constructor, so it overrides any inherited value.
    /// </summary>
    public LikeOnEpisodeRoleNoteData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.LikeOnEpisodeRole;
    }

    [DataMember]
    public Guid LikeId { get; set; }

    [DataMember]
    public string LikerId { get; set; }

    [DataMember]
    public string SeriesId { get; set; }

    [DataMember]
    public string SeasonId { get; set; }

    [DataMember]
    public string EpisodeId { get; set; }

    [DataMember]
    public Guid RoleNote { get; set; }

    [DataMember]
    public string RoleNoterId { get; set; }
  }
}
