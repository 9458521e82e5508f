/*
 * Moves a 16-pixel bot only on frames when it overlaps an energy bolt, which it marks for removal,
 * and removes the bot itself when it sits on a biohazard tile among those that affect bots. Its
 * five states share one static SpriteState array, built by the first constructor called and
 * indexed by the State value. The dynamic constructor adds each new bot to the layer's sprite list
 * and to three categories, which RemoveFromCategories takes it out of again.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// The movement node of a nano-bot: it moves while a power bolt reaches it.
    /// </summary>
    [Serializable]
    public class BotMover : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Nonzero makes ExecuteRules deactivate the bot at the end of its frame; ClearParameters
        /// resets it to 0.
        /// </summary>
        public int DeactivateFlag;
        /// <summary>
        /// Index into the layer's BotEnergies of the bolt overlapped this frame, negative when
        /// none, as returned by TestCollisionRect.
        /// </summary>
        public int TargetIndex;

        public enum State
        {
            Left,
            Right,
            Up,
            Down,
            Follow
        }

        public BotMover(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int DeactivateFlag, int TargetIndex)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.DeactivateFlag = DeactivateFlag;
            this.TargetIndex = TargetIndex;
            // The states are static, so only the first bot built loads the frameset from disp; the
            // disp given to later bots is not used for them.
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public BotMover(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.NeedsPower.Add(this);
                ParentLayer.m_SpriteCategories.Bot.Add(this);
                ParentLayer.m_SpriteCategories.BotCenter.Add(this);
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
            DeactivateFlag = 0;
            TargetIndex = 0;
        }

        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.NeedsPower.Remove(this);
            ParentLayer.m_SpriteCategories.Bot.Remove(this);
            ParentLayer.m_SpriteCategories.BotCenter.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[5];
            Frameset frameset = Frameset.GetFrameset("NanoBotFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 16, 16);
            // Each state has a single step with running total 1, so TileFrame.Select gives value %
            // 1 = 0 and state n shows frame n of NanoBotFrames at every count: Left 0 through
            // Follow 4.
            m_SpriteStates[0] = new SpriteState(16, 16, frameset, bounds, new TileFrame(1, 0));
            m_SpriteStates[1] = new SpriteState(16, 16, frameset, bounds, new TileFrame(1, 1));
            m_SpriteStates[2] = new SpriteState(16, 16, frameset, bounds, new TileFrame(1, 2));
            m_SpriteStates[3] = new SpriteState(16, 16, frameset, bounds, new TileFrame(1, 3));
            m_SpriteStates[4] = new SpriteState(16, 16, frameset, bounds, new TileFrame(1, 4));
        }

        /// <summary>
        /// A bolt of energy touching the mover is used up and moves it this frame: in its state's
        /// direction, or in Follow toward the nearest enemy. Without a bolt it stands still.
        /// </summary>
        protected override void ExecuteRules()
        {
            TargetIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.BotEnergies);
            if (TargetIndex >= 0)
            {
                SelectTargetSprite(ParentLayer.m_SpriteCategories.BotEnergies, TargetIndex);
                // Acts on the bolt chosen by SelectTargetSprite, not on this bot's own
                // DeactivateFlag field.
                SetTargetParameter("DeactivateFlag", 1);
                if (IsInState((int)State.Follow, (int)State.Follow))
                {
                    PushTowardCategory(ParentLayer.m_SpriteCategories.Enemies, -1, 2.0);
                }
                else
                {
                    // All four inputs are set on every powered frame, so only the state's own
                    // direction is pressed and the others are released; for example state Up
                    // presses Up only.
                    SetInputState(InputBits.Left, IsInState((int)State.Left, (int)State.Left));
                    SetInputState(InputBits.Right, IsInState((int)State.Right, (int)State.Right));
                    SetInputState(InputBits.Up, IsInState((int)State.Up, (int)State.Up));
                    SetInputState(InputBits.Down, IsInState((int)State.Down, (int)State.Down));
                    AccelerateByInputs(2, 2, false);
                }
                LimitVelocity(2);
            }
            else
            {
                LimitVelocity(0);
            }
            // ReactToSolid runs after the speed cap and before MoveByVelocity, so the velocity set
            // above is checked against solids before the move.
            ReactToSolid();
            MoveByVelocity();

            // Heat kills bots
            if (TouchTiles(TileCategoryName.AffectBots))
            {
                // Both tests run after the move, at the new position; the bot dies only when a
                // tile among those affecting bots is touched and a biohazard tile lies under its
                // centre.
                if (IsOnTile(TileCategoryName.Biohazard, RelativePosition.CenterMiddle))
                {
                    DeactivateFlag = 1;
                }
            }
            if (DeactivateFlag > 0)
            {
                Deactivate();
            }
        }
    }
}
