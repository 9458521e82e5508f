using System;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// Tile rules the creatures need beyond the others: fire and blasts sort the tiles they touch
    /// by number, and the worm digs the tile in its way.
    /// </summary>
    public abstract partial class SpriteBase
    {
        /// <summary>
        /// Like TileCategoryTouched, for the recorded tiles that now hold that tile number.
        /// </summary>
        public bool TileValueTouched(int tileValue, ref int touchIndex, bool initialOnly)
        {
            for (int i = 0; i < m_TouchedTiles.Count; i++)
            {
                TileTouch touch = m_TouchedTiles[i];
                if (!touch.Handled && (touch.IsNew || !initialOnly) && layer.GetTile(touch.Column, touch.Row) == tileValue)
                {
                    touch.Handled = true;
                    touchIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the tile just beyond that point of the sprite in that direction (the tile
        /// IsAgainstTile reads).
        /// </summary>
        public void TileSetAgainst(int tileValue, RelativePosition position, Direction direction)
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
                case Direction.Left:
                    point.X--;
                    break;
            }
            Point cell = CellAt(point);
            layer.SetTile(cell.X, cell.Y, tileValue);
        }
    }
}
