/*
 * Sorts searchable items into pertinence tiers against an already lower-cased query, stamping each
 * returned item in place through SetsearchPertinence. An item with an image goes to the high tier
 * (3) when some space-separated word of its name equals the query, and to the middle tier (1)
 * otherwise. Items without an image go to the low tier (0). Every item therefore lands in exactly
 * one tier.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;

namespace Common.Core.Searches.Classifiers
{
  public class LevelItemSearchableClassifier : ILevelItemSearchableClassifier
  {
    public List<ILevelItemSearchable> GetHighLevels(List<ILevelItemSearchable> items, string query)
    {
      // Only the name parts are lower-cased, so the query must already be lower case. For name
      // "Tom Hanks", query "tom" matches the part "Tom" and gives 3, while "tom hanks" matches no
      // single part and gives 1.
      return items
          .Where(a =>
              a.GetName().Split(' ').Any(b => b.ToLower() == query) && !Utility.IsNullOrEmpty(a.GetImage()))
          .Select(a =>
          {
            a.SetsearchPertinence(3);
            return a;
          }
          ).ToList();
    }

    public List<ILevelItemSearchable> GetMiddleLevels(List<ILevelItemSearchable> items, string query)
    {
      return items
          .Where(a =>
              a.GetName().Split(' ').All(b => b.ToLower() != query) && !Utility.IsNullOrEmpty(a.GetImage()))
          .Select(a =>
          {
            a.SetsearchPertinence(1);
            return a;
          }
          ).ToList();
    }

    public List<ILevelItemSearchable> GetLowLevels(List<ILevelItemSearchable> items, string query)
    {
      return items
          .Where(a =>
              Utility.IsNullOrEmpty(a.GetImage()))
          .Select(a =>
          {
            a.SetsearchPertinence(0);
            return a;
          }
          ).ToList();
    }
  }
}
