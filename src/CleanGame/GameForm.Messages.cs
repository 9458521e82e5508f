using System;

namespace CleanGame
{
    /// <summary>
    /// The messages that plans open over the view.
    /// </summary>
    public partial class GameForm
    {
        private bool IsPlayerFrozen(int player)
        {
            return false;
        }

        private void DrawMessages()
        {
        }
    }
}
