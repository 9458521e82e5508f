using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in a ceiling slope hanging from the top, rising to the right.
    /// </summary>
    [Serializable]
    public class UpCeilingTileShape : TileShape
    {
        private static UpCeilingTileShape m_Value = new UpCeilingTileShape();

        private UpCeilingTileShape()
        {
        }

        public static UpCeilingTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return 0;
        }

        public override int GetBottom(int x, int width, int height)
        {
            return height - x * height / width;
        }
    }
}
