using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in the cell's top edge, solid only to a sprite landing on it from above.
    /// </summary>
    [Serializable]
    public class TopSolidTileShape : TileShape
    {
        private static TopSolidTileShape m_Value = new TopSolidTileShape();

        private TopSolidTileShape()
        {
        }

        public static TopSolidTileShape Value
        {
            get { return m_Value; }
        }

        public override int GetTop(int x, int width, int height)
        {
            return 0;
        }

        public override int GetBottom(int x, int width, int height)
        {
            return 1;
        }

        public override bool OnlyFromAbove
        {
            get { return true; }
        }
    }
}
