using System;

namespace CleanGame
{
    /// <summary>
    /// A tile of a tileset: the categories it belongs to and the frames it draws now.
    /// </summary>
    public abstract class TileBase
    {
        public abstract bool IsMember(TileCategoryName category);

        /// <summary>
        /// The frame numbers drawn on top of each other for this tile at this moment.
        /// </summary>
        public abstract int[] CurrentFrames { get; }
    }
}
