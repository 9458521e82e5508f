using System;

namespace CleanGame
{
    /// <summary>
    /// The categories a tile can belong to. None is the category of the plainly solid tiles.
    /// </summary>
    public enum TileCategoryName
    {
        None,
        Uphill,
        Downhill,
        HalfUpLeft,
        HalfUpRight,
        HalfDownLeft,
        HalfDownRight,
        TopSolid,
        TopSolidClimbing,
        TopSolidMid,
        UpCeiling,
        DownCeiling,
        Climbable,
        Touchable,
        Perilous,
        InstantDeath,
        PlayerMeltable,
        Faucet,
        Checkpoint,
        AffectBots,
        Biohazard,
        WormDiggable,
        Ignitable,
        Igniting,
        ConveyorRight,
        ConveyorLeft
    }
}
