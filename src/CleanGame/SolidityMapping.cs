using System;

namespace CleanGame
{
    /// <summary>
    /// One entry of a Solidity: tiles of this category collide with this shape.
    /// </summary>
    [Serializable]
    public struct SolidityMapping
    {
        public TileCategoryName category;
        public TileShape shape;

        public SolidityMapping(TileCategoryName category, TileShape shape)
        {
            this.category = category;
            this.shape = shape;
        }
    }
}
