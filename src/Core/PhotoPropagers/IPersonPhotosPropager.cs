/*
 * Declares a Propage operation on one Person that returns nothing.
 */
using Common.SharedObject.Persons;

namespace Common.Core.PhotoPropagers
{
    public interface IPersonPhotosPropager
    {
        void Propage(Person person);
    }
}
