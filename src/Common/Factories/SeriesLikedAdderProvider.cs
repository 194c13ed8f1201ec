/*
 * Finds or creates the user's SeriesLiked entry for a series, so repeated calls with one series id
 * return the same entry. The string overload checks the user's list first, and only then loads the
 * series via ISeriesProvider.GetSeriesId; it throws SeriesNotExistException when the series is
 * missing.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Providers._Series;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Unity;

namespace Common.Factories
{
    public class SeriesLikedAdderProvider : ISeriesLikedAdderProvider
    {
        private readonly UserConversations _user;
        private readonly IUnityContainer _container;

        public SeriesLikedAdderProvider(UserConversations user)
        {
            _user = user ?? throw new ArgumentNullException(nameof(user));
            _container = UnityContainerCommon.GetContainer();
        }

        public SeriesLiked GetSeries(Series series)
        {
            if (series == null) throw new ArgumentNullException(nameof(series));

            // The collection is created lazily so that the lookup and Add below never touch null;
            // unlike MovieLikedEntities, its constructor takes no user.
            if (_user.Series == null)
                _user.Series = new SeriesLikedEntities();

            var seriesLiked = _user.Series.Elements.FirstOrDefault(a => a.Series?.Id == series.Id);
            if (seriesLiked == null)
            {
                // New entries are only added to the in-memory user; nothing here saves them.
                seriesLiked = _container.Resolve<ISeriesLikedFactory>().Create(series);
                _user.Series.Elements.Add(seriesLiked);
            }
            return seriesLiked;
        }

        public SeriesLiked GetSeries(string id)
        {
            if (id == null) throw new ArgumentNullException(nameof(id));

            // A null Series list falls through to the provider, and GetSeries(Series) then creates
            // the list.
            var seriesLiked = _user.Series?.Elements.FirstOrDefault(a => a.Series?.Id == id);
            if (seriesLiked != null)
                return seriesLiked;

            var series = _container.Resolve<ISeriesProvider>().GetSeriesId(id);
            if (series == null)
                throw new SeriesNotExistException(id);

            return GetSeries(series);
        }
    }
}
