/*
 * Contract that takes a Season and returns a Season.
 */
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Reducers
{
    public interface ISeasonDataReducer
    {
        Season GetSeason(Season season);
    }
}
