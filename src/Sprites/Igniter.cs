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

        public int BecomeFire;
        public int TorchIndex;

        public enum State
        {
            Burning,
            Left,
            Right
        }

        public Igniter(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color, int BecomeFire, int TorchIndex)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.BecomeFire = BecomeFire;
            this.TorchIndex = TorchIndex;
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
            TorchIndex = 0;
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
            m_SpriteStates[0] = new SpriteState(32, 32, frameset, bounds, new TileFrame(1, 0));
            m_SpriteStates[1] = new SpriteState(32, 32, frameset, bounds, new TileFrame(1, 1));
            m_SpriteStates[2] = new SpriteState(32, 32, frameset, bounds, new TileFrame(1, 2));
        }

        protected override void ExecuteRules()
        {
        }
    }
}
