using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in a slope falling from the top-left to the bottom-right corner.
    /// </summary>
    [Serializable]
    public class DownhillTileShape : TileShape
    {
        private static DownhillTileShape m_Value = new DownhillTileShape();

        private DownhillTileShape()
        {
        }

        public static DownhillTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return x * height / width;
        }
    }
}
