/*
 * Bomb sprite that falls under a fixed pull each tick, rides platforms and conveyors and plays one
 * long frame sequence. Once its frame counter reaches the end of that sequence, it spawns an
 * Explosion at its center and deactivates. All instances share one static state table, which the
 * first constructor builds from the display it is given. The dynamic constructor adds the bomb to
 * the layer's sprite list but to no category, so RemoveFromCategories has nothing to undo. Bombot
 * and BotBomber create bombs through AddSpriteHere.
 */
using System;
using System.Drawing;
using System.Media;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using CleanGame;

// Bomb -- a simple example of a bombot's bomb.

namespace Sprites
{
    [Serializable]
    public class Bomb : SpriteBase
    {
        /// <summary>
        /// Shared by every Bomb and null until the first constructor runs InitializeStates; after
        /// that, the display passed to later constructors is not used for it.
        /// </summary>
        private static SpriteState[] m_SpriteStates = null;

        public enum State
        {
            Main
        }

        public Bomb(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        /// <summary>
        /// Run-time constructor: casts the int state to State and adds itself to the layer's sprite
        /// list only when dynamic is true.
        /// </summary>
        public Bomb(LayerBase layer, double x, double y, double dx, double dy, int state, 
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
            }
        }

        /// <summary>
        /// Only index 0 (State.Main) exists, so any other state value fails on the array access.
        /// </summary>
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

        /// <summary>
        /// Bomb has no object parameters, so there is nothing to clear.
        /// </summary>
        public override void ClearParameters()
        {

        }

        public override void RemoveFromCategories()
        {

        }

        private static void InitializeStates(Display disp)
        {
            // The single state gets 72 TileFrame entries in 9 groups of 8, whose first values rise
            // by 3 from 3 to 216.
            m_SpriteStates = new SpriteState[1];

            Frameset frameset = Frameset.GetFrameset("BombFrames", disp); 

            Rectangle boundingRect = new Rectangle(-8, -16, 32, 32);

            // no ani data

            m_SpriteStates[0] = new SpriteState(20, 16, frameset, boundingRect,
                new TileFrame(3, 0), new TileFrame(6, 1), new TileFrame(9, 0), new TileFrame(12, 1),
                new TileFrame(15, 0), new TileFrame(18, 1), new TileFrame(21, 0), new TileFrame(24, 1),

                new TileFrame(27, 2), new TileFrame(30, 3), new TileFrame(33, 2), new TileFrame(36, 3),
                new TileFrame(39, 2), new TileFrame(42, 3), new TileFrame(45, 2), new TileFrame(48, 3),

                new TileFrame(51, 4), new TileFrame(54, 5), new TileFrame(57, 4), new TileFrame(60, 5),
                new TileFrame(63, 4), new TileFrame(66, 5), new TileFrame(69, 4), new TileFrame(72, 5),

                new TileFrame(75, 6), new TileFrame(78, 7), new TileFrame(81, 6), new TileFrame(84, 7),
                new TileFrame(87, 6), new TileFrame(90, 7), new TileFrame(93, 6), new TileFrame(96, 7),

                new TileFrame(99, 8), new TileFrame(102, 9), new TileFrame(105, 8), new TileFrame(108, 9),
                new TileFrame(111, 8), new TileFrame(114, 9), new TileFrame(117, 8), new TileFrame(120, 9),

                new TileFrame(123, 10), new TileFrame(126, 11), new TileFrame(129, 10), new TileFrame(132, 11),
                new TileFrame(135, 10), new TileFrame(138, 11), new TileFrame(141, 10), new TileFrame(144, 11),

                new TileFrame(147, 12), new TileFrame(150, 13), new TileFrame(153, 12), new TileFrame(156, 13),
                new TileFrame(159, 12), new TileFrame(162, 13), new TileFrame(165, 12), new TileFrame(168, 13),

                new TileFrame(171, 14), new TileFrame(174, 15), new TileFrame(177, 14), new TileFrame(180, 15),
                new TileFrame(183, 14), new TileFrame(186, 15), new TileFrame(189, 14), new TileFrame(192, 15),

                new TileFrame(195, 16), new TileFrame(198, 17), new TileFrame(201, 16), new TileFrame(204, 17),
                new TileFrame(207, 16), new TileFrame(210, 17), new TileFrame(213, 16), new TileFrame(216, 17)
                );
        }

        protected override void ExecuteRules()
        {
            // bomb falls
            dy += 0.3;

            // ReactToSolid is called just before MoveByVelocity, so the move uses whatever
            // velocity the preceding steps leave. With dy at -4 from a Bombot throw, the 0.3 added
            // each tick alone would bring dy to zero after about 13 ticks.
            ReactToInertia(100, 95);
            LandDownOnPlatform(ParentLayer.m_SpriteCategories.Platforms);
            LandOnConveyor(1.4);
            Animate(SpriteAnimationType.ByFrame);
            ReactToPlatform();
            ReactToConveyor(1.4);
            ReactToSolid();
            MoveByVelocity();

            // 72 * 3 = 216, the first value of the last TileFrame built in InitializeStates, so
            // the bomb explodes when its frame counter reaches the end of that sequence.
            if (frame >= 72 * 3)
            {
                // Bomb produces an explosion and removes itself
                AddSpriteHere(typeof(Explosion), RelativePosition.CenterMiddle, RelativePosition.CenterMiddle);
                // Deactivate comes after AddSpriteHere, so the explosion is placed from the bomb's
                // final position.
                Deactivate();
            }
        }
    }
}
