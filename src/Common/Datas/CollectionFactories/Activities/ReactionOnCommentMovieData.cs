/*
 * Activity record for a reaction to a comment on a movie. It copies the parent's matching public
 * properties onto itself by reflection, then sets its own Type.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class ReactionOnCommentMovieData : ActivityData, IExtrableMovie
  {
    public ReactionOnCommentMovieData(ActivityData parent)
    {
      // Properties are matched by name only. A name with no counterpart here is skipped, and a
      // null parent throws.
      foreach (var pi in parent.GetType().GetProperties())
        GetType().GetProperty(pi.Name)?.SetValue(this, pi.GetValue(parent));

      // Set after the copy loop, so it replaces the parent's copied Type.
      Type = ActivityModelType.ReactionOnCommentMovie;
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
  }
}
