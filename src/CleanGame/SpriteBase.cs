using System;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// A sprite on a layer. x and y are the top-left of its solid box (SolidWidth x SolidHeight),
    /// dx and dy its velocity in pixels per frame. Its rules are the methods of this class that
    /// the sprite classes call from ExecuteRules.
    /// </summary>
    [Serializable]
    public abstract partial class SpriteBase : GeneralRules
    {
        [Flags]
        public enum InputBits
        {
            Up = 1,
            Right = 2,
            Down = 4,
            Left = 8,
            Button1 = 16,
            Button2 = 32,
            Button3 = 64,
            Button4 = 128
        }

        public enum Direction
        {
            Up,
            Right,
            Down,
            Left
        }

        public enum SpriteAnimationType
        {
            ByFrame,
            ByHorizontalVelocity,
            ByVectorVelocity
        }

        public double x;
        public double y;
        public double dx;
        public double dy;
        public int state;
        public int frame;
        public bool isActive;
        public LayerBase layer;
        public int color;
        private int m_ModulateAlpha = 255;
        protected Solidity m_Solidity;

        /// <summary>
        /// This frame's and last frame's inputs.
        /// </summary>
        internal InputBits m_Inputs;
        internal InputBits m_OldInputs;

        /// <summary>
        /// The sprite this one rides on or is attached to, if any.
        /// </summary>
        protected SpriteBase m_Platform;

        /// <summary>
        /// 1 or -1 while the sprite stands on a conveyor running right or left, else 0.
        /// </summary>
        private int m_Conveyor;

        /// <summary>
        /// True for a sprite added at run time, which leaves its layer when deactivated.
        /// </summary>
        protected internal bool m_IsDynamic;

        protected SpriteBase(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Solidity solidity, int color)
        {
            this.layer = layer;
            this.x = x;
            this.y = y;
            this.dx = dx;
            this.dy = dy;
            this.state = state;
            this.frame = frame;
            this.isActive = active;
            this.m_Solidity = solidity;
            this.color = color;
        }

        public LayerBase ParentLayer
        {
            get { return layer; }
        }

        public int PixelX
        {
            get { return (int)Math.Floor(x); }
        }

        public int PixelY
        {
            get { return (int)Math.Floor(y); }
        }

        /// <summary>
        /// The opacity the sprite is drawn with: 255 is opaque.
        /// </summary>
        public int ModulateAlpha
        {
            get { return m_ModulateAlpha; }
            set { m_ModulateAlpha = value; }
        }

        public abstract SpriteState this[int state] { get; }

        public abstract int SolidWidth { get; }

        public abstract int SolidHeight { get; }

        public abstract void ClearParameters();

        public abstract void RemoveFromCategories();

        protected abstract void ExecuteRules();

        /// <summary>
        /// Runs the sprite's rules for one frame; this frame's inputs become last frame's first.
        /// </summary>
        public void ProcessRules()
        {
            m_OldInputs = m_Inputs;
            ExecuteRules();
        }

        /// <summary>
        /// The solid box in layer coordinates.
        /// </summary>
        public Rectangle SolidRectangle
        {
            get { return new Rectangle(PixelX, PixelY, SolidWidth, SolidHeight); }
        }

        /// <summary>
        /// A point of the solid box in layer coordinates.
        /// </summary>
        public Point GetRelativePosition(RelativePosition position)
        {
            return GetRelativePosition(SolidRectangle, position);
        }

        /// <summary>
        /// A point of a rectangle: its left, centre or right column and top, middle or bottom row.
        /// </summary>
        public static Point GetRelativePosition(Rectangle rect, RelativePosition position)
        {
            int px = rect.Left;
            int py = rect.Top;
            switch (position)
            {
                case RelativePosition.TopCenter:
                case RelativePosition.CenterMiddle:
                case RelativePosition.BottomCenter:
                    px = rect.Left + rect.Width / 2;
                    break;
                case RelativePosition.TopRight:
                case RelativePosition.RightMiddle:
                case RelativePosition.BottomRight:
                    px = rect.Right - 1;
                    break;
            }
            switch (position)
            {
                case RelativePosition.LeftMiddle:
                case RelativePosition.CenterMiddle:
                case RelativePosition.RightMiddle:
                    py = rect.Top + rect.Height / 2;
                    break;
                case RelativePosition.BottomLeft:
                case RelativePosition.BottomCenter:
                case RelativePosition.BottomRight:
                    py = rect.Bottom - 1;
                    break;
            }
            return new Point(px, py);
        }

        /// <summary>
        /// The rectangle the current frame is drawn in, in layer coordinates.
        /// </summary>
        public Rectangle DrawnRectangle
        {
            get
            {
                Rectangle bounds = this[state].Bounds;
                return new Rectangle(PixelX + bounds.X, PixelY + bounds.Y, bounds.Width, bounds.Height);
            }
        }

        /// <summary>
        /// Draws the current frame, its layer's origin at offset.
        /// </summary>
        public void Draw(Graphics g, Point offset)
        {
            SpriteState spriteState = this[state];
            Rectangle dest = DrawnRectangle;
            dest.Offset(offset);
            foreach (int f in spriteState.GetFrame(frame).Frames)
                spriteState.Frameset.Draw(g, f, dest, color, m_ModulateAlpha);
        }
    }
}
