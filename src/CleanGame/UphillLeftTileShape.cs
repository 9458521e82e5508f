using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in the left half of an uphill slope, over the lower half of the cell.
    /// </summary>
    [Serializable]
    public class UphillLeftTileShape : TileShape
    {
        private static UphillLeftTileShape m_Value = new UphillLeftTileShape();

        private UphillLeftTileShape()
        {
        }

        public static UphillLeftTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return height - (x + 1) * height / (2 * width);
        }
    }
}
