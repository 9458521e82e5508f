using System;

namespace CleanGame
{
    /// <summary>
    /// Rules shared by sprites and plans: counters, map switching and saving. The map and save
    /// rules act on the running game window.
    /// </summary>
    [Serializable]
    public abstract class GeneralRules
    {
        public enum CounterOperation
        {
            IncrementAndStop,
            DecrementAndStop,
            IncrementAndLoop,
            DecrementAndLoop,
            SetToMinimum,
            SetToMaximum
        }

        public enum RelativePosition
        {
            TopLeft,
            TopCenter,
            TopRight,
            LeftMiddle,
            CenterMiddle,
            RightMiddle,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        /// <summary>
        /// Which buttons dismiss a message, and whether the player's inputs are frozen while it is
        /// open.
        /// </summary>
        [Flags]
        public enum ButtonSpecifier
        {
            None = 0,
            First = 1,
            Second = 2,
            Third = 4,
            Fourth = 8,
            FreezeInputs = 16
        }

        /// <summary>
        /// Changes the counter and returns true when it could not move because it already was at
        /// that limit, or when a looping operation wrapped.
        /// </summary>
        public bool ChangeCounter(Counter counter, CounterOperation operation)
        {
            int value = counter.CurrentValue;
            switch (operation)
            {
                case CounterOperation.IncrementAndStop:
                    if (value >= counter.MaxValue)
                        return true;
                    counter.CurrentValue = value + 1;
                    return false;
                case CounterOperation.DecrementAndStop:
                    if (value <= 0)
                        return true;
                    counter.CurrentValue = value - 1;
                    return false;
                case CounterOperation.IncrementAndLoop:
                    if (value >= counter.MaxValue)
                    {
                        counter.CurrentValue = 0;
                        return true;
                    }
                    counter.CurrentValue = value + 1;
                    return false;
                case CounterOperation.DecrementAndLoop:
                    if (value <= 0)
                    {
                        counter.CurrentValue = counter.MaxValue;
                        return true;
                    }
                    counter.CurrentValue = value - 1;
                    return false;
                case CounterOperation.SetToMinimum:
                    counter.CurrentValue = 0;
                    return value == 0;
                default:
                    counter.CurrentValue = counter.MaxValue;
                    return value == counter.MaxValue;
            }
        }

        public void SwitchToMap(Type mapType, bool unloadCurrent)
        {
            Project.GameWindow.SwitchToMap(mapType, unloadCurrent);
        }

        public void ReturnToPreviousMap(bool unloadCurrent)
        {
            Project.GameWindow.ReturnToPreviousMap(unloadCurrent);
        }

        public void SaveGame(int slot, bool inMemory)
        {
            Project.GameWindow.SaveGame(slot, inMemory);
        }
    }
}
