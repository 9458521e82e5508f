/*
 * Drops a small water sprite under gravity, putting out burning tiles it passes and vanishing once
 * it has done so or hit a solid. It has one state, built into a static array by the first
 * constructor, and the dynamic constructor adds it to the layer's Water category.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// A drop of water.
    /// </summary>
    [Serializable]
    public class Droplet : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Set to 1 on any hit; being a public field it can also be set by other sprites, and
        /// ClearParameters resets it to 0.
        /// </summary>
        public int Watered;

        public enum State
        {
            Falling
        }

        public Droplet(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int Watered)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.Watered = Watered;
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public Droplet(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.Water.Add(this);
            }
        }

        public override SpriteState this[int state]
        {
            get { return m_SpriteStates[state]; }
        }

        public override int SolidWidth
        {
            get { return m_SpriteStates[state].SolidWidth; }
        }

        public override int SolidHeight
        {
            get { return m_SpriteStates[state].SolidHeight; }
        }

        public override void ClearParameters()
        {
            Watered = 0;
        }

        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.Water.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[1];
            Frameset frameset = Frameset.GetFrameset("DropletFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 8, 8);
            // A single step with running total 1 keeps frame 0 showing at every frame count.
            m_SpriteStates[0] = new SpriteState(8, 8, frameset, bounds, new TileFrame(1, 0));
        }

        /// <summary>
        /// Falls fast. Passing through a burning wood pile (29) or torch (31) puts it out and sets
        /// Watered, as a seed it reaches does; a solid tile soaks it up.
        /// </summary>
        protected override void ExecuteRules()
        {
            // Gravity of 0.5 per frame, then a cap of 8: from rest the speed reaches the cap after
            // 16 frames.
            AlterYVelocity(.5);
            LimitVelocity(8);
            if (IsOnTileValue(29, RelativePosition.CenterMiddle))
            {
                TileSetValue(28, RelativePosition.CenterMiddle);
                Watered = 1;
            }
            if (IsOnTileValue(31, RelativePosition.CenterMiddle))
            {
                TileSetValue(30, RelativePosition.CenterMiddle);
                Watered = 1;
            }
            // The droplet still moves this frame after hitting a solid and is deactivated only
            // after MoveByVelocity.
            if (ReactToSolid())
            {
                Watered = 1;
            }
            MoveByVelocity();
            // Deactivate runs last, so every watering path above ends the droplet in the same
            // frame.
            if (Watered > 0)
            {
                Deactivate();
            }
        }
    }
}
