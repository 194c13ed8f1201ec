/*
 * Three reaction targets, CategoryNote, Movie and RoleNote, valued 0 to 2 by order.
 */
namespace Common.Updaters.Activities
{
    public enum ReactionActivityType
    {
        CategoryNote,
        Movie,
        RoleNote
    }
}
