using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in the left half of a downhill slope, over the upper half of the cell.
    /// </summary>
    [Serializable]
    public class DownhillLeftTileShape : TileShape
    {
        private static DownhillLeftTileShape m_Value = new DownhillLeftTileShape();

        private DownhillLeftTileShape()
        {
        }

        public static DownhillLeftTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return x * height / (2 * width);
        }
    }
}
