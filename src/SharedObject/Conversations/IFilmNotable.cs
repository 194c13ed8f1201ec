/*
 * Notable film data: settable liked roles, a local critics pack and a list of critic elements.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public interface IFilmNotable
    {
         List<RoleLiked> Roles { get; set; }
         FilmLikedEvaluatePack LocalCritics { get; set; }
         List<ElementBaseLiked> Critics { get; set; }
    }
}
