/*
 * An enemy sprite with two facing states that lives by a fixed order each frame. When grounded or
 * riding a platform it faces the nearest player, stops its sideways motion and counts WaitTimer up
 * toward JumpWait, then launches with fixed upward and sideways speeds. Gravity, platform and
 * conveyor contact, solid tiles and movement apply on every frame, in the air or not. The dynamic
 * constructor registers the sprite in both the layer's sprite list and its Enemies category, and
 * RemoveFromCategories takes it out of Enemies.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// An enemy that sits facing the nearest player and jumps toward it when its wait is over.
    /// </summary>
    [Serializable]
    public class Jumper : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// The number of grounded frames before a jump. With a value of 0 or less, WaitTimer
        /// reaches it on the first increment, so the Jumper jumps on every grounded frame.
        /// </summary>
        public int JumpWait;
        /// <summary>
        /// Counts only grounded frames and is reset at each jump, so a count left over from before
        /// a jump carries into the air unchanged.
        /// </summary>
        public int WaitTimer;
        /// <summary>
        /// Rewritten on each grounded frame with the nearest player's index; a negative value means
        /// no player was found.
        /// </summary>
        public int TargetIndex;

        public enum State
        {
            /// <summary>
            /// The enum order matches the table: Right reads entry 0 and Left reads entry 1.
            /// </summary>
            Right,
            Left
        }

        public Jumper(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int JumpWait, int WaitTimer, int TargetIndex)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.JumpWait = JumpWait;
            this.WaitTimer = WaitTimer;
            this.TargetIndex = TargetIndex;
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public Jumper(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0, 0)
        {
            // The chained call passes zero for JumpWait, WaitTimer and TargetIndex, so a Jumper
            // made this way jumps on each grounded frame until its fields are set.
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
            JumpWait = 0;
            WaitTimer = 0;
            TargetIndex = 0;
        }

        public override void RemoveFromCategories()
        {
            // Undoes the Enemies registration done by the dynamic constructor.
            ParentLayer.m_SpriteCategories.Enemies.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[2];
            Frameset frameset = Frameset.GetFrameset("JumperFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 24, 24);
            m_SpriteStates[0] = new SpriteState(24, 24, frameset, bounds, new TileFrame(1, 0));
            m_SpriteStates[1] = new SpriteState(24, 24, frameset, bounds, new TileFrame(1, 1));
        }

        /// <summary>
        /// On the ground it stops, faces the nearest player and counts WaitTimer up to JumpWait;
        /// then it jumps up and forward the way it faces.
        /// </summary>
        protected override void ExecuteRules()
        {
            // A conveyor under it carries it in ReactToConveyor.
            LandOnConveyor(1.4);
            // Standing on a platform counts as ground, so a rider waits and jumps as it would on a
            // solid floor.
            if (Blocked(Direction.Down) || IsRidingPlatform())
            {
                TargetIndex = GetNearestSpriteIndex(ParentLayer.m_SpriteCategories.Player);
                if (TargetIndex >= 0)
                {
                    SelectTargetSprite(ParentLayer.m_SpriteCategories.Player, TargetIndex);
                    // If the target is neither left nor right of it, the state stays unchanged.
                    // Both switches are anchored at BottomCenter.
                    if (IsTargetDirection(Direction.Left))
                    {
                        SwitchToState((int)State.Left, RelativePosition.BottomCenter);
                    }
                    if (IsTargetDirection(Direction.Right))
                    {
                        SwitchToState((int)State.Right, RelativePosition.BottomCenter);
                    }
                }
                // Landing ends the forward motion of the jump.
                ReactToInertia(100, 0);
                WaitTimer++;
                if (WaitTimer >= JumpWait)
                {
                    WaitTimer = 0;
                    if (IsRidingPlatform())
                    {
                        // Leaves the platform before the upward push, so the jump starts from a
                        // free sprite.
                        StopRiding();
                    }
                    // Negative y is up, since gravity below adds +0.3 a frame. Starting from -6 on
                    // the launch frame (-5.7 once gravity is added), the rise lasts about 20
                    // frames.
                    AlterYVelocity(-6);
                    if (IsInState((int)State.Left, (int)State.Left))
                    {
                        dx = -3;
                    }
                    else
                    {
                        dx = 3;
                    }
                }
            }

            // Gravity is added on every frame, including the launch frame, after the jump velocity
            // has been set.
            AlterYVelocity(.3);
            LandDownOnPlatform(ParentLayer.m_SpriteCategories.Platforms);
            ReactToPlatform();
            ReactToConveyor(1.4);
            // Solid tiles are checked after every other velocity change and just before the move,
            // so walls and floors trim the final velocity.
            ReactToSolid();
            MoveByVelocity();
        }
    }
}
