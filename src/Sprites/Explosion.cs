/*
 * Plays a three-step, 48-pixel blast for 36 frames and, at frame 12, turns the ignitable tiles it
 * covers into new fires or further explosions. It shares one static state with all explosions, and
 * the dynamic constructor puts it in the Enemies and Igniters categories, so code scanning either
 * list, such as BotMover's Follow push toward Enemies, sees it.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// The blast of a bomb, rocket or explosive crate.
    /// </summary>
    [Serializable]
    public class Explosion : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Cursor that TileValueTouched fills with the index of each matching touched tile; it is
        /// private, so ClearParameters has nothing to reset.
        /// </summary>
        private int m_TouchIndex;

        public enum State
        {
            Main
        }

        public Explosion(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public Explosion(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.Enemies.Add(this);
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
        }

        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.Enemies.Remove(this);
            ParentLayer.m_SpriteCategories.Igniters.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[1];
            Frameset frameset = Frameset.GetFrameset("ExplosionFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 48, 48);
            // Running totals 12, 24 and 36 give frame 0 for counts 0-11, 1 for 12-23 and 2 for
            // 24-35; for example count 20 is 20 % 36 = 20, and the first total above 20 is 24, so
            // frame 1.
            m_SpriteStates[0] = new SpriteState(48, 48, frameset, bounds,
                new TileFrame(12, 0), new TileFrame(24, 1), new TileFrame(36, 2));
        }

        /// <summary>
        /// At its height (frame 12) the blast sets off the ignitable tiles it covers: an explosive
        /// crate explodes in turn, a wood pile or a torch starts to burn; ice is left. It is over
        /// after 36 frames.
        /// </summary>
        protected override void ExecuteRules()
        {
            Animate(SpriteAnimationType.ByFrame);
            if (frame == 12)
            {
                TouchTiles(TileCategoryName.Ignitable);
                // Each loop runs while another touched tile of its value is found; a crate becomes
                // tile 0 and spawns a fresh Explosion, which can chain on to neighbouring crates.
                while (TileValueTouched(27, ref m_TouchIndex, false))
                {
                    TileChangeTouched(m_TouchIndex, 0);
                    TileAddSprite(m_TouchIndex, typeof(Explosion));
                }
                while (TileValueTouched(28, ref m_TouchIndex, false))
                {
                    // The new tile values 32 and 33 are the ones Igniter turns into 29 and 31
                    // after its 40-frame wait.
                    TileChangeTouched(m_TouchIndex, 32);
                    TileAddSprite(m_TouchIndex, typeof(Igniter));
                }
                while (TileValueTouched(30, ref m_TouchIndex, false))
                {
                    TileChangeTouched(m_TouchIndex, 33);
                    TileAddSprite(m_TouchIndex, typeof(Igniter));
                }
            }
            // Deactivating from 36 on ends the blast as the last step's total runs out, before
            // Select would wrap back to frame 0.
            if (frame >= 36)
            {
                Deactivate();
            }
        }
    }
}
