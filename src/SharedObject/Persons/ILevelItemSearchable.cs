/*
 * Searchable item that exposes a name and an image and accepts a pertinence value.
 */
namespace Common.SharedObject.Persons
{
    public interface ILevelItemSearchable
    {
        string GetName();
        string GetImage();
        void SetsearchPertinence(int value);

    }
}
