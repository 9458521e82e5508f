using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in the right half of a downhill slope, over the lower half of the cell.
    /// </summary>
    [Serializable]
    public class DownhillRightTileShape : TileShape
    {
        private static DownhillRightTileShape m_Value = new DownhillRightTileShape();

        private DownhillRightTileShape()
        {
        }

        public static DownhillRightTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return height / 2 + x * height / (2 * width);
        }
    }
}
