using System;

namespace CleanGame
{
    /// <summary>
    /// Sprite rules that read and change the tiles under and around a sprite.
    /// </summary>
    public abstract partial class SpriteBase
    {
        public bool TouchTiles(TileCategoryName category)
        {
            return false;
        }

        public bool TileCategoryTouched(TileCategoryName category, ref int touchIndex, bool initialOnly)
        {
            return false;
        }

        public int TileTake(int tileValue, Counter counter, int newValue)
        {
            return 0;
        }

        public void TileChangeTouched(int touchIndex, int newValue)
        {
        }

        public void TileAddSprite(int touchIndex, Type spriteType)
        {
        }

        public bool IsOnTile(TileCategoryName category, RelativePosition position)
        {
            return false;
        }

        public bool IsOnTileValue(int tileValue, RelativePosition position)
        {
            return false;
        }

        public bool IsAgainstTile(TileCategoryName category, RelativePosition position, Direction direction)
        {
            return false;
        }

        public void TileSetValue(int tileValue, RelativePosition position)
        {
        }
    }
}
