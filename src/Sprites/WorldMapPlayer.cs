/*
 * Moves a map sprite in four directions from one player's inputs, without gravity. Its facing
 * state follows the arrows held, its animation follows its speed, and it scrolls the view to keep
 * itself visible. Each frame runs in order: inputs are read, acceleration is applied, an axis with
 * no arrow held is stopped, the facing is set, then it animates, checks solid tiles, moves, and
 * scrolls the view last. All instances share one static table of four states, built by the first
 * constructor.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// The player walking on the world map.
    /// </summary>
    [Serializable]
    public class WorldMapPlayer : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Chooses which player's controls MapPlayerToInputs reads. The dynamic constructor passes
        /// 0, and ClearParameters resets it to 0.
        /// </summary>
        public int PlayerNum;

        public enum State
        {
            /// <summary>
            /// The declared order, Up, Right, Down, Left, matches table entries 0 to 3 in
            /// InitializeStates.
            /// </summary>
            Up,
            Right,
            Down,
            Left
        }

        public WorldMapPlayer(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int PlayerNum)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.PlayerNum = PlayerNum;
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public WorldMapPlayer(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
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
            PlayerNum = 0;
        }

        public override void RemoveFromCategories()
        {
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[4];
            Frameset frameset = Frameset.GetFrameset("WorldMapPlayerFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 24, 24);
            // Each state lists two TileFrame entries, which Animate steps through.
            m_SpriteStates[0] = new SpriteState(24, 24, frameset, bounds, new TileFrame(8, 0), new TileFrame(16, 1));
            m_SpriteStates[1] = new SpriteState(24, 24, frameset, bounds, new TileFrame(8, 2), new TileFrame(16, 3));
            m_SpriteStates[2] = new SpriteState(24, 24, frameset, bounds, new TileFrame(8, 4), new TileFrame(16, 5));
            m_SpriteStates[3] = new SpriteState(24, 24, frameset, bounds, new TileFrame(8, 6), new TileFrame(16, 7));
        }

        /// <summary>
        /// Walks with its player's arrows, without gravity, stopping on an axis with no arrow
        /// held, and faces the way it walks. The map's plans read its buttons.
        /// </summary>
        protected override void ExecuteRules()
        {
            // The inputs must be mapped before any acceleration or IsInputPressed test in this
            // frame reads them.
            MapPlayerToInputs(PlayerNum);
            AccelerateByInputs(10, 3, false);
            if (!IsInputPressed(InputBits.Left | InputBits.Right, false))
            {
                ReactToInertia(100, 0);
            }
            if (!IsInputPressed(InputBits.Up | InputBits.Down, false))
            {
                ReactToInertia(0, 100);
            }
            // The four facing checks run in sequence, and the last one that matches wins. Holding
            // Up and Right together ends in State.Right, and Down with Left ends in State.Left.
            if (IsInputPressed(InputBits.Up, false))
            {
                SwitchToState((int)State.Up, RelativePosition.CenterMiddle);
            }
            if (IsInputPressed(InputBits.Down, false))
            {
                SwitchToState((int)State.Down, RelativePosition.CenterMiddle);
            }
            if (IsInputPressed(InputBits.Left, false))
            {
                SwitchToState((int)State.Left, RelativePosition.CenterMiddle);
            }
            if (IsInputPressed(InputBits.Right, false))
            {
                SwitchToState((int)State.Right, RelativePosition.CenterMiddle);
            }
            Animate(SpriteAnimationType.ByVectorVelocity);
            // Solid tiles are checked after all velocity changes and before the move, so the step
            // is trimmed at walls.
            ReactToSolid();
            MoveByVelocity();
            // Runs after the move, so the view scrolls toward the sprite's new position.
            ScrollSpriteIntoView(true);
        }
    }
}
