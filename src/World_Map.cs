/*
 * Builds the world map: a fixed background, a scrolling grass layer, and a Main layer holding the
 * player sprite and level-entry plans. The constructor creates the three layers. Each frame, only
 * the Main layer runs rules: it checks whether the player is on the level-1 entry tile with
 * Button1 pressed, then processes sprites. Draw paints background, grass, then Main, and flushes
 * once. Scroll clamps the requested position to a range 1000 larger than the view and moves the
 * grass and Main layers.
 */
using System;
using CleanGame;

[Serializable()]
public class World_Map: MapBase
{
    public Background_Lyr m_Background;
    public Grass_Lyr m_Grass;
    public Main_Lyr m_Main;

    /// <summary>
    /// All four margins are 200, compared with 32 on the overlay map. Like there, the overrides
    /// only return these fields.
    /// </summary>
    private short m_ScrollMarginLeft = 200;
    private short m_ScrollMarginTop = 200;
    private short m_ScrollMarginRight = 200;
    private short m_ScrollMarginBottom = 200;

    public World_Map(Display Disp): base(Disp)
    {
        // One column by one row, with a virtual size of 59 by 32. A scroll rate of 0 keeps it
        // fixed whatever position the map scrolls to.
        m_Background = new Background_Lyr(Tileset.WorldMapTiles, this, 9, 8, 0, 16, 1, 1, 59, 32, new System.Drawing.Point(0, 0), new System.Drawing.SizeF(0f, 0f), "Background");
        // The grass grid is 91 by 67 tiles, much larger than Main's 32 by 32, and it scrolls at
        // rate 1.
        m_Grass = new Grass_Lyr(Tileset.WorldMapTiles, this, 9, 8, 0, 16, 91, 67, 0, 0, new System.Drawing.Point(0, 0), new System.Drawing.SizeF(1f, 1f), "Grass");
        m_Main = new Main_Lyr(Tileset.WorldMapTiles, this, 9, 8, 0, 16, 32, 32, 0, 0, new System.Drawing.Point(0, 0), new System.Drawing.SizeF(1f, 1f), "Main");
    }

    public override short ScrollMarginLeft
    {
        get { return m_ScrollMarginLeft; }
    }

    public override short ScrollMarginTop
    {
        get { return m_ScrollMarginTop; }
    }

    public override short ScrollMarginRight
    {
        get { return m_ScrollMarginRight; }
    }

    public override short ScrollMarginBottom
    {
        get { return m_ScrollMarginBottom; }
    }

    public Background_Lyr Background
    {
        get { return m_Background; }
    }

    public Grass_Lyr Grass
    {
        get { return m_Grass; }
    }

    public Main_Lyr Main
    {
        get { return m_Main; }
    }

    /// <summary>
    /// Same pattern as the overlay map: each layer injects its sprites, draws, and clears them in
    /// turn, then the display is flushed once.
    /// </summary>
    protected override void Draw()
    {
        m_Background.InjectSprites();
        m_Background.Draw();
        m_Background.ClearInjections();
        m_Grass.InjectSprites();
        m_Grass.Draw();
        m_Grass.ClearInjections();
        m_Main.InjectSprites();
        m_Main.Draw();
        m_Main.ClearInjections();
        this.m_Display.Flush();
    }

    /// <summary>
    /// Only Main has plans and sprites. Background and Grass get no rule pass.
    /// </summary>
    public override void ExecuteRulesInternal()
    {
        m_Main.ExecuteRules();
    }

    /// <summary>
    /// The lower bound is the view size minus 1000, and the upper bound is 0. For example, with a
    /// view width of 640 the bound is -360: an X of -500 becomes -360, and an X of 50 becomes 0.
    /// int.MinValue skips the lower clamp and reaches the layers unchanged.
    /// </summary>
    public override void Scroll(System.Drawing.Point position)
    {
        //Dynamically restrict maximum scrolling (to not expose outside background)
        if (position.X != int.MinValue) //Ignore those (required by cutscenes)
        {
            if (position.X < this.CurrentView.Width - 1000)
            {
                position.X = this.CurrentView.Width - 1000;
            }
        }
        //Restrict minimum scrolling (to not expose outside background)
        if (position.X > 0)
        {
            position.X = 0;
        }
        //Dynamically restrict maximum scrolling (to not expose outside background)
        if (position.Y != int.MinValue) //Ignore those (required by cutscenes)
        {
            if (position.Y < this.CurrentView.Height - 1000)
            {
                position.Y = this.CurrentView.Height - 1000;
            }
        }
        //Restrict minimum scrolling (to not expose outside background)
        if (position.Y > 0)
        {
            position.Y = 0;
        }

        // Background is not moved here. Its scroll rate of 0 already keeps it in place.
        this.m_Grass.Move(position);
        this.m_Main.Move(position);
    }

    [Serializable()]
    public class Background_Lyr : ByteLayer
    {
        public World_Map m_ParentMap;
        public Background_Lyr(Tileset Tileset, World_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name): base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
        {
            this.m_ParentMap = ParentMap;
            this.m_Sprites = new SpriteCollection(new SpriteBase[]{
                }
            );
            this.m_SpriteCategories = new LayerSpriteCategories(this);
        }

