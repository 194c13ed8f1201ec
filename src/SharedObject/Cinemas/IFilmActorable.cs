/*
 * Film base that also carries a settable actor list.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Cinemas
{
    public interface IFilmActorable : IFilmBase
    {
         List<Actor> Actors { get; set; }
    }
}
