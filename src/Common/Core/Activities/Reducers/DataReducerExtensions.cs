/*
 * Reduces movies, series, seasons, episodes, users and persons by passing each one to the reducer
 * registered for its type in the shared container.
 */
using Common.Containers;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Unity;

namespace Common.Core.Activities.Reducers
{
    /// <summary>
    /// The entities reduced for the activities responses, through the reducers registered in the container
    /// </summary>
    public static class DataReducerExtensions
    {
        /// <summary>
        /// Movie reduction uses the registration named after MovieDataReducerType.Basic. The other
        /// extensions use the unnamed registration.
        /// </summary>
        public static Cinema GetMovie(this Cinema movie)
        {
            // The reducer is resolved again on every call, so a registration changed in the
            // container applies from the next call on.
            return UnityContainerCommon.GetContainer()
                .Resolve<IMovieDataReducer>(MovieDataReducerType.Basic.ToString())
                .GetMovie(movie);
        }

        public static Series GetSeries(this Series series)
        {
            return UnityContainerCommon.GetContainer().Resolve<ISeriesDataReducer>().GetSeries(series);
        }

        public static Season GetSeason(this Season season)
        {
            return UnityContainerCommon.GetContainer().Resolve<ISeasonDataReducer>().GetSeason(season);
        }

        public static Episode GetEpisode(this Episode episode)
        {
            return UnityContainerCommon.GetContainer().Resolve<IEpisodeDataReducer>().GetEpisode(episode);
        }

        public static UserConversations GetUser(this UserConversations user)
        {
            return UnityContainerCommon.GetContainer().Resolve<IUserDataReducer>().GetUser(user);
        }

        public static Person GetPerson(this Person person)
        {
            return UnityContainerCommon.GetContainer().Resolve<IPersonDataReducer>().GetPerson(person);
        }
    }
}
