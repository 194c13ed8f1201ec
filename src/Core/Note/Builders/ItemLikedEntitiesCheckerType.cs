/*
 * Names two entity kinds, series and movie, with no data contract attributes.
 */
namespace Common.Core.Note.Builders
{
    public enum ItemLikedEntitiesCheckerType
    {
        Series,
        Movie
    }
}
