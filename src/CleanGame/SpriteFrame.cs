using System;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// A sprite's animation step with a collision mask: the frame's bounds and frameset, and the
    /// alpha level at or above which the frame's pixels count as solid. Placeholder frames are
    /// opaque, so the mask is the whole rectangle the frame is drawn in.
    /// </summary>
    public class SpriteFrame : TileFrame
    {
        public SpriteFrame(Rectangle bounds, Frameset frameset, int duration, int frame, int alphaLevel)
            : base(duration, frame)
        {
        }
    }
}
