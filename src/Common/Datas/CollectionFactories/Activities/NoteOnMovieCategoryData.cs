/*
 * Activity record for a category note on a movie. It passes the parent to the ActivityData
 * constructor, then sets Type to NoteOnMovieCategory, overriding the base.
 */
using System;
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class NoteOnMovieCategoryData : ActivityData, IExtrableMovie, INoteCategoryable
  {
    public NoteOnMovieCategoryData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.NoteOnMovieCategory;
    }

    [DataMember]
    public string MovieId { get; set; }

    [DataMember]
    public Guid CategoryNoteId { get; set; }

    [DataMember]
    public string CategoryNoterId { get; set; }
  }
}
