using System;
using System.Collections.Generic;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// A map: its layers draw into the display, its rules run once per frame, and Scroll moves its
    /// layers within its bounds.
    /// </summary>
    [Serializable]
    public abstract class MapBase
    {
        [NonSerialized]
        protected internal Display m_Display;
        private MapBase m_PreviousMap;
        private HashSet<int> m_Flags = new HashSet<int>();

        protected MapBase(Display disp)
        {
            m_Display = disp;
        }

        public abstract short ScrollMarginLeft { get; }
        public abstract short ScrollMarginTop { get; }
        public abstract short ScrollMarginRight { get; }
        public abstract short ScrollMarginBottom { get; }

        /// <summary>
        /// The part of the map shown: the display's client area.
        /// </summary>
        protected internal Rectangle CurrentView
        {
            get { return new Rectangle(0, 0, m_Display.Buffer.Width, m_Display.Buffer.Height); }
        }

        /// <summary>
        /// The map this one was switched to from, if any.
        /// </summary>
        public MapBase PreviousMap
        {
            get { return m_PreviousMap; }
            set { m_PreviousMap = value; }
        }

        public bool IsFlagOn(int flag)
        {
            return m_Flags.Contains(flag);
        }

        public void SetFlag(int flag, bool value)
        {
            if (value)
                m_Flags.Add(flag);
            else
                m_Flags.Remove(flag);
        }

        /// <summary>
        /// Puts the display back after the map was loaded from a save.
        /// </summary>
        public void AttachDisplay(Display disp)
        {
            m_Display = disp;
        }

        /// <summary>
        /// Draws the map's layers into the display.
        /// </summary>
        public void DrawFrame()
        {
            Draw();
        }

        protected abstract void Draw();

        public abstract void ExecuteRulesInternal();

        public abstract void Scroll(Point position);
    }
}
