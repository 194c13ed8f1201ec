/*
 * Declares InitData, Fix over a film list, and Propage, none of which returns a value.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.PhotoPropagers
{
    public interface IPersonPhotoOnFilmsPropager
    {
        void InitData();
        void Fix(List<Film> films);
        void Propage();
    }
}
