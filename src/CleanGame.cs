/*
 * Builds one game level and the shared lookup objects it relies on. TilesetRef turns a stored
 * index back into one of the shared Tileset instances during deserialization. Solidity resolves a
 * tile's collision shape by taking the first mapping whose category the tile belongs to.
 * Level_1_Map creates a background layer with a zero scroll rate and a main layer, draws them in
 * that order and scrolls only the main one within fixed limits. The main layer constructs its
 * sprites, two plans that move its platforms along paths, and the category groups built over those
 * sprites; on each rule pass it runs the plans before ProcessSprites.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Drawing;
using CleanGame;
using RuleType = System.Collections.Generic.IList<short[]>;

/// <summary>
/// Read back in place of a Tileset. The deserialization constructor turns the stored index into one
/// of the shared static tilesets, and GetRealObject hands that instance to the formatter, so a
/// deserialized reference points at the shared object rather than a new one.
/// </summary>
[Serializable]
public class TilesetRef : IObjectReference, System.Runtime.Serialization.ISerializable
{
    private Tileset m_Tileset;

    private TilesetRef(SerializationInfo info, StreamingContext context)
    {
        // Indexes 0 through 4 select the five listed tilesets. Any other value falls to default
        // and leaves m_Tileset null, so GetRealObject then yields null for that reference.
        int type = info.GetInt32("TilesetIndex");
        switch (type)
        {
        case 0:
            m_Tileset = Tileset.CoolText;
            break;
        case 1:
            m_Tileset = Tileset.FireText;
            break;
        case 2:
            m_Tileset = Tileset.MainTiles;
            break;
        case 3:
            m_Tileset = Tileset.WorldMapTiles;
            break;
        case 4:
            m_Tileset = Tileset.UsableInventory;
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Writing a TilesetRef itself throws, so this class can only take part on the reading side.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        throw new NotImplementedException("Unexpected serialization call");
    }

    #region IObjectReference Members

    /// <summary>
    /// The formatter calls this after construction, and the returned tileset replaces this
    /// TilesetRef wherever it was referenced in the object graph.
    /// </summary>
    public object GetRealObject(StreamingContext context)
    {
        return m_Tileset;
    }

    #endregion
}

/// <summary>
/// Holds an ordered list of category-to-shape mappings. The private constructor leaves the static
/// constructor as the only place instances are made, and it makes exactly three, exposed through
/// the static properties below.
/// </summary>
[Serializable]
public class Solidity
{
    private static Solidity m_UndefinedSolidity;
    private static Solidity m_Climbing_solidity;
    private static Solidity m_Standard;
    /// <summary>
    /// Order matters here: GetCurrentTileShape returns the shape of the first mapping whose
    /// category the tile belongs to.
    /// </summary>
    SolidityMapping[] m_mappings;

    private Solidity(SolidityMapping[] mappings)
    {
        m_mappings = mappings;
    }

    public static Solidity UndefinedSolidity
    {
        get { return m_UndefinedSolidity; }
    }

    public static Solidity Climbing_solidity
    {
        get { return Solidity.m_Climbing_solidity; }
    }

    public static Solidity Standard
    {
        get { return Solidity.m_Standard; }
    }

    /// <summary>
    /// Walks the mappings in order and stops at the first match. Under Standard, a tile in both
    /// Uphill and TopSolid gets UphillTileShape because Uphill comes earlier. If nothing matches,
    /// or the list is empty, the result is EmptyTileShape.
    /// </summary>
    public TileShape GetCurrentTileShape(TileBase tile)
    {
        for (int i = 0; i < m_mappings.Length; i++)
        {
            if (tile.IsMember(m_mappings[i].category))
                return m_mappings[i].shape;
        }
        return EmptyTileShape.Value;
    }
    /// <summary>
    /// Runs once, before any Solidity member is first used, so the three static properties are
    /// filled before anyone reads them.
    /// </summary>
    static Solidity()
    {
        // This instance has no mappings at all, so every tile resolves to EmptyTileShape. The
        // level's two platforms and its energy source are given this one.
        m_UndefinedSolidity = new Solidity(new SolidityMapping[] { });
        // The first seven entries match Standard. The eighth uses TopSolidClimbing instead of
        // TopSolid, and TopSolidMid and the two ceiling categories are absent. Tiles only in those
        // categories therefore resolve to EmptyTileShape here.
        m_Climbing_solidity = new Solidity( 

            new SolidityMapping[]
            {
                new SolidityMapping(TileCategoryName.None, SolidTileShape.Value ), 

                new SolidityMapping(TileCategoryName.Uphill, UphillTileShape.Value ), 

                new SolidityMapping(TileCategoryName.Downhill, DownhillTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfUpLeft, UphillLeftTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfUpRight, UphillRightTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfDownLeft, DownhillLeftTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfDownRight, DownhillRightTileShape.Value ), 

                new SolidityMapping(TileCategoryName.TopSolidClimbing, TopSolidTileShape.Value ), 

            } 

        );

        // None, the category of the plainly solid tiles, is listed first, so a tile that is also
        // in a slope or top-solid category still collides as fully solid.
        m_Standard = new Solidity( 

            new SolidityMapping[]
            {
                new SolidityMapping(TileCategoryName.None, SolidTileShape.Value ), 

                new SolidityMapping(TileCategoryName.Uphill, UphillTileShape.Value ), 

                new SolidityMapping(TileCategoryName.Downhill, DownhillTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfUpLeft, UphillLeftTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfUpRight, UphillRightTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfDownLeft, DownhillLeftTileShape.Value ), 

                new SolidityMapping(TileCategoryName.HalfDownRight, DownhillRightTileShape.Value ), 

                new SolidityMapping(TileCategoryName.TopSolid, TopSolidTileShape.Value ), 

                new SolidityMapping(TileCategoryName.TopSolidMid, TopSolidMidTileShape.Value ), 

                new SolidityMapping(TileCategoryName.UpCeiling, UpCeilingTileShape.Value ), 

                new SolidityMapping(TileCategoryName.DownCeiling, DownCeilingTileShape.Value ) 

            } 

        );
    }
}

/// <summary>
/// Each property creates an empty collection the first time it is read and returns that same object
/// afterwards, so the base getters never return null. A layer with no sprites of a kind still
/// answers with an empty set. The properties are virtual so a layer-specific subclass can return
/// its own prebuilt collections instead.
/// </summary>
[Serializable]
public class LayerSpriteCategoriesBase 
{
    /// <summary>
    /// These fields are private, so a subclass cannot fill them. To supply members it must override
    /// the property and keep its own storage.
    /// </summary>
    private SpriteCollection m_Platforms = null;
    private SpriteCollection m_Pusher = null;
    private SpriteCollection m_Pushback = null;
    private SpriteCollection m_Enemies = null;
    private SpriteCollection m_Water = null;
    private SpriteCollection m_Igniters = null;
    private SpriteCollection m_Player = null;
    private SpriteCollection m_Web = null;
    private SpriteCollection m_NeedsPower = null;
    private SpriteCollection m_BotEnergies = null;
    private SpriteCollection m_Bot = null;
    private SpriteCollection m_BotCenter = null;
    private SpriteCollection m_BotEnergySources = null;
    private SpriteCollection m_BotBombs = null;
    private SpriteCollection m_ThrownTorch = null;

    public virtual SpriteCollection Platforms
    {
        get
        {
            if (m_Platforms == null) { m_Platforms = new SpriteCollection(new SpriteBase[] { }); }
            return m_Platforms;
        }
    }

    public virtual SpriteCollection Pusher
    {
        get
        {
            if (m_Pusher == null) { m_Pusher = new SpriteCollection(new SpriteBase[] { }); }
            return m_Pusher;
        }
    }

    public virtual SpriteCollection Pushback
    {
        get
        {
            if (m_Pushback == null) { m_Pushback = new SpriteCollection(new SpriteBase[] { }); }
            return m_Pushback;
        }
    }

    public virtual SpriteCollection Enemies
    {
        get
        {
            if (m_Enemies == null) { m_Enemies = new SpriteCollection(new SpriteBase[] { }); }
            return m_Enemies;
        }
    }

    public virtual SpriteCollection Water
    {
        get
        {
            if (m_Water == null) { m_Water = new SpriteCollection(new SpriteBase[] { }); }
            return m_Water;
        }
    }

    public virtual SpriteCollection Igniters
    {
        get
        {
            if (m_Igniters == null) { m_Igniters = new SpriteCollection(new SpriteBase[] { }); }
            return m_Igniters;
        }
    }

    public virtual SpriteCollection Player
    {
        get
        {
            if (m_Player == null) { m_Player = new SpriteCollection(new SpriteBase[] { }); }
            return m_Player;
        }
    }

    public virtual SpriteCollection Web
    {
        get
        {
            if (m_Web == null) { m_Web = new SpriteCollection(new SpriteBase[] { }); }
            return m_Web;
        }
    }

    public virtual SpriteCollection NeedsPower
    {
        get
        {
            if (m_NeedsPower == null) { m_NeedsPower = new SpriteCollection(new SpriteBase[] { }); }
            return m_NeedsPower;
        }
    }

    public virtual SpriteCollection BotEnergies
    {
        get
        {
            if (m_BotEnergies == null) { m_BotEnergies = new SpriteCollection(new SpriteBase[] { }); }
            return m_BotEnergies;
        }
    }

    public virtual SpriteCollection Bot
    {
        get
        {
            if (m_Bot == null) { m_Bot = new SpriteCollection(new SpriteBase[] { }); }
            return m_Bot;
        }
    }

    public virtual SpriteCollection BotCenter
    {
        get
        {
            if (m_BotCenter == null) { m_BotCenter = new SpriteCollection(new SpriteBase[] { }); }
            return m_BotCenter;
        }
    }

    public virtual SpriteCollection BotEnergySources
    {
        get
        {
            if (m_BotEnergySources == null) { m_BotEnergySources = new SpriteCollection(new SpriteBase[] { }); }
            return m_BotEnergySources;
        }
    }

    public virtual SpriteCollection BotBombs
    {
        get
        {
            if (m_BotBombs == null) { m_BotBombs = new SpriteCollection(new SpriteBase[] { }); }
            return m_BotBombs;
        }
    }

    public virtual SpriteCollection ThrownTorch
    {
        get
        {
            if (m_ThrownTorch == null) { m_ThrownTorch = new SpriteCollection(new SpriteBase[] { }); }
            return m_ThrownTorch;
        }
    }
}

/// <summary>
/// Owns the two layers for this level and routes drawing, rule execution and scrolling to them.
/// Only the main layer has sprites and rules.
/// </summary>
[Serializable]
public class Level_1_Map : MapBase
{
    /// <summary>
    /// These margins are fixed for this level and are exposed only through the overriding
    /// properties below.
    /// </summary>
    private short m_ScrollMarginLeft = 280;
    private short m_ScrollMarginTop = 200;
    private short m_ScrollMarginRight = 280;
    private short m_ScrollMarginBottom = 200;
    public Background_Lyr m_Background;
    public Main_Lyr m_Main;

    public Level_1_Map(Display Disp)
        : base(Disp)
    {
        // The background has one column and one row with a 59 by 32 virtual size. Its scroll rate
        // is zero and Scroll never moves it.
        m_Background = new Background_Lyr(Tileset.MainTiles, this, 9, 6, 0, 0, 1, 1, 59, 32, new Point(0, 0), new SizeF(0F, 0F), "Background");
        // The main layer is 63 by 50 tiles with no virtual size and a scroll rate of 1. Its
        // sprites read ParentMap.m_Display while they are being constructed.
        m_Main = new Main_Lyr(Tileset.MainTiles, this, 9, 6, 0, 0, 63, 50, 0, 0, new Point(0, 0), new SizeF(1F, 1F), "Main");
    }

    public override short ScrollMarginLeft { get { return this.m_ScrollMarginLeft; } }

    public override short ScrollMarginTop { get { return this.m_ScrollMarginTop; } }

    public override short ScrollMarginRight { get { return this.m_ScrollMarginRight; } }

    public override short ScrollMarginBottom { get { return this.m_ScrollMarginBottom; } }

    public Background_Lyr Background { get { return this.m_Background; } }

    public Main_Lyr Main { get { return this.m_Main; } }

    /// <summary>
    /// Each layer has its sprites injected, is drawn, and has its injections cleared before the
    /// next layer starts. The background goes first so the main layer draws over it, and Flush
    /// comes only after both are drawn.
    /// </summary>
    protected override void Draw()
    {
        m_Background.InjectSprites();
        m_Background.Draw();
        m_Background.ClearInjections();
        m_Main.InjectSprites();
        m_Main.Draw();
        m_Main.ClearInjections();
        m_Display.Flush();
    }

    /// <summary>
    /// Only the main layer has rules; the background is never asked to execute any.
    /// </summary>
    public override void ExecuteRulesInternal()
    {
        m_Main.ExecuteRules();
    }

    /// <summary>
    /// Clamps the requested offset to the range CurrentView.Width - 2000 to 0 horizontally and
    /// CurrentView.Height - 1600 to 0 vertically. With a view 640 wide, an X of -1500 becomes -1360
    /// and an X of 50 becomes 0. An axis given as int.MinValue skips the lower clamp and, being
    /// negative, also passes the upper one, so it reaches Move unchanged.
    /// </summary>
    public override void Scroll(Point position)
    {
        if ((position.X != int.MinValue) && (position.X < CurrentView.Width - 2000))
            position.X = CurrentView.Width - 2000;
        if (position.X > 0)
            position.X = 0;
        if ((position.Y != int.MinValue) && (position.Y < CurrentView.Height - 1600))
            position.Y = CurrentView.Height - 1600;
        if (position.Y > 0)
            position.Y = 0;
        // Only the main layer is moved; the background keeps its position.
        m_Main.Move(position);
    }

    /// <summary>
    /// Holds no sprites. Its category object overrides nothing, so every category reads as an empty
    /// collection from the base class.
    /// </summary>
    [Serializable]
    public class Background_Lyr : ByteLayer
    {
        public Level_1_Map m_ParentMap;

        public Background_Lyr(Tileset Tileset, Level_1_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer,
            int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name)
            : base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
        {
            m_ParentMap = ParentMap;
            // An empty collection rather than null, so the layer always has a sprite list to hand
            // out.
            m_Sprites = new SpriteCollection(new SpriteBase[] { });
            m_SpriteCategories = new LayerSpriteCategories(this);
        }

        [Serializable]
        public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
            Background_Lyr m_layer;

            public LayerSpriteCategories(Background_Lyr layer)
            {
                this.m_layer = layer;
            }

        }
    }

    /// <summary>
    /// Owns every sprite of the level, the two plans that move its platforms, and the category
    /// groups built over those sprites.
    /// </summary>
    [Serializable]
    public class Main_Lyr : ByteLayer
    {
        public Level_1_Map m_ParentMap;
        public L1Platform1 m_L1Platform1;
        public L1Platform2 m_L1Platform2;

        /// <summary>
        /// Each sprite is kept in its own field so that the plans and the category object can reach
        /// a specific instance directly.
        /// </summary>
        Sprites.Rocket m_Rocket_1;
        Sprites.BotEnergySource m_BotEnergySource_1;
        Sprites.Jumper m_Jumper_1;
        Sprites.BotMover m_BotMover_1;
        Sprites.Spider m_Spider_1;
        Sprites.Platform m_Platform_2;
        Sprites.Worm m_Worm_1;
        Sprites.Bombot m_Bombot_1;
        Sprites.Platform m_Platform_1;
        Sprites.Sprout m_Sprout_1;
        Sprites.Player m_Player_1;
        Sprites.Package m_Package_3;
        Sprites.Package m_Package_2;
        Sprites.Package m_Package_1;
        Sprites.Package m_Package_4;
        Sprites.Package m_Package_6;
        Sprites.Package m_Package_5;

        public Main_Lyr(Tileset Tileset, Level_1_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer,
            int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, System.Drawing.SizeF ScrollRate, string Name)
            : base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, 0, 0, Name)
        {
            m_ParentMap = ParentMap;
            // The plans store only this layer and look up their platform when their rules run, so
            // building them before the sprites is fine.
            m_L1Platform1 = new L1Platform1(this);
            m_L1Platform2 = new L1Platform2(this);
            // Each sprite gets this layer, then its x and y position. The platforms and the energy
            // source get UndefinedSolidity, so every tile resolves to EmptyTileShape for them; the
            // rest use Standard.
            m_Rocket_1 = new Sprites.Rocket(this, 1568, 1086, 0, 0, Sprites.Rocket.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0);
            m_BotEnergySource_1 = new Sprites.BotEnergySource(this, 786, 1126, 0, 0, Sprites.BotEnergySource.State.Always, 0, true, ParentMap.m_Display, Solidity.UndefinedSolidity, -1, 0, 0, 200, 0);
            m_Jumper_1 = new Sprites.Jumper(this, 414, 1184, 0, 0, Sprites.Jumper.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 120, 0, 0);
            m_BotMover_1 = new Sprites.BotMover(this, 650, 1097, 0, 0, Sprites.BotMover.State.Follow, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 0);
            m_Spider_1 = new Sprites.Spider(this, 448, 1024, 0, 0, Sprites.Spider.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 0, 0, 0);
            m_Platform_2 = new Sprites.Platform(this, 224, 1184, 0, 0, Sprites.Platform.State.Main, 0, true, ParentMap.m_Display, Solidity.UndefinedSolidity, -1, 0, 0);
            m_Worm_1 = new Sprites.Worm(this, 705, 990, 0, 0, Sprites.Worm.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0);
            m_Bombot_1 = new Sprites.Bombot(this, 902, 991, 0, 0, Sprites.Bombot.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 300, 0, 200, 60);
            m_Platform_1 = new Sprites.Platform(this, 1600, 1248, 0, 0, Sprites.Platform.State.Main, 0, true, ParentMap.m_Display, Solidity.UndefinedSolidity, -1, 0, 0);
            m_Sprout_1 = new Sprites.Sprout(this, 384, 1184, 0, 0, Sprites.Sprout.State.Seed, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 10, 0, 4501041, 0);
            m_Player_1 = new Sprites.Player(this, 657, 1180, 0, 0, Sprites.Player.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -49024, 0, 0, 1, 0, 0, 0);
            m_Package_3 = new Sprites.Package(this, 545, 1071, 0, 0, Sprites.Package.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -16711681);
            m_Package_2 = new Sprites.Package(this, 240, 1137, 0, 0, Sprites.Package.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -256);
            m_Package_1 = new Sprites.Package(this, 240, 1099, 0, 0, Sprites.Package.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -65281);
            m_Package_4 = new Sprites.Package(this, 724, 1172, 0, 0, Sprites.Package.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -16711936);
            m_Package_6 = new Sprites.Package(this, 543, 1019, 0, 0, Sprites.Package.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -65536);
            m_Package_5 = new Sprites.Package(this, 453, 1175, 0, 0, Sprites.Package.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -16776961);
            // Only sprites listed in this array become part of the layer's collection.
            // Constructing one above is not enough to add it.
            m_Sprites = new SpriteCollection(new SpriteBase[] { m_Rocket_1, m_BotEnergySource_1, m_Jumper_1, m_BotMover_1, m_Spider_1, m_Platform_2, m_Worm_1, m_Bombot_1, m_Platform_1, m_Sprout_1, m_Player_1, m_Package_3, m_Package_2, m_Package_1, m_Package_4, m_Package_6, m_Package_5 });
            // This must come after every sprite field is set, because the category constructor
            // reads those fields. If it ran earlier, the groups would hold nulls.
            m_SpriteCategories = new LayerSpriteCategories(this);
        }

        /// <summary>
        /// The plans run first, so both platforms have moved along their paths before
        /// ProcessSprites runs for this pass.
        /// </summary>
        public override void ExecuteRulesInternal()
        {
            m_L1Platform1.ExecuteRules();
            m_L1Platform2.ExecuteRules();
            ProcessSprites();
        }

        /// <summary>
        /// Moves m_Platform_1 along a vertical path at x 1600. The rectangle starts at y 992 and is
        /// 256 tall, which spans both coordinates exactly, since 1248 - 992 = 256. The platform is
        /// constructed at the first coordinate, (1600, 1248).
        /// </summary>
        [Serializable]
        public class L1Platform1 : PlanBase
        {
            private Main_Lyr m_ParentLayer;
            private Rectangle m_PlanRectangle = new Rectangle(1600, 992, 0, 256);
            private Coordinate[] m_Coords = new Coordinate[] { new Coordinate(1600, 1248, 60), new Coordinate(1600, 992, 60) };

            public L1Platform1(Main_Lyr ParentLayer)
            {
                m_ParentLayer = ParentLayer;
            }

            public override LayerBase ParentLayer { get { return m_ParentLayer; } }

            public override Rectangle PlanRectangle { get { return m_PlanRectangle; } }

            protected override Coordinate[] Coordinates { get { return m_Coords; } }

            public override void ExecuteRulesInternal()
            {
                // CoordIndex and WaitTime are passed by ref, so FollowPath keeps the path progress
                // on the sprite itself between passes.
                this.FollowPath(m_ParentLayer.m_Platform_1, ref m_ParentLayer.m_Platform_1.CoordIndex, ref m_ParentLayer.m_Platform_1.WaitTime);
            }
        }
        /// <summary>
        /// Same pattern for m_Platform_2 at x 224. The path runs from y 1184 to 832, and 1184 - 832
        /// = 352 matches the rectangle height. Unlike the first plan's pair, its two coordinates
        /// carry different third values, 60 and 30.
        /// </summary>
        [Serializable]
        public class L1Platform2 : PlanBase
        {
            private Main_Lyr m_ParentLayer;
            private Rectangle m_PlanRectangle = new Rectangle(224, 832, 0, 352);
            private Coordinate[] m_Coords = new Coordinate[] { new Coordinate(224, 1184, 60), new Coordinate(224, 832, 30) };

            public L1Platform2(Main_Lyr ParentLayer)
            {
                m_ParentLayer = ParentLayer;
            }

            public override LayerBase ParentLayer { get { return m_ParentLayer; } }

            public override Rectangle PlanRectangle { get { return m_PlanRectangle; } }

            protected override Coordinate[] Coordinates { get { return m_Coords; } }

            public override void ExecuteRulesInternal()
            {
                this.FollowPath(m_ParentLayer.m_Platform_2, ref m_ParentLayer.m_Platform_2.CoordIndex, ref m_ParentLayer.m_Platform_2.WaitTime);
            }
        }

        /// <summary>
        /// Fills its own fields in the constructor and overrides the matching properties to return
        /// them, so those groups are fixed at construction. Water, Web, BotEnergies, BotBombs and
        /// ThrownTorch are not overridden. They still come from the base class as lazily made empty
        /// collections.
        /// </summary>
        [Serializable]
        public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
            Main_Lyr m_layer;

            public LayerSpriteCategories(Main_Lyr layer)
            {
                this.m_layer = layer;
                // A sprite may sit in any number of groups. All six packages are in Platforms,
                // Pushback and Pusher at once, while the player is a Pusher but not a Platform.
                m_Platforms = new SpriteCollection(new SpriteBase[] { layer.m_Platform_2, layer.m_Platform_1, layer.m_Package_3, layer.m_Package_2, layer.m_Package_1, layer.m_Package_4, layer.m_Package_6, layer.m_Package_5 });
                m_Bot = new SpriteCollection(new SpriteBase[] { layer.m_BotEnergySource_1, layer.m_BotMover_1 });
                // BotMover_1 appears in Bot, BotCenter and NeedsPower. The energy source is in Bot
                // and BotEnergySources but not in BotCenter.
                m_BotCenter = new SpriteCollection(new SpriteBase[] { layer.m_BotMover_1 });
                m_Pushback = new SpriteCollection(new SpriteBase[] { layer.m_Package_3, layer.m_Package_2, layer.m_Package_1, layer.m_Package_4, layer.m_Package_6, layer.m_Package_5 });
                m_Pusher = new SpriteCollection(new SpriteBase[] { layer.m_Platform_2, layer.m_Platform_1, layer.m_Player_1, layer.m_Package_3, layer.m_Package_2, layer.m_Package_1, layer.m_Package_4, layer.m_Package_6, layer.m_Package_5 });
                m_Player = new SpriteCollection(new SpriteBase[] { layer.m_Player_1 });
                m_Igniters = new SpriteCollection(new SpriteBase[] { layer.m_Rocket_1 });
                m_BotEnergySources = new SpriteCollection(new SpriteBase[] { layer.m_BotEnergySource_1 });
                m_Enemies = new SpriteCollection(new SpriteBase[] { layer.m_Jumper_1, layer.m_Spider_1, layer.m_Worm_1, layer.m_Bombot_1 });
                m_NeedsPower = new SpriteCollection(new SpriteBase[] { layer.m_BotMover_1 });
            }

            public override SpriteCollection Platforms
            {
                get { return m_Platforms; }
            }

            public override SpriteCollection Bot
            {
                get { return m_Bot; }
            }

            public override SpriteCollection BotCenter
            {
                get { return m_BotCenter; }
            }

            public override SpriteCollection Pushback
            {
                get { return m_Pushback; }
            }

            public override SpriteCollection Pusher
            {
                get { return m_Pusher; }
            }

            public override SpriteCollection Player
            {
                get { return m_Player; }
            }

            public override SpriteCollection Igniters
            {
                get { return m_Igniters; }
            }

            public override SpriteCollection BotEnergySources
            {
                get { return m_BotEnergySources; }
            }

            public override SpriteCollection Enemies
            {
                get { return m_Enemies; }
            }

            public override SpriteCollection NeedsPower
            {
                get { return m_NeedsPower; }
            }

            /// <summary>
            /// The base class fields are private, so these are separate storage that is read only
            /// through the overrides above.
            /// </summary>
            private SpriteCollection m_Platforms;
            private SpriteCollection m_Bot;
            private SpriteCollection m_BotCenter;
            private SpriteCollection m_Pushback;
            private SpriteCollection m_Pusher;
            private SpriteCollection m_Player;
            private SpriteCollection m_Igniters;
            private SpriteCollection m_BotEnergySources;
            private SpriteCollection m_Enemies;
            private SpriteCollection m_NeedsPower;
        }
    }
}
