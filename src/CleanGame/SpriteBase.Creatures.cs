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
            int column = (int)Math.Floor((double)point.X / ParentLayer.Tileset.TileWidth);
            int row = (int)Math.Floor((double)point.Y / ParentLayer.Tileset.TileHeight);
            ParentLayer.SetTile(column, row, tileValue);
        }
    }
}
