/*
 * Runs fire in two modes chosen by BecomeFire: a flame carried by a thrown torch, or a fire
 * sitting on a tile that first smoulders and then burns. Both modes go through Spread, which turns
 * touched ignitable tiles into explosions or new Igniter sprites, so fire passes from tile to
 * tile. Its three states share one static array built by the first constructor, and the dynamic
 * constructor adds it to the layer's Igniters category.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// Fire: a burning tile or the flame of a thrown torch.
    /// </summary>
    [Serializable]
    public class Igniter : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// 0 for a tile fire; 1 and 2 pick the Left and Right torch-flame states.
        /// </summary>
        public int BecomeFire;
        /// <summary>
        /// In torch mode it first holds the overlapped torch's index in ThrownTorch, then Spread
        /// reuses it as its tile cursor, overwriting that index.
        /// </summary>
        public int TouchIndex;

        public enum State
        {
            Burning,
            Left,
            Right
        }

        public Igniter(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int BecomeFire, int TouchIndex)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.BecomeFire = BecomeFire;
            this.TouchIndex = TouchIndex;
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public Igniter(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.Igniters.Add(this);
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
            BecomeFire = 0;
            TouchIndex = 0;
        }

        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.Igniters.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[3];
            Frameset frameset = Frameset.GetFrameset("IgniterFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 32, 32);
            // Running totals 6 and 12 flip between two frames every 6 counts: counts 0-5 show the
            // first, 6-11 the second, and count 12 wraps to 12 % 12 = 0.
            m_SpriteStates[0] = new SpriteState(32, 32, frameset, bounds, new TileFrame(6, 0), new TileFrame(12, 1));
            // Rectangle is a value type, so reassigning bounds leaves the Burning state's 32 by 32
            // rectangle unchanged.
            bounds = new Rectangle(0, 0, 32, 24);
            m_SpriteStates[1] = new SpriteState(32, 24, frameset, bounds, new TileFrame(6, 2), new TileFrame(12, 3));
            m_SpriteStates[2] = new SpriteState(32, 24, frameset, bounds, new TileFrame(6, 4), new TileFrame(12, 5));
        }

        /// <summary>
        /// With BecomeFire 1 (left) or 2 (right) it is the flame of the nearest thrown torch: it
        /// rides on it, at once sets off the ignitable tiles it touches and is gone with the torch.
        /// Otherwise it sits on an igniting tile: after 40 frames the tile burns (32 becomes 29, 33
        /// becomes 31), and then every 40 frames the fire spreads to the ignitable tiles it
        /// touches, melting ice too, until water puts it out.
        /// </summary>
        protected override void ExecuteRules()
        {
            Animate(SpriteAnimationType.ByFrame);
            if (BecomeFire > 0)
            {
                // Attaching and the state switch run only while not yet riding, and the riding
                // test below is separate so a flame attached this frame is stuck to its torch at
                // once.
                if (!IsRidingPlatform())
                {
                    AttachToNearest(ParentLayer.m_SpriteCategories.ThrownTorch);
                    if (BecomeFire == 1)
                    {
                        SwitchToState((int)State.Left, RelativePosition.BottomCenter);
                    }
                    else
                    {
                        SwitchToState((int)State.Right, RelativePosition.BottomCenter);
                    }
                }
                if (IsRidingPlatform())
                {
                    StickToAttached(RelativePosition.CenterMiddle, RelativePosition.BottomCenter);
                }
                TouchIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.ThrownTorch);
                // A flame no longer overlapping any thrown torch is removed before it can spread.
                if (TouchIndex < 0)
                {
                    Deactivate();
                }
                else
                {
                    // Torch flames spread on every frame they overlap a torch and leave ice alone.
                    Spread(false);
                }
            }
            else
            {
                if (frame == 40)
                {
                    if (IsOnTileValue(32, RelativePosition.CenterMiddle))
                    {
                        TileSetValue(29, RelativePosition.CenterMiddle);
                    }
                    if (IsOnTileValue(33, RelativePosition.CenterMiddle))
                    {
                        TileSetValue(31, RelativePosition.CenterMiddle);
                    }
                }
                if (frame >= 40)
                {
                    // From 40 on the fire dies as soon as its centre tile is no longer 29 or 31,
                    // as when a droplet puts it out or the tile was never 32 or 33.
                    if (!IsOnTileValue(29, RelativePosition.CenterMiddle) && !IsOnTileValue(31, RelativePosition.CenterMiddle))
                    {
                        Deactivate();
                    }
                    else if (frame % 40 == 0)
                    {
                        Spread(true);
                    }
                }
            }
        }

        /// <summary>
        /// Sets off the ignitable tiles the fire touches: crates explode, wood piles and torches
        /// start to burn, and with meltIce ice melts into a droplet.
        /// </summary>
        private void Spread(bool meltIce)
        {
            TouchTiles(TileCategoryName.Ignitable);
            while (TileValueTouched(27, ref TouchIndex, false))
            {
                TileChangeTouched(TouchIndex, 0);
                TileAddSprite(TouchIndex, typeof(Explosion));
            }
            while (TileValueTouched(28, ref TouchIndex, false))
            {
                TileChangeTouched(TouchIndex, 32);
                TileAddSprite(TouchIndex, typeof(Igniter));
            }
            while (TileValueTouched(30, ref TouchIndex, false))
            {
                TileChangeTouched(TouchIndex, 33);
                TileAddSprite(TouchIndex, typeof(Igniter));
            }
            // meltIce is tested first, so with false the ice lookup is never made; melted ice
            // becomes tile 0 plus a Droplet, which can in turn put out burning tiles.
            while (meltIce && TileValueTouched(57, ref TouchIndex, false))
            {
                TileChangeTouched(TouchIndex, 0);
                TileAddSprite(TouchIndex, typeof(Droplet));
            }
        }
    }
}
