using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in a slope rising from the bottom-left to the top-right corner.
    /// </summary>
    [Serializable]
    public class UphillTileShape : TileShape
    {
        private static UphillTileShape m_Value = new UphillTileShape();

        private UphillTileShape()
        {
        }

        public static UphillTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return height - (x + 1) * height / width;
        }
    }
}
