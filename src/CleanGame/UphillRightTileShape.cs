using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in the right half of an uphill slope, over the upper half of the cell.
    /// </summary>
    [Serializable]
    public class UphillRightTileShape : TileShape
    {
        private static UphillRightTileShape m_Value = new UphillRightTileShape();

        private UphillRightTileShape()
        {
        }

        public static UphillRightTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return height / 2 - (x + 1) * height / (2 * width);
        }
    }
}
