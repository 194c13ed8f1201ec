/*
 * Searches cinemas by name and appends them to Results in tier order: high, then middle, then low.
 * Each cinema implementing ILevelItemSearchable falls into exactly one tier, and the others are
 * dropped by OfType.
 */
using System.Linq;
using Common.Datas;

namespace Common.Core.Searches
{
  public class MoviesSearcher : Searcher
  {
    public MoviesSearcher(string query) : base(query)
    {
    }

    public override ISearcher Search()
    {
      var cinemas = MongoContext.Instance.CinemaFactory.GetCinemasByName(Query);

      Results.AddRange(Classifier.GetHighLevels(cinemas.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.Cinemas.Cinema>());
      Results.AddRange(Classifier.GetMiddleLevels(cinemas.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.Cinemas.Cinema>());
      Results.AddRange(Classifier.GetLowLevels(cinemas.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.Cinemas.Cinema>());

      // Results is never cleared, so a second call appends everything again.
      return this;
    }
  }
}
