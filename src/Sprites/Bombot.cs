/*
 * Bombot walking enemy that runs a repeating timed cycle. It walks in its facing direction and
 * turns around when blocked, then stops, throws one Bomb up and forward, waits and starts over.
 * Movement is requested through input bits and turned into velocity by the physics steps at the
 * end of ExecuteRules. BehaviorTimer, MoveTime, WaitBefore and WaitAfter drive the cycle, while
 * TempNum only holds the water collision result each tick. A dynamic Bombot is registered in
 * Enemies, the category RemoveFromCategories clears and BotEnergySource's OnCollision state tests;
 * touching water makes it explode and deactivate.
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

// Bombot -- an enemy badguy that threatens rover.

namespace Sprites
{
    [Serializable]
    public class Bombot : SpriteBase
    {
        private static SpriteState[] m_SpriteStates = null;

        public enum State
        {
            Right,
            Left
        }

        //Object parameters
        public int BehaviorTimer;
        /// <summary>
        /// Timing values in ticks: walking lasts while BehaviorTimer &lt; MoveTime, the throw
        /// happens at MoveTime + WaitBefore, and the timer resets at MoveTime + WaitBefore +
        /// WaitAfter.
        /// </summary>
        public int MoveTime;
        public int TempNum;
        public int WaitAfter;
        public int WaitBefore;

        public Bombot(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int BehaviorTimer, int MoveTime, int TempNum,
            int WaitAfter, int WaitBefore)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.BehaviorTimer = BehaviorTimer;
            this.MoveTime = MoveTime;
            this.TempNum = TempNum;
            this.WaitAfter = WaitAfter;
            this.WaitBefore = WaitBefore;
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        /// <summary>
        /// Passes 0 for every timing parameter. With all of them 0, the timer reaches 1, fails the
        /// walk test, misses the throw test and resets to 0 on every tick, so the Bombot neither
        /// walks nor throws until the parameters are set.
        /// </summary>
        public Bombot(LayerBase layer, double x, double y, double dx, double dy, int state, int frame,
            bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0, 0, 0, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                //Change this line if you want it to have another category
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
            //clear object parameters
            BehaviorTimer = 0;
            MoveTime = 0;
            TempNum = 0;
            WaitAfter = 0;
            WaitBefore = 0;
            
        }

        public override void RemoveFromCategories()
        {
            //Change this line if you want it to have another category
            ParentLayer.m_SpriteCategories.Enemies.Remove(this);
        }

        private static void InitializeStates(Display disp)
        {
            // Index 0 is Right and index 1 is Left, matching the State enum; each state has three
            // TileFrames.
            m_SpriteStates = new SpriteState[2];
            
            Frameset frameset = Frameset.GetFrameset("Bombot", disp);

            Rectangle boundingRect = new Rectangle(0, 0, 32, 32);

            // no ani data

            m_SpriteStates[0] = new SpriteState(32, 32, frameset, boundingRect,
                new TileFrame(4, 0), new TileFrame(8, 1), new TileFrame(12, 2)
            );

             m_SpriteStates[1] = new SpriteState(32, 32, frameset, boundingRect,
                new TileFrame(4, 3), new TileFrame(8, 4), new TileFrame(12, 5)
                );
        }

        //Put code after this line
        protected override void ExecuteRules()
        {
            // Example with MoveTime 60, WaitBefore 10 and WaitAfter 20: ticks 1 to 59 walk, 60 to
            // 69 stand still, tick 70 throws, 71 to 89 wait, and tick 90 sets the timer back to 0,
            // so the next tick is 1 again.
            BehaviorTimer++;
            if (BehaviorTimer < MoveTime) //MoveTime=duration of movement.
            {
                // Passing the same bound twice tests for exactly the Right state; any other state
                // takes the walk-left branch.
                if (IsInState((int)State.Right, (int)State.Right))
                {
                    if (Blocked(Direction.Right))
                    {
                        // Turning clears the input for the old direction so acceleration stops
                        // pushing into the wall; the input for the new direction is set on the
                        // next tick by the other branch.
                        SwitchToState((int)State.Left, RelativePosition.BottomCenter);
                        SetInputState(InputBits.Right, false);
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
                        SwitchToState((int)State.Right, RelativePosition.BottomCenter);
                        SetInputState(InputBits.Left, false);
                    }
                    else
                    {
                        SetInputState(InputBits.Left, true);
                    }
                }
            }
            else
            {
                // Clearing both bits stops input acceleration for the whole wait and throw phase.
                SetInputState(InputBits.Right | InputBits.Left, false);

                // The throw fires on exactly one tick; if WaitAfter is 0 both targets are equal
                // and the throw branch wins, so the timer resets on the next tick.
                if (BehaviorTimer == MoveTime + WaitBefore)
                {
                    AddSpriteHere(typeof(Bomb), RelativePosition.TopCenter, RelativePosition.TopCenter);
                    // Selecting the new bomb makes the following SetTargetParameter calls apply to
                    // it, so this call must come right after AddSpriteHere.
                    SelectLastCreatedSprite();
                    SetTargetParameter("dy", -4);

                    // The bomb is thrown up at dy -4 and sideways in the facing direction.
                    if (IsInState((int)State.Left, (int)State.Left))
                    {
                        SetTargetParameter("dx", -4);
                    }
                    else
                    {
                        SetTargetParameter("dx", 4);
                    }
                }
                else if (BehaviorTimer >= MoveTime + WaitBefore + WaitAfter) //WaitAfter and WaitBefore= wait times
                {
                    BehaviorTimer = 0; //Start over
                }
            }

            // The input bits set above are only acted on here, and this step and the ones after it
            // run on every tick whatever the phase. AlterYVelocity(.3) matches the pull that Bomb
            // adds to dy.
            AccelerateByInputs(5, 2, true);
            AlterYVelocity(.3);
            ReactToInertia(100, 95);
            LandDownOnPlatform(ParentLayer.m_SpriteCategories.Platforms);
            LandOnConveyor(1.4);
            Animate(SpriteAnimationType.ByHorizontalVelocity);
            ReactToPlatform();
            ReactToConveyor(1.4);
            ReactToSolid();
            MoveByVelocity();
            // TempNum is overwritten each tick with the index of a touched Water sprite, or a
            // negative value when none is touched.
            TempNum = TestCollisionRect(ParentLayer.m_SpriteCategories.Water);
            if (TempNum >= 0)
            {
                AddSpriteHere(typeof(Explosion), RelativePosition.CenterMiddle, RelativePosition.CenterMiddle);
                Deactivate();
            }
        }
    }
}
