using System;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// A plan of a layer: a rectangle and a list of coordinates, with rules that act on the
    /// layer's sprites and tiles, messages, counters and maps.
    /// </summary>
    [Serializable]
    public abstract class PlanBase : GeneralRules
    {
        /// <summary>
        /// A point of a plan, with a third number (the wait at that point along a path).
        /// </summary>
        [Serializable]
        public struct Coordinate
        {
            public int x;
            public int y;
            public int weight;

            public Coordinate(int x, int y, int weight)
            {
                this.x = x;
                this.y = y;
                this.weight = weight;
            }

            public static explicit operator Point(Coordinate coordinate)
            {
                return new Point(coordinate.x, coordinate.y);
            }
        }

        public enum DrawStyle
        {
            RepeatRightToCounter
        }

        public abstract LayerBase ParentLayer { get; }

        public virtual Rectangle PlanRectangle
        {
            get { return Rectangle.Empty; }
        }

        protected abstract Coordinate[] Coordinates { get; }

        public Coordinate this[int index]
        {
            get { return Coordinates[index]; }
        }

        public void ExecuteRules()
        {
            ExecuteRulesInternal();
        }

        public virtual void ExecuteRulesInternal()
        {
        }

        public bool IsSpriteWithin(SpriteBase sprite, RelativePosition position)
        {
            return false;
        }

        public bool IsSpriteTouching(SpriteBase sprite)
        {
            return false;
        }

        public bool WasSpriteTouching(SpriteBase sprite)
        {
            return false;
        }

        public bool IsInputPressed(SpriteBase sprite, SpriteBase.InputBits bits, bool initialOnly)
        {
            return false;
        }

        public bool WasInputPressed(SpriteBase sprite, SpriteBase.InputBits bits)
        {
            return false;
        }

        public void ActivateSprite(SpriteBase sprite)
        {
        }

        public void TransportToPoint(SpriteBase sprite, Point target)
        {
        }

        public void TransportToPlan(SpriteBase sprite, PlanBase plan, RelativePosition alignment)
        {
        }

        public void FollowPath(SpriteBase sprite, ref int coordinateIndex, ref int waitCounter)
        {
        }

        public void ScrollSpriteIntoView(SpriteBase sprite, bool useMargins)
        {
        }

        public void ShowMessage(string message)
        {
        }

        public void SetMessageDismissal(ButtonSpecifier buttons, int player)
        {
        }

        public void SetMessageBackground(KnownColor color, int alpha)
        {
        }

        public bool IsMapFlagOn(int flag)
        {
            return false;
        }

        public void SetMapFlag(int flag, bool value)
        {
        }

        public bool SaveExists(int slot, bool inMemory)
        {
            return false;
        }

        public void LoadGame(int slot, bool inMemory)
        {
        }

        public void DeleteSave(int slot, bool inMemory)
        {
        }

        public void CopyFrom(PlanBase source, RelativePosition alignment)
        {
        }

        public void DrawCounterAsTile(int tile, Counter counter, DrawStyle style)
        {
        }

        public void DrawCounterWithLabel(string label, Counter counter, KnownColor color)
        {
        }

        public void LimitFrameRate(int framesPerSecond)
        {
        }
    }
}
