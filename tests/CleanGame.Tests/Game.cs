using System;
using System.Windows.Forms;
using CleanGame;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CleanGame.Tests
{
    /// <summary>
    /// A game window as the program builds it, with the shared counters back at their start
    /// values, driven frame by frame with keys held for player 1.
    /// </summary>
    public sealed class Game : IDisposable
    {
        private static readonly int[] m_StartValues = ReadCounters();

        public GameForm Window;

        public Game()
        {
            RestoreCounters();
            Window = new GameForm();
        }

        public MapBase Map
        {
            get { return Window.CurrentMap; }
        }

        /// <summary>
        /// Runs frames with these keys held, then releases them.
        /// </summary>
        public void Frames(int count, params Keys[] keys)
        {
            foreach (Keys key in keys)
                Window.SetKeyState(key, true);
            for (int i = 0; i < count; i++)
                Window.Step();
            foreach (Keys key in keys)
                Window.SetKeyState(key, false);
        }

        public void Dispose()
        {
            Window.Dispose();
        }

        private static System.Reflection.PropertyInfo[] CounterProperties
        {
            get { return typeof(Counter).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static); }
        }

        private static int[] ReadCounters()
        {
            System.Reflection.PropertyInfo[] properties = CounterProperties;
            int[] values = new int[properties.Length];
            for (int i = 0; i < properties.Length; i++)
                values[i] = ((Counter)properties[i].GetValue(null)).CurrentValue;
            return values;
        }

        private static void RestoreCounters()
        {
            System.Reflection.PropertyInfo[] properties = CounterProperties;
            for (int i = 0; i < properties.Length; i++)
                ((Counter)properties[i].GetValue(null)).CurrentValue = m_StartValues[i];
        }
    }
}
