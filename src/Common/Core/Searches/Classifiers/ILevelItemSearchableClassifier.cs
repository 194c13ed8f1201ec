/*
 * Declares a classifier that sorts a list of searchable items into high, middle and low levels for
 * one query string.
 */
using System.Collections.Generic;
using Common.SharedObject.Persons;

namespace Common.Core.Searches.Classifiers
{
    public interface ILevelItemSearchableClassifier
    {
        List<ILevelItemSearchable> GetHighLevels(List<ILevelItemSearchable> items, string query);
        List<ILevelItemSearchable> GetMiddleLevels(List<ILevelItemSearchable> items, string query);
        List<ILevelItemSearchable> GetLowLevels(List<ILevelItemSearchable> items, string query);
    }
}
