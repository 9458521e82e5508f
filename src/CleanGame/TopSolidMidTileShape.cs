using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in the cell's middle line, solid only to a sprite landing on it from above.
    /// </summary>
    [Serializable]
    public class TopSolidMidTileShape : TileShape
    {
        private static TopSolidMidTileShape m_Value = new TopSolidMidTileShape();

        private TopSolidMidTileShape()
        {
        }

        public static TopSolidMidTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return height / 2;
        }

        public override int GetBottom(int x, int width, int height)
        {
            return height / 2 + 1;
        }

        public override bool OnlyFromAbove
        {
            get { return true; }
        }
    }
}
