/*
 * Activity record for a reaction to a comment on a movie category note. It copies the parent's
 * data by reflection instead of through a base constructor, then stamps its own Type.
 */
using System;
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class ReactionOnCommentCategoryData : ActivityData, IExtrableMovie
  {
    public ReactionOnCommentCategoryData(ActivityData parent)
    {
      // The loop walks every public property of parent's runtime type and copies it when this
      // class has a property of the same name. Unmatched names are skipped by the null-conditional
      // operator, and a null parent throws.
      foreach (var pi in parent.GetType().GetProperties())
        GetType().GetProperty(pi.Name)?.SetValue(this, pi.GetValue(parent));

      // This runs after the copy, so the parent's Type is overwritten.
      Type = ActivityModelType.ReactionOnCommentCategoryNote;
    }

    [DataMember]
    public Guid ReactionId { get; set; }

    [DataMember]
    public string ReactionUserId { get; set; }

    [DataMember]
    public string MovieId { get; set; }

    [DataMember]
    public Guid CommentParentId { get; set; }

    [DataMember]
    public string CommentatorParentId { get; set; }

    [DataMember]
    public Guid CategoryNoteId { get; set; }

    [DataMember]
    public string CategoryNoterId { get; set; }
  }
}
