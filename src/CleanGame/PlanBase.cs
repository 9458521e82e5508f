using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;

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

        private static Stopwatch m_Clock = Stopwatch.StartNew();
        private static long m_NextFrame;

        /// <summary>
        /// The sprites touching the plan at the last test, and at the test before.
        /// </summary>
        private List<SpriteBase> m_Touching = new List<SpriteBase>();
        private List<SpriteBase> m_WasTouching = new List<SpriteBase>();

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

        /// <summary>
        /// True when that point of the sprite's solid box lies in the plan rectangle.
        /// </summary>
        public bool IsSpriteWithin(SpriteBase sprite, RelativePosition position)
        {
            return PlanRectangle.Contains(sprite.GetRelativePosition(position));
        }

        /// <summary>
        /// True when the sprite's solid box overlaps the plan rectangle. The plan keeps the
        /// answer, so the next test can tell whether the sprite was touching before.
        /// </summary>
        public bool IsSpriteTouching(SpriteBase sprite)
        {
            m_WasTouching.Remove(sprite);
            if (m_Touching.Remove(sprite))
                m_WasTouching.Add(sprite);
            bool touching = sprite.SolidRectangle.IntersectsWith(PlanRectangle);
            if (touching)
                m_Touching.Add(sprite);
            return touching;
        }

        /// <summary>
        /// Whether the sprite touched the plan at the test before this frame's.
        /// </summary>
        public bool WasSpriteTouching(SpriteBase sprite)
        {
            return m_WasTouching.Contains(sprite);
        }

        /// <summary>
        /// Any of the bits is pressed in the sprite's inputs; with initialOnly, only one that was
        /// not pressed the frame before.
        /// </summary>
        public bool IsInputPressed(SpriteBase sprite, SpriteBase.InputBits bits, bool initialOnly)
        {
            if (initialOnly)
                bits &= ~sprite.m_OldInputs;
            return (sprite.m_Inputs & bits) != 0;
        }

        public bool WasInputPressed(SpriteBase sprite, SpriteBase.InputBits bits)
        {
            return (sprite.m_OldInputs & bits) != 0;
        }

        public void ActivateSprite(SpriteBase sprite)
        {
            sprite.isActive = true;
        }

        /// <summary>
        /// Puts the sprite's top-left at the point.
        /// </summary>
        public void TransportToPoint(SpriteBase sprite, Point target)
        {
            sprite.x = target.X;
            sprite.y = target.Y;
        }

        /// <summary>
        /// Moves the sprite so that point of it lies on the same point of the plan's rectangle.
        /// </summary>
        public void TransportToPlan(SpriteBase sprite, PlanBase plan, RelativePosition alignment)
        {
            Point target = SpriteBase.GetRelativePosition(plan.PlanRectangle, alignment);
            Point current = sprite.GetRelativePosition(alignment);
            sprite.x += target.X - current.X;
            sprite.y += target.Y - current.Y;
        }

        /// <summary>
        /// Steers the sprite toward the coordinate at the index by its velocity (its own rules
        /// cap and apply it). There it waits the coordinate's third number in frames, then goes
        /// on to the next coordinate, after the last to the first.
        /// </summary>
        public void FollowPath(SpriteBase sprite, ref int coordinateIndex, ref int waitCounter)
        {
            Coordinate target = Coordinates[coordinateIndex];
            if (Math.Abs(target.x - sprite.x) < 0.5 && Math.Abs(target.y - sprite.y) < 0.5)
            {
                sprite.x = target.x;
                sprite.y = target.y;
                if (waitCounter < target.weight)
                {
                    waitCounter++;
                    sprite.dx = 0;
                    sprite.dy = 0;
                    return;
                }
                waitCounter = 0;
                coordinateIndex = (coordinateIndex + 1) % Coordinates.Length;
                target = Coordinates[coordinateIndex];
            }
            sprite.dx = target.x - sprite.x;
            sprite.dy = target.y - sprite.y;
        }

        public void ScrollSpriteIntoView(SpriteBase sprite, bool useMargins)
        {
            sprite.ScrollSpriteIntoView(useMargins);
        }

        public void ShowMessage(string message)
        {
            Project.GameWindow.ShowMessage(message);
        }

        public void SetMessageDismissal(ButtonSpecifier buttons, int player)
        {
            Project.GameWindow.SetMessageDismissal(buttons, player);
        }

        public void SetMessageBackground(KnownColor color, int alpha)
        {
            Project.GameWindow.SetMessageBackground(color, alpha);
        }

        public bool IsMapFlagOn(int flag)
        {
            return ParentLayer.ParentMap.IsFlagOn(flag);
        }

        public void SetMapFlag(int flag, bool value)
        {
            ParentLayer.ParentMap.SetFlag(flag, value);
        }

        public bool SaveExists(int slot, bool inMemory)
        {
            return Project.GameWindow.SaveExists(slot, inMemory);
        }

        public void LoadGame(int slot, bool inMemory)
        {
            Project.GameWindow.LoadGame(slot, inMemory);
        }

        public void DeleteSave(int slot, bool inMemory)
        {
            Project.GameWindow.DeleteSave(slot, inMemory);
        }

        /// <summary>
        /// Copies the tiles under the source plan's rectangle into this plan's rectangle, the two
        /// rectangles lined up at that point.
        /// </summary>
        public void CopyFrom(PlanBase source, RelativePosition alignment)
        {
            Rectangle rect = PlanRectangle;
            Point from = SpriteBase.GetRelativePosition(source.PlanRectangle, alignment);
            Point to = SpriteBase.GetRelativePosition(rect, alignment);
            int width = ParentLayer.Tileset.TileWidth;
            int height = ParentLayer.Tileset.TileHeight;
            for (int y = rect.Top; y < rect.Bottom; y += height)
            {
                for (int x = rect.Left; x < rect.Right; x += width)
                    ParentLayer.SetTile(x / width, y / height, source.ParentLayer.GetTile((x + from.X - to.X) / width, (y + from.Y - to.Y) / height));
            }
        }

        /// <summary>
        /// Fills the plan rectangle's cells left to right from the top-left: the tile once per
        /// counter unit, tile 0 in the rest.
        /// </summary>
        public void DrawCounterAsTile(int tile, Counter counter, DrawStyle style)
        {
            Rectangle rect = PlanRectangle;
            int width = ParentLayer.Tileset.TileWidth;
            int height = ParentLayer.Tileset.TileHeight;
            int count = counter.CurrentValue;
            for (int y = rect.Top; y < rect.Bottom; y += height)
            {
                for (int x = rect.Left; x < rect.Right; x += width)
                    ParentLayer.SetTile(x / width, y / height, count-- > 0 ? tile : 0);
            }
        }

        /// <summary>
        /// Writes the label and the counter's value at the plan rectangle's top-left.
        /// </summary>
        public void DrawCounterWithLabel(string label, Counter counter, KnownColor color)
        {
            ParentLayer.DrawText(label + counter.CurrentValue, PlanRectangle.Location, Color.FromKnownColor(color));
        }

        /// <summary>
        /// Waits until a frame's time at that rate has passed since the last frame.
        /// </summary>
        public void LimitFrameRate(int framesPerSecond)
        {
            long now = m_Clock.ElapsedTicks;
            if (now < m_NextFrame)
                Thread.Sleep((int)Math.Ceiling((m_NextFrame - now) * 1000.0 / Stopwatch.Frequency));
            m_NextFrame = Math.Max(now, m_NextFrame) + Stopwatch.Frequency / framesPerSecond;
        }
    }
}
