using System;

namespace Evrifen.Bot.UI.Core.Prenouns.Memorizers
{
    /// <summary>
    /// Item that can be prenoun in a context.
    /// </summary>
    public interface IPrenounableItem
    {
        String GetKey();

        /// <summary>
        /// Key and id are separate strings; nothing here requires them to differ.
        /// </summary>
        String GetId();
    }
}
