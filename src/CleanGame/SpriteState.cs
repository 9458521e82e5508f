using System;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// One state of a sprite class: its solid size, its frameset, the rectangle its frames are
    /// drawn in (relative to the sprite's position) and its animation.
    /// </summary>
    public class SpriteState
    {
        private int m_SolidWidth;
        private int m_SolidHeight;
        private Frameset m_Frameset;
        private Rectangle m_Bounds;
        private TileFrame[] m_Frames;

        public SpriteState(int solidWidth, int solidHeight, Frameset frameset, Rectangle bounds, params TileFrame[] frames)
        {
            m_SolidWidth = solidWidth;
            m_SolidHeight = solidHeight;
            m_Frameset = frameset;
            m_Bounds = bounds;
            m_Frames = frames;
        }

        public int SolidWidth
        {
            get { return m_SolidWidth; }
        }

        public int SolidHeight
        {
            get { return m_SolidHeight; }
        }

        public Frameset Frameset
        {
            get { return m_Frameset; }
        }

        public Rectangle Bounds
        {
            get { return m_Bounds; }
        }

        public TileFrame[] Frames
        {
            get { return m_Frames; }
        }

        /// <summary>
        /// The animation step shown at a sprite's frame count.
        /// </summary>
        public TileFrame GetFrame(int frame)
        {
            return TileFrame.Select(m_Frames, frame);
        }
    }
}
