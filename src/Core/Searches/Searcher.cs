/*
 * Base for the searchers: it holds a lower-cased query, a classifier resolved from the Unity
 * container and a Results list that Search fills. GlobalSearcher merges cinemas and persons,
 * ordered by tier across both sources.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject;
using Unity;

using Common.Core.Searches.Classifiers;

namespace Common.Core.Searches
{
  public abstract class Searcher : ISearcher
  {
    protected ILevelItemSearchableClassifier Classifier;
    protected readonly string Query;

    protected readonly List<Data> Results;

    /// <summary>
    /// Every public path runs through here, so Results and Classifier are always set before Search.
    /// </summary>
    private Searcher()
    {
      Results = new List<Data>();
      Classifier = UnityContainerCommon.GetContainer().Resolve<ILevelItemSearchableClassifier>();
    }

    protected Searcher(string query) : this()
    {
      // Lower-casing here is what lets the classifier compare lowered name parts with Query
      // directly. A null query throws at this call.
      Query = query.ToLower();
    }

    public abstract ISearcher Search();
    /// <summary>
    /// This returns the live list, so changes a caller makes show up in the searcher.
    /// </summary>
    public virtual List<Data> GetResults()
    {
      return Results;
    }
  }

  public class GlobalSearcher : Searcher
  {
    public GlobalSearcher(string query) : base(query)
    {
    }

    /// <summary>
    /// The calls are grouped by tier: high cinemas, high persons, middle cinemas, middle persons,
    /// low cinemas, low persons. Every high result of either kind therefore comes before any middle
    /// one. With two imaged cinemas matching a name word and one person without an image, the order
    /// is both cinemas and then the person.
    /// </summary>
    public override ISearcher Search()
    {
      var cinemas = Datas.MongoContext.Instance.CinemaFactory.GetCinemasByName(Query);
      var persons = Repository.PersonBaseEntitiesCache.Instance.GetPersonsbyName(Query);

      Results.AddRange(Classifier.GetHighLevels(cinemas.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.Cinemas.Cinema>());
      Results.AddRange(Classifier.GetHighLevels(persons.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.PersonBases.PersonBase>());

      Results.AddRange(Classifier.GetMiddleLevels(cinemas.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.Cinemas.Cinema>());
      Results.AddRange(Classifier.GetMiddleLevels(persons.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.PersonBases.PersonBase>());

      Results.AddRange(Classifier.GetLowLevels(cinemas.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.Cinemas.Cinema>());
      Results.AddRange(Classifier.GetLowLevels(persons.OfType<SharedObject.Persons.ILevelItemSearchable>().ToList(), Query).OfType<SharedObject.PersonBases.PersonBase>());

      return this;
    }
  }
}
