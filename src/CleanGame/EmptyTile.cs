using System;

namespace CleanGame
{
    /// <summary>
    /// The tile that draws nothing and belongs to no category.
    /// </summary>
    public class EmptyTile : TileBase
    {
        private static EmptyTile m_Value = new EmptyTile();
        private static int[] m_NoFrames = new int[0];

        private EmptyTile()
        {
        }

        public static EmptyTile Value
        {
            get { return m_Value; }
        }

        public override bool IsMember(TileCategoryName category)
        {
            return false;
        }

        public override int[] CurrentFrames
        {
            get { return m_NoFrames; }
        }
    }
}
