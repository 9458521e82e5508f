using System;

namespace CleanGame
{
    /// <summary>
    /// The solid part of a tile cell that a Solidity maps a tile category to.
    /// </summary>
    [Serializable]
    public abstract class TileShape
    {
    }
}
