/*
 * Pairs a factory with a searcher that looks up persons by name in PersonBaseEntitiesCache and
 * appends them to Results as PersonBase. The order is high-tier matches first, then middle, then
 * low.
 */
using System.Linq;
using Common.Repository;
using Common.SharedObject.PersonBases;

namespace Common.Core.Searches
{
  public class PersonsSearcherFactory : ISearcherFactory
  {
    public ISearcher CreateSearcher(string query)
    {
      return new PersonsSearcher(query);
    }
  }

  public class PersonsSearcher : Searcher
  {
    public PersonsSearcher(string query) : base(query)
    {
    }

    public override ISearcher Search()
    {
      // Query is already lower-cased by the Searcher constructor.
      var entities = PersonBaseEntitiesCache.Instance.GetPersonsbyName(Query);

      // Each call to the classifier re-sets pertinence on the entities it returns, and OfType
      // drops anything that is not a PersonBase. Results keeps accumulating if Search is called
      // twice.
      Results.AddRange(Classifier.GetHighLevels(entities.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<PersonBase>());
      Results.AddRange(Classifier.GetMiddleLevels(entities.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<PersonBase>());
      Results.AddRange(Classifier.GetLowLevels(entities.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<PersonBase>());

      return this;
    }
  }
}
