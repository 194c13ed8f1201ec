/*
 * Two modes, Batch and Normal, valued 0 and 1 by declaration order.
 */
namespace Common.Updaters._Series
{
    public enum EntityUpdaterType
    {
        Batch,
        Normal
    }
}
