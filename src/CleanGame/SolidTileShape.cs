/*
 * A single shared instance, reached through Value, stands for cells that are solid from their top
 * edge.
 */
using System;

namespace CleanGame
{
    /// <summary>
    /// Solid in the whole cell.
    /// </summary>
    [Serializable]
    public class SolidTileShape : TileShape
    {
        private static SolidTileShape m_Value = new SolidTileShape();

        private SolidTileShape()
        {
        }

        public static SolidTileShape Value
        {
            get { return m_Value; }
        }

        /// <summary>
        /// Solid from row 0 in every pixel column.
        /// </summary>
        public override int GetTop(int x, int width, int height)
        {
            return 0;
        }
    }
}