        [Serializable()]
        public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
            private World_Map.Background_Lyr m_layer;
            public LayerSpriteCategories(World_Map.Background_Lyr layer)
            {
                this.m_layer = layer;
            }

        }

    }

    [Serializable()]
    public class Grass_Lyr : ByteLayer
    {
        public World_Map m_ParentMap;
        public Grass_Lyr(Tileset Tileset, World_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name): base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
        {
            this.m_ParentMap = ParentMap;
            this.m_Sprites = new SpriteCollection(new SpriteBase[]{
                }
            );
            this.m_SpriteCategories = new LayerSpriteCategories(this);
        }

        [Serializable()]
        public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
            private World_Map.Grass_Lyr m_layer;
            public LayerSpriteCategories(World_Map.Grass_Lyr layer)
            {
                this.m_layer = layer;
            }

        }

    }

    [Serializable()]
    public class Main_Lyr : ByteLayer
    {
        public World_Map m_ParentMap;
        public Go_to_level_1 m_Go_to_level_1;
        public Go_to_level_2 m_Go_to_level_2;
        private Sprites.WorldMapPlayer m_WorldMapPlayer_1;

        /// <summary>
        /// Passes 0 and int.MaxValue to the base, where the other two layers pass int.MaxValue
        /// twice.
        /// </summary>
        public Main_Lyr(Tileset Tileset, World_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name): base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, 0, int.MaxValue, Name)
        {
            this.m_ParentMap = ParentMap;
            this.m_Go_to_level_1 = new Go_to_level_1(this);
            this.m_Go_to_level_2 = new Go_to_level_2(this);
            // The player starts at (96, 352), facing right. Go_to_level_1 checks this instance by
            // reference.
            this.m_WorldMapPlayer_1 = new Sprites.WorldMapPlayer(this, 96.0, 352.0, 0.0, 0.0, Sprites.WorldMapPlayer.State.Right, 11, true, ParentMap.m_Display, Solidity.Standard, -1, 1);
            this.m_Sprites = new SpriteCollection(new SpriteBase[]{
                    m_WorldMapPlayer_1
                }
            );
            this.m_SpriteCategories = new LayerSpriteCategories(this);
        }

        /// <summary>
        /// The level-1 check runs before sprites are processed, so it sees the player's position
        /// from before this pass's sprite update.
        /// </summary>
        public override void ExecuteRulesInternal()
        {
            this.m_Go_to_level_1.ExecuteRules();
            ProcessSprites();
        }

        [Serializable()]
        public class Go_to_level_1 : PlanBase
        {
            private World_Map.Main_Lyr m_ParentLayer;
            /// <summary>
            /// A 32-by-32 tile at (352, 224), matching the two corner coordinates below.
            /// </summary>
            private System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle(352, 224, 32, 32);
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                    new PlanBase.Coordinate(352, 224, 0),
                    new PlanBase.Coordinate(384, 256, 0)
                };

            public Go_to_level_1(World_Map.Main_Lyr ParentLayer)
            {
                this.m_ParentLayer = ParentLayer;
            }

            public override LayerBase ParentLayer
            {
                get { return this.m_ParentLayer; }
            }

            public override System.Drawing.Rectangle PlanRectangle
            {
                get { return m_PlanRectangle; }
            }

            protected override PlanBase.Coordinate[] Coordinates
            {
                get { return m_Coords; }
            }

            public override void ExecuteRulesInternal()
            {
                // Both conditions must hold: the player's center-middle point lies inside this
                // plan's rectangle, and Button1 is pressed. The second argument (true) differs
                // from the overlay's Button2 check, which passes false.
                if (this.IsSpriteWithin(m_ParentLayer.m_WorldMapPlayer_1, PlanBase.RelativePosition.CenterMiddle) && this.IsInputPressed(m_ParentLayer.m_WorldMapPlayer_1, SpriteBase.InputBits.Button1, true))
                {
                    // Switches to Level_1_Map as soon as the conditions are met, in the same rule
                    // pass.
                    SwitchToMap(typeof(Level_1_Map), false);
                }

            }

        }

        [Serializable()]
        public class Go_to_level_2 : PlanBase
        {
            private World_Map.Main_Lyr m_ParentLayer;
            /// <summary>
            /// Another 32-by-32 tile at (352, 544), directly below level 1's tile at the same x.
            /// This class defines only its area and coordinates, with no rule override.
            /// </summary>
            private System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle(352, 544, 32, 32);
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                    new PlanBase.Coordinate(352, 544, 0),
                    new PlanBase.Coordinate(384, 576, 0)
                };

            public Go_to_level_2(World_Map.Main_Lyr ParentLayer)
            {
                this.m_ParentLayer = ParentLayer;
            }

            public override LayerBase ParentLayer
            {
                get { return this.m_ParentLayer; }
            }

            public override System.Drawing.Rectangle PlanRectangle
            {
                get { return m_PlanRectangle; }
            }

            protected override PlanBase.Coordinate[] Coordinates
            {
                get { return m_Coords; }
            }

        }

        [Serializable()]
        public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
            private World_Map.Main_Lyr m_layer;
            public LayerSpriteCategories(World_Map.Main_Lyr layer)
            {
                this.m_layer = layer;
            }

        }

    }

}
