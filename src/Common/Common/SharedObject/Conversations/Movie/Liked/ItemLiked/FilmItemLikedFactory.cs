/*
 * Builds FilmItemLiked instances stamped with the local current time. The type and degree
 * overloads start from the parameterless one, which assigns a fresh Guid, while the id overload
 * keeps the caller's Guid.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public class FilmItemLikedFactory : IFilmItemLikedFactory
    {
        public FilmItemLiked Create()
        {
            return new FilmItemLiked
            {
                Id = Guid.NewGuid(),
                Date = DateTime.Now
            };
        }

        public FilmItemLiked Create(EvaluateElementType type)
        {
            var response = Create();
            response.Type = type;
            response.Date = DateTime.Now;
            return response;
        }

        public FilmItemLiked Create(Guid id, EvaluateElementType type)
        {
            return new FilmItemLiked()
            {
                Id = id,
                Date = DateTime.Now,
                Type = type
            };
        }

        /// <summary>
        /// Degree and pattern are set on top of Create(type), so the result also carries a new Guid
        /// and the current time.
        /// </summary>
        public FilmItemLiked Create(double degree, string pattern, EvaluateElementType type)
        {
            var response = Create(type);
            response.Degree = degree;
            response.Pattern = pattern;
            return response;
        }
    }
}
