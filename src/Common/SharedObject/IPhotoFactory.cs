/*
 * Factory contract that yields a Photo from no arguments.
 */
namespace Common.SharedObject
{
    public interface IPhotoFactory
    {
        Photo CreatePhoto();
    }
}
