/*
 * Like and Dislike take the same identifier and entity id pair.
 */
namespace Common.Updaters.Likers
{
    public interface IEntityLiker
    {
        void Like(string identifier, string entityId);

        void Dislike(string identifier, string entityId);
    }
}
