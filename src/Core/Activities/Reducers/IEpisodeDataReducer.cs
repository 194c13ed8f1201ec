/*
 * Contract that takes an Episode and returns an Episode.
 */
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Reducers
{
    public interface IEpisodeDataReducer
    {
        Episode GetEpisode(Episode episode);
    }
}
