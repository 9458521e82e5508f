/*
 * Gives one shared passable shape through Value, as the constructor is private.
 */
using System;

namespace CleanGame
{
    /// <summary>
    /// Solid nowhere: the cell is passable.
    /// </summary>
    [Serializable]
    public class EmptyTileShape : TileShape
    {
        private static EmptyTileShape m_Value = new EmptyTileShape();

        private EmptyTileShape()
        {
        }

        public static EmptyTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            // A top at the cell's full height in every column is how the shape stays solid
            // nowhere.
            return height;
        }
    }
}
