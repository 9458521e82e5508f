/*
 * An enemy sprite that writes its own inputs instead of reading a player's: it presses the arrow
 * for the way it faces until it is blocked. When blocked it digs out a WormDiggable tile or else
 * turns around. Gravity, inertia, platform and conveyor contact, solid tiles and movement then run
 * each frame in a fixed order. After moving it tests for contact with the Igniters category and
 * deactivates on a hit. The dynamic constructor adds it to the layer's sprite list and Enemies,
 * and RemoveFromCategories removes it from Enemies.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// An enemy that patrols, turning when blocked and digging through diggable tiles.
    /// </summary>
    [Serializable]
    public class Worm : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Rewritten every frame with the result of TestCollisionRect, so it holds only the latest
        /// test. A value of 0 or more means an igniter was touched.
        /// </summary>
        public int IgniterIndex;

        public enum State
        {
            /// <summary>
            /// Left is state 0 and Right is state 1, matching the order InitializeStates fills.
            /// </summary>
            Left,
            Right
        }

        public Worm(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int IgniterIndex)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.IgniterIndex = IgniterIndex;
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public Worm(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0)
        {
            // Registers in Enemies as well as the sprite list, which RemoveFromCategories undoes.
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.Enemies.Add(this);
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
            IgniterIndex = 0;
        }

        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.Enemies.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[2];
            Frameset frameset = Frameset.GetFrameset("WormFrames", disp);
            // A 32 by 16 box, wider than it is tall, used by both facing states.
            Rectangle bounds = new Rectangle(0, 0, 32, 16);
            m_SpriteStates[0] = new SpriteState(32, 16, frameset, bounds, new TileFrame(8, 0), new TileFrame(16, 1));
            m_SpriteStates[1] = new SpriteState(32, 16, frameset, bounds, new TileFrame(8, 2), new TileFrame(16, 3));
        }

        /// <summary>
        /// Walks the way it faces. Blocked by a WormDiggable tile it digs it out; blocked by
        /// anything else it turns around. Touching an igniter (fire, an explosion) kills it.
        /// </summary>
        protected override void ExecuteRules()
        {
            if (IsInState((int)State.Right, (int)State.Right))
            {
                // While digging, the Right input is left as it was on the last unblocked frame, so
                // the worm keeps pushing into the opening it makes.
                if (Blocked(Direction.Right))
                {
                    if (IsAgainstTile(TileCategoryName.WormDiggable, RelativePosition.RightMiddle, Direction.Right))
                    {
                        // Replaces the blocking tile with tile value 0, so on a later frame the
                        // worm is no longer blocked there and walks on.
                        TileSetAgainst(0, RelativePosition.RightMiddle, Direction.Right);
                    }
                    else
                    {
                        // Turning clears the old arrow, so it stops pushing the old way. The new
                        // arrow is only set on the next frame, when the other branch runs
                        // unblocked.
                        SwitchToState((int)State.Left, RelativePosition.BottomCenter);
                        SetInputState(InputBits.Right, false);
                    }
                }
                else
                {
                    SetInputState(InputBits.Right, true);
                }
            }
            else
            {
                if (Blocked(Direction.Left))
                {
                    if (IsAgainstTile(TileCategoryName.WormDiggable, RelativePosition.LeftMiddle, Direction.Left))
                    {
                        TileSetAgainst(0, RelativePosition.LeftMiddle, Direction.Left);
                    }
                    else
                    {
                        SwitchToState((int)State.Right, RelativePosition.BottomCenter);
                        SetInputState(InputBits.Left, false);
                    }
                }
                else
                {
                    SetInputState(InputBits.Left, true);
                }
            }

            // These are inputs the worm set itself, since no MapPlayerToInputs call overwrites
            // them.
            AccelerateByInputs(5, 1, true);
            AlterYVelocity(.3);
            ReactToInertia(100, 95);
            LandDownOnPlatform(ParentLayer.m_SpriteCategories.Platforms);
            // Conveyor landing is checked before Animate and ReactToConveyor, so conveyor carriage
            // is applied in the same frame.
            LandOnConveyor(1.4);
            Animate(SpriteAnimationType.ByHorizontalVelocity);
            ReactToPlatform();
            ReactToConveyor(1.4);
            // Solid tiles are checked after all velocity changes and before the move, so digging
            // and turning react to contact made on this frame's step.
            ReactToSolid();
            MoveByVelocity();

            // The test runs after the move, so it uses this frame's new position. Any igniter
            // index of 0 or more deactivates the worm.
            IgniterIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.Igniters);
            if (IgniterIndex >= 0)
            {
                Deactivate();
            }
        }
    }
}
