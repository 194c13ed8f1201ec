using Common.SharedObject.Cinemas;
using Microsoft.Practices.Unity;

namespace Common.SharedObject
{
    public interface IFilmBaseFactory
    {
        IFilmBase Create(IFilmBase input);
    }
}
