using System;

namespace CleanGame
{
    /// <summary>
    /// Saving and loading the game in memory slots and file slots.
    /// </summary>
    public partial class GameForm
    {
        public void SaveGame(int slot, bool inMemory)
        {
        }
    }
}
