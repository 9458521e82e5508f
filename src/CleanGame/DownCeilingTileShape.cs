using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in a ceiling slope hanging from the top, falling to the right.
    /// </summary>
    [Serializable]
    public class DownCeilingTileShape : TileShape
    {
        private static DownCeilingTileShape m_Value = new DownCeilingTileShape();

        private DownCeilingTileShape()
        {
        }

        public static DownCeilingTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return 0;
        }

        public override int GetBottom(int x, int width, int height)
        {
            return (x + 1) * height / width;
        }
    }
}
