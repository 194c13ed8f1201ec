/*
 * Pushes person photos onto films for every person flagged ToPropagePhoto. InitData must run
 * first: it loads all user conversations and the flagged persons into fields that Fix and Propage
 * both read. For each person, a propager built from the user ids and a film list is called. Fix
 * takes the films directly, while Propage loads films per batch of persons through
 * PersonFilmsLoader. A failure on one person is logged and the loop continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrifen.Teamcity.Loggers;
using Unity;
using Common.SharedObject;
using Common.Datas;
using Common.Containers;

namespace Common.Core.PhotoPropagers
{
  public class PersonPhotoOnFilmsPropager : IPersonPhotoOnFilmsPropager
  {
    /// <summary>
    /// These fields stay null until InitData runs.
    /// </summary>
    Evrifen.Teamcity.Loggers.IProviderLogger _logger;
    List<SharedObject.Conversations.UserConversations> _users;
    List<SharedObject.Persons.Person> _persons;
    IPersonFilmsLoader _filmsLoader;

    public PersonPhotoOnFilmsPropager(Evrifen.Teamcity.Loggers.IProviderLogger logger)
    {
      _logger = logger;
    }

    public void InitData()
    {
      _users = MongoContext.Instance.UserConversationFactory.GetItems();
      // HasValue is checked first, so persons with a null flag are excluded rather than throwing.
      _persons = MongoContext.Instance.PersonFactory.GetCollectionQuery().Where(a => a.ToPropagePhoto.HasValue && a.ToPropagePhoto.Value).ToList();

      _logger.Info($" {_persons.Count} persons found");
    }

    /// <summary>
    /// This needs InitData as well; otherwise _users is null and the Select below throws. One
    /// propager is built for the given films and reused for every person.
    /// </summary>
    public void Fix(List<SharedObject.Film> films)
    {
      var propager = UnityContainerCommon.GetContainer().Resolve<IPersonProfilPhotoPropagerFactory>().GetPersonProfilPhotoPropager(_users.Select(a => a.Id).ToList(), films);

      foreach (var person in _persons)
      {
        try
        {
          _logger.Info($"Begin propage photo for {person.GetName()}...");

          propager.Propage(person);

          _logger.Info("Propaged");
        }
        catch (Exception e)
        {
          _logger.Error(e.ToString());
        }
      }
    }

    public void Propage()
    {
      _filmsLoader = UnityContainerCommon.GetContainer().Resolve<IPersonFilmsLoader>();

      if (_persons == null)
        throw new Exception("Must call InitData before");

      // Persons are processed in batches of 200, with a fresh film list and propager for each
      // batch. For 450 persons the batches start at 0, 200 and 400, and the last one holds 50
      // persons.
      for (int i = 0; i < _persons.Count; i += 200)
      {
        var actors = _persons.Skip(i).Take(200).ToList();
        var filmGroup = _filmsLoader.Load(actors.Select(a => a.Id).ToList());
        var propager = UnityContainerCommon.GetContainer().Resolve<IPersonProfilPhotoPropagerFactory>().GetPersonProfilPhotoPropager(_users.Select(a => a.Id).ToList(), filmGroup);

        foreach (var person in actors)
        {
          try
          {
            _logger.Info($"Begin propage photo for {person.GetName()}...");

            propager.Propage(person);

            _logger.Info("Propaged");
          }
          catch (Exception e)
          {
            _logger.Error(e.ToString());
          }
        }

        _logger.Info($"propaged for film : {i - 200} - {i}");
        // A full garbage collection is forced after each batch.
        GC.Collect();
      }
    }
  }

  /// <summary>
  /// Gathers the films featuring a set of persons from the two providers resolved in the
  /// constructor.
  /// </summary>
  public class PersonFilmsLoader : IPersonFilmsLoader
  {
    private readonly Providers.Movies.IMoviesProvider _moviesProvider;
    private readonly Providers._Series.ISeriesProvider _seriesProvider;

    public PersonFilmsLoader()
    {
      var container = UnityContainerCommon.GetContainer();

      _moviesProvider = container.Resolve<Providers.Movies.IMoviesProvider>();
      _seriesProvider = container.Resolve<Providers._Series.ISeriesProvider>();
    }

    /// <summary>
    /// The movies come first, then the series; nothing is removed as a duplicate.
    /// </summary>
    public List<SharedObject.Film> Load(List<string> personIds)
    {
      var films = new List<SharedObject.Film>();

      films.AddRange(_moviesProvider.GetMoviesWithPerson(personIds));
      films.AddRange(_seriesProvider.GetSeriesWithPersons(personIds));
      
      return films;
    }
  }
}
