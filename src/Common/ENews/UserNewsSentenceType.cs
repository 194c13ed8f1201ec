/*
 * No DataContract here; values follow declaration order: Movie 0, CinemaActor 1, Tag 2.
 */
namespace Common.ENews
{
    public enum UserNewsSentenceType
    {
        Movie,
        CinemaActor,
        Tag
    }
}
