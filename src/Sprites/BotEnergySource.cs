/*
 * Energy source bot whose mode IsRidingPlatform chooses each tick. While attached, it holds its
 * left side against the attached sprite's right side and, depending on its state, emits a
 * BotEnergy bolt every tick, on touching an Enemies sprite or on touching Water, spending one unit
 * of Energy per bolt. While free, it steers toward a NeedsPower sprite within
 * Counter.BotRange.CurrentValue, deactivates on striking a solid and attaches when it touches a
 * NeedsPower sprite. In both modes, biohazard tiles, a set DeactivateFlag or an Energy of zero or
 * less end it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using CleanGame;

// BotEnergySource -- generates energy to feed bots.  Can take it,
// and then fire it into things.

namespace Sprites
{

    [Serializable]
    public class BotEnergySource : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        public enum State
        {
            Always,
            OnCollision,
            OnSplash
        }

        //Object parameters
        public int DeactivateFlag;
        /// <summary>
        /// DoGenerate is a per-tick request that the attached branch sets and clears; Energy counts
        /// the bolts left; TargetIndex holds the latest search or collision index, negative when
        /// nothing is found.
        /// </summary>
        public int DoGenerate;
        public int Energy;
        public int TargetIndex;

        public BotEnergySource(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int DeactivateFlag, int DoGenerate,
            int Energy, int TargetIndex)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.DeactivateFlag = DeactivateFlag;
            this.DoGenerate = DoGenerate;
            this.Energy = Energy;
            this.TargetIndex = TargetIndex;
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        /// <summary>
        /// Starts Energy at 0, so unless Energy is raised before the first tick, the final check in
        /// ExecuteRules deactivates the source on that tick.
        /// </summary>
        public BotEnergySource(LayerBase layer, double x, double y, double dx, double dy,
            int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0, 0, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);

                //Change this line if you want it to have another category
                ParentLayer.m_SpriteCategories.Bot.Add(this);
                ParentLayer.m_SpriteCategories.BotEnergySources.Add(this);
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
            //clear object parameters
            DeactivateFlag = 0;
            DoGenerate = 0;
            Energy = 0;
            TargetIndex = 0;
        }

        public override void RemoveFromCategories()
        {
            //Change this line if you want it to have another category
            ParentLayer.m_SpriteCategories.Bot.Remove(this);
            ParentLayer.m_SpriteCategories.BotEnergySources.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            // Three states with one TileFrame each, indexed in State enum order: Always,
            // OnCollision, OnSplash.
            m_SpriteStates = new SpriteState[3];

            Frameset frameset = Frameset.GetFrameset("NanoBotFrames", disp);

            Rectangle boundingRect = new Rectangle(0, 0, 16, 16);

            // no ani data

            m_SpriteStates[0] = new SpriteState(16, 16, frameset, boundingRect,
                new TileFrame(1, 14)
            );

            m_SpriteStates[1] = new SpriteState(16, 16, frameset, boundingRect,
                new TileFrame(1, 16)
            );

            m_SpriteStates[2] = new SpriteState(16, 16, frameset, boundingRect,
                new TileFrame(1, 17)
            );
        }

        //Put code after this line
        protected override void ExecuteRules()
        {
            if (IsRidingPlatform())
            {
                StickToAttached(RelativePosition.LeftMiddle, RelativePosition.RightMiddle);

                // Each test checks a single state, so at most one of these three blocks runs per
                // tick.
                if (IsInState((int)State.Always, (int)State.Always))
                {
                    DoGenerate = 1;
                }

                if (IsInState((int)State.OnCollision, (int)State.OnCollision))
                {
                    TargetIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.Enemies);
                    if (TargetIndex >= 0)
                    {
                        DoGenerate = 1;
                    }
                }

                if (IsInState((int)State.OnSplash, (int)State.OnSplash))
                {
                    TargetIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.Water);
                    if (TargetIndex >= 0)
                    {
                        DoGenerate = 1;
                    }
                }

                // At most one bolt per tick, since DoGenerate is reset right after. Example: in
                // Always with Energy 3, bolts are emitted on three ticks, Energy goes 2, 1, 0, and
                // the third tick ends with Deactivate.
                if (DoGenerate > 0)
                {
                    AddSpriteHere(typeof(BotEnergy), RelativePosition.RightMiddle, RelativePosition.LeftMiddle);
                    DoGenerate = 0;
                    Energy--;
                }

            }
            else
            {
                // A negative index means no target was found, and the source then moves only under
                // the inertia and velocity steps below.
                TargetIndex = FindNearestFreeBot(ParentLayer.m_SpriteCategories.NeedsPower, ParentLayer.m_SpriteCategories.BotEnergySources, Counter.BotRange.CurrentValue);

                if (TargetIndex >= 0)   // No biggie if no target found
                {
                    PushTowardCategory(ParentLayer.m_SpriteCategories.NeedsPower, TargetIndex, 2.0);
                }

                ReactToInertia(99, 99);

                LimitVelocity(2);

                // Unlike BotBomber, which also requires low speed, any solid contact ends the
                // source.
                if (ReactToSolid())
                {
                    DeactivateFlag = 1;
                }

                MoveByVelocity();

                // See if we've grabbed something that needs power, and attach or reject as need be
                TargetIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.NeedsPower);
                if (TargetIndex >= 0)
                {
                    // The source attaches only when GetTargetAttachment returns a negative index
                    // for the touched category.
                    TargetIndex = GetTargetAttachment(ParentLayer.m_SpriteCategories.NeedsPower, -1,
                        ParentLayer.m_SpriteCategories.BotEnergySources);
                    if (TargetIndex < 0)
                    {
                        AttachToNearest(ParentLayer.m_SpriteCategories.NeedsPower);
                    }
                }
            }


            // Heat kills bots
            if (TouchTiles(TileCategoryName.AffectBots))
            {
                // Hands down the simplest burnable test possible.
                if (IsOnTile(TileCategoryName.Biohazard, RelativePosition.CenterMiddle))
                {
                    DeactivateFlag = 1;
                }
            }

            // Checked last, after the Energy decrement, so the tick that emits the final bolt is
            // also the one that deactivates the source.
            if ((Energy <= 0) || (DeactivateFlag > 0))
            {
                Deactivate();
            }
        }
    }
}
