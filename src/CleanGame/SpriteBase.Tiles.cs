using System;
using System.Collections.Generic;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// Sprite rules that read and change the tiles under and around a sprite.
    /// </summary>
    public abstract partial class SpriteBase
    {
        /// <summary>
        /// A tile TouchTiles recorded: its cell, whether it was not touched the frame before, and
        /// whether a rule has handled it this frame.
        /// </summary>
        [Serializable]
        private class TileTouch
        {
            public int Column;
            public int Row;
            public bool IsNew;
            public bool Handled;
        }

        private List<TileTouch> m_TouchedTiles = new List<TileTouch>();

        /// <summary>
        /// Records the tiles of the category that the solid box overlaps or lies against (one
        /// pixel beyond each side); true if any.
        /// </summary>
        public bool TouchTiles(TileCategoryName category)
        {
            List<TileTouch> last = m_TouchedTiles;
            m_TouchedTiles = new List<TileTouch>();
            Rectangle wide = Rectangle.Inflate(SolidRectangle, 1, 0);
            Rectangle tall = Rectangle.Inflate(SolidRectangle, 0, 1);
            Point first = CellAt(new Point(wide.Left, tall.Top));
            Point end = CellAt(new Point(wide.Right - 1, tall.Bottom - 1));
            for (int row = first.Y; row <= end.Y; row++)
            {
                for (int column = first.X; column <= end.X; column++)
                {
                    Rectangle cell = CellRectangle(column, row);
                    if ((cell.IntersectsWith(wide) || cell.IntersectsWith(tall)) && layer.GetTileBase(column, row).IsMember(category))
                    {
                        TileTouch touch = new TileTouch();
                        touch.Column = column;
                        touch.Row = row;
                        touch.IsNew = !last.Exists(t => t.Column == touch.Column && t.Row == touch.Row);
                        m_TouchedTiles.Add(touch);
                    }
                }
            }
            return m_TouchedTiles.Count > 0;
        }

        /// <summary>
        /// Finds the next recorded tile of the category not yet handled (with initialOnly, only a
        /// newly touched one), marks it handled and puts its index in touchIndex.
        /// </summary>
        public bool TileCategoryTouched(TileCategoryName category, ref int touchIndex, bool initialOnly)
        {
            return NextTouchedTile(touch => layer.GetTileBase(touch.Column, touch.Row).IsMember(category), ref touchIndex, initialOnly);
        }

        /// <summary>
        /// Finds the next recorded tile that matches and is not yet handled (with initialOnly, only
        /// a newly touched one), marks it handled and puts its index in touchIndex.
        /// </summary>
        private bool NextTouchedTile(Predicate<TileTouch> matches, ref int touchIndex, bool initialOnly)
        {
            for (int i = 0; i < m_TouchedTiles.Count; i++)
            {
                TileTouch touch = m_TouchedTiles[i];
                if (!touch.Handled && (touch.IsNew || !initialOnly) && matches(touch))
                {
                    touch.Handled = true;
                    touchIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each recorded tile of that value becomes newValue and adds 1 to the counter; returns
        /// how many were taken.
        /// </summary>
        public int TileTake(int tileValue, Counter counter, int newValue)
        {
            int taken = 0;
            foreach (TileTouch touch in m_TouchedTiles)
            {
                if (layer.GetTile(touch.Column, touch.Row) == tileValue)
                {
                    layer.SetTile(touch.Column, touch.Row, newValue);
                    counter.CurrentValue += 1;
                    taken++;
                }
            }
            return taken;
        }

        public void TileChangeTouched(int touchIndex, int newValue)
        {
            TileTouch touch = m_TouchedTiles[touchIndex];
            layer.SetTile(touch.Column, touch.Row, newValue);
        }

        /// <summary>
        /// Adds a sprite centred on a recorded tile's cell, or hanging under it when the tile is
        /// solid to this sprite (a faucet drips out of its bottom).
        /// </summary>
        public void TileAddSprite(int touchIndex, Type spriteType)
        {
            TileTouch touch = m_TouchedTiles[touchIndex];
            Rectangle cell = CellRectangle(touch.Column, touch.Row);
            if (m_Solidity.GetCurrentTileShape(layer.GetTileBase(touch.Column, touch.Row)) == EmptyTileShape.Value)
                AddSprite(spriteType, GetRelativePosition(cell, RelativePosition.CenterMiddle), RelativePosition.CenterMiddle);
            else
                AddSprite(spriteType, new Point(cell.Left + cell.Width / 2, cell.Bottom), RelativePosition.TopCenter);
        }

        public bool IsOnTile(TileCategoryName category, RelativePosition position)
        {
            Point cell = CellAt(GetRelativePosition(position));
            return layer.GetTileBase(cell.X, cell.Y).IsMember(category);
        }

        public bool IsOnTileValue(int tileValue, RelativePosition position)
        {
            Point cell = CellAt(GetRelativePosition(position));
            return layer.GetTile(cell.X, cell.Y) == tileValue;
        }

        /// <summary>
        /// Whether the tile one pixel beyond that point in that direction is of the category.
        /// </summary>
        public bool IsAgainstTile(TileCategoryName category, RelativePosition position, Direction direction)
        {
            Point cell = CellAgainst(position, direction);
            return layer.GetTileBase(cell.X, cell.Y).IsMember(category);
        }

        public void TileSetValue(int tileValue, RelativePosition position)
        {
            Point cell = CellAt(GetRelativePosition(position));
            layer.SetTile(cell.X, cell.Y, tileValue);
        }

        /// <summary>
        /// The cell one pixel beyond that point of the sprite in that direction.
        /// </summary>
        private Point CellAgainst(RelativePosition position, Direction direction)
        {
            Point point = GetRelativePosition(position);
            switch (direction)
            {
                case Direction.Up:
                    point.Y--;
                    break;
                case Direction.Right:
                    point.X++;
                    break;
                case Direction.Down:
                    point.Y++;
                    break;
                default:
                    point.X--;
                    break;
            }
            return CellAt(point);
        }

        /// <summary>
        /// The column and row of the cell holding a point of the layer.
        /// </summary>
        private Point CellAt(Point point)
        {
            return new Point(FloorDivide(point.X, layer.Tileset.TileWidth), FloorDivide(point.Y, layer.Tileset.TileHeight));
        }

        private Rectangle CellRectangle(int column, int row)
        {
            int width = layer.Tileset.TileWidth;
            int height = layer.Tileset.TileHeight;
            return new Rectangle(column * width, row * height, width, height);
        }
    }
}
