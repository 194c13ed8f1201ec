/*
 * Activity record for a category note on a series episode, located by series, season and episode
 * ids. The parent goes to the ActivityData constructor; Type is then set to NoteOnEpisodeCategory,
 * overriding the base.
 */
using System;
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class NoteOnEpisodeCategoryData : ActivityData, IExtrableSeries, INoteCategoryable
  {
    public NoteOnEpisodeCategoryData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.NoteOnEpisodeCategory;
    }

    [DataMember]
    public string SeriesId { get; set; }

    [DataMember]
    public string SeasonId { get; set; }

    [DataMember]
    public string EpisodeId { get; set; }

    [DataMember]
    public Guid CategoryNoteId { get; set; }

    [DataMember]
    public string CategoryNoterId { get; set; }
  }
}
