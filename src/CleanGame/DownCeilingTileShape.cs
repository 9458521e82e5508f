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
    }
}
