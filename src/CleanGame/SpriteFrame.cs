using System;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// A sprite's animation step with a collision mask: the frame's bounds and frameset, and the
    /// alpha level at or above which the frame's pixels count as solid. Placeholder frames are
    /// opaque, so the mask covers the whole drawn rectangle.
    /// </summary>
    public class SpriteFrame : TileFrame
    {
        private Rectangle m_Bounds;
        private Frameset m_Frameset;
        private int m_AlphaLevel;

        public SpriteFrame(Rectangle bounds, Frameset frameset, int duration, int frame, int alphaLevel)
            : base(duration, frame)
        {
            m_Bounds = bounds;
            m_Frameset = frameset;
            m_AlphaLevel = alphaLevel;
        }

        public Rectangle Bounds
        {
            get { return m_Bounds; }
        }

        public int AlphaLevel
        {
            get { return m_AlphaLevel; }
        }
    }
}
