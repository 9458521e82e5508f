using System;

namespace CleanGame
{
    /// <summary>
    /// The solid part of a tile cell that a Solidity maps a tile category to, given column by
    /// column: in pixel column x of a width x height cell the rows from GetTop to GetBottom are
    /// solid. Shapes are saved with the sprites' Solidity, so they are told apart by these members,
    /// never by reference.
    /// </summary>
    [Serializable]
    public abstract class TileShape
    {
        /// <summary>
        /// The first solid row of pixel column x.
        /// </summary>
        public abstract int GetTop(int x, int width, int height);

        /// <summary>
        /// The row after the last solid row of pixel column x.
        /// </summary>
        public virtual int GetBottom(int x, int width, int height)
        {
            return height;
        }

        /// <summary>
        /// True when the shape stops only a sprite coming down onto it from above.
        /// </summary>
        public virtual bool OnlyFromAbove
        {
            get { return false; }
        }
    }
}
