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
            return NextTouchedTile(touch => layer.GetTile(touch.Column, touch.Row) == tileValue, ref touchIndex, initialOnly);
        }

        /// <summary>
        /// Sets the tile just beyond that point of the sprite in that direction (the tile
        /// IsAgainstTile reads).
        /// </summary>
        public void TileSetAgainst(int tileValue, RelativePosition position, Direction direction)
        {
            Point cell = CellAgainst(position, direction);
            layer.SetTile(cell.X, cell.Y, tileValue);
        }
    }
}
