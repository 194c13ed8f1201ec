/*
 * Save takes an IPrenounableItem; GetResponse is generic over the type the caller requests.
 */
namespace Evrifen.Bot.UI.Core.Prenouns.Memorizers
{
    public interface IPrenounMemorizer
    {
        void Save(IPrenounableItem item);

        T GetResponse<T>();
    }
}
