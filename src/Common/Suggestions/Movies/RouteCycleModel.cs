using System;
using System.Runtime.Serialization;

namespace Common.Suggestions.Movies
{
    /// <summary>
    /// One step of a suggestion route: a degree of liking and how many movies it gives
    /// </summary>
    [Serializable]
    [DataContract]
    public class RouteCycleModel
    {
        public RouteCycleModel()
        {
        }

        public RouteCycleModel(int degree, int moviesCount)
        {
            Degree = degree;
            MoviesCount = moviesCount;
        }

        [DataMember]
        public int Degree { get; set; }

        [DataMember]
        public int MoviesCount { get; set; }
    }
}
