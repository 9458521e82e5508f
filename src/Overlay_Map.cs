/*
 * Builds the overlay map: three layers drawn over the game view, holding counter readouts, a
 * one-tile slot for the selected item, and a sliding inventory selector. The constructor builds
 * all three layers, and every layer keeps a reference back to this map. Each frame, the rule pass
 * runs the Main and InventorySelector layers, and their plans read and change global counters.
 * Draw then renders the three layers in a fixed order and flushes the display once. Scroll clamps
 * a requested position and moves all three layers by the same amount.
 */
using System;
using CleanGame;

[Serializable()]
public class Overlay_Map: MapBase
{
    public Main_Lyr m_Main;
    public SelectedInventory_Lyr m_SelectedInventory;
    public InventorySelector_Lyr m_InventorySelector;

    /// <summary>
    /// All four margins are fixed at 32. The overrides below only return these fields, so each
    /// initializer is the only place that sets its margin.
    /// </summary>
    private short m_ScrollMarginLeft = 32;
    private short m_ScrollMarginTop = 32;
    private short m_ScrollMarginRight = 32;
    private short m_ScrollMarginBottom = 32;

    public Overlay_Map(Display Disp): base(Disp)
    {
        // The Main layer is 20 columns by 15 rows at the origin. Its scroll rate is 1, so it
        // follows Scroll one-for-one. It passes no virtual size (0, 0).
        m_Main = new Main_Lyr(Tileset.MainTiles, this, 9, 6, 0, 0, 20, 15, 0, 0, new System.Drawing.Point(0, 0), new System.Drawing.SizeF(1f, 1f), "Main");
        // A single tile at (320, 32), with a virtual size of 1 by 1.
        m_SelectedInventory = new SelectedInventory_Lyr(Tileset.UsableInventory, this, 8, 10, 4, 0, 1, 1, 1, 1, new System.Drawing.Point(320, 32), new System.Drawing.SizeF(1f, 1f), "SelectedInventory");
        // This layer starts 480 to the left of the origin. Show_Inventory_Selector changes its X
        // every frame, so this is only the starting value.
        m_InventorySelector = new InventorySelector_Lyr(Tileset.UsableInventory, this, 8, 10, 4, 0, 15, 10, 15, 10, new System.Drawing.Point(-480, 80), new System.Drawing.SizeF(1f, 1f), "InventorySelector");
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

    public Main_Lyr Main
    {
        get { return m_Main; }
    }

    public SelectedInventory_Lyr SelectedInventory
    {
        get { return m_SelectedInventory; }
    }

    public InventorySelector_Lyr InventorySelector
    {
        get { return m_InventorySelector; }
    }

    /// <summary>
    /// Each layer injects its sprites, draws, and clears the injections before the next layer
    /// begins, so one layer's injections never reach the next. The display is flushed once, after
    /// all three layers are drawn.
    /// </summary>
    protected override void Draw()
    {
        m_Main.InjectSprites();
        m_Main.Draw();
        m_Main.ClearInjections();
        m_SelectedInventory.InjectSprites();
        m_SelectedInventory.Draw();
        m_SelectedInventory.ClearInjections();
        m_InventorySelector.InjectSprites();
        m_InventorySelector.Draw();
        m_InventorySelector.ClearInjections();
        this.m_Display.Flush();
    }

    /// <summary>
    /// Main's plans run before the selector's. SelectedInventory_Lyr is not called here, and it
    /// defines no rule override of its own.
    /// </summary>
    public override void ExecuteRulesInternal()
    {
        m_Main.ExecuteRules();
        m_InventorySelector.ExecuteRules();
    }

    /// <summary>
    /// Clamps each axis to the range from CurrentView.Width (or Height) up to 0, then applies the
    /// result to every layer. A coordinate of int.MinValue skips the lower clamp. Because it is not
    /// above 0, the upper clamp leaves it unchanged too, so it reaches Move as int.MinValue.
    /// </summary>
    public override void Scroll(System.Drawing.Point position)
    {
        //Dynamically restrict maximum scrolling (to not expose outside background)
        if (position.X != int.MinValue) //Ignore those (required by cutscenes)
        {
            // The lower bound is the view size itself, with no offset.
            if (position.X < this.CurrentView.Width)
            {
                position.X = this.CurrentView.Width;
            }
        }
        //Restrict minimum scrolling (to not expose outside background)
        if (position.X > 0)
        {
            // The upper bound comes second, so it has the last word whenever both bounds apply.
            position.X = 0;
        }
        //Dynamically restrict maximum scrolling (to not expose outside background)
        if (position.Y != int.MinValue) //Ignore those (required by cutscenes)
        {
            if (position.Y < this.CurrentView.Height)
            {
                position.Y = this.CurrentView.Height;
            }
        }
        //Restrict minimum scrolling (to not expose outside background)
        if (position.Y > 0)
        {
            position.Y = 0;
        }

        // All three layers get the same clamped point. Any per-layer scroll rate is left to the
        // layers themselves.
        this.m_Main.Move(position);
        this.m_SelectedInventory.Move(position);
        this.m_InventorySelector.Move(position);
    }

    /// <summary>
    /// This layer holds the counter readouts and the per-frame housekeeping plans. It has no
    /// sprites of its own.
    /// </summary>
    [Serializable()]
    public class Main_Lyr : ByteLayer
    {
        public Overlay_Map m_ParentMap;
        public Animate_Tiles m_Animate_Tiles;
        public Draw_health m_Draw_health;
        public Draw_life m_Draw_life;
        public Draw_Money m_Draw_Money;
        public Draw_selected_inventory m_Draw_selected_inventory;
        public Limit_frame_rate m_Limit_frame_rate;
        /// <summary>
        /// Creates one instance of each plan, bound to this layer, with an empty sprite collection.
        /// The two int.MaxValue arguments are passed to the base unchanged.
        /// </summary>
        public Main_Lyr(Tileset Tileset, Overlay_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name): base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
        {
            this.m_ParentMap = ParentMap;
            this.m_Animate_Tiles = new Animate_Tiles(this);
            this.m_Draw_health = new Draw_health(this);
            this.m_Draw_life = new Draw_life(this);
            this.m_Draw_Money = new Draw_Money(this);
            this.m_Draw_selected_inventory = new Draw_selected_inventory(this);
            this.m_Limit_frame_rate = new Limit_frame_rate(this);
            this.m_Sprites = new SpriteCollection(new SpriteBase[]{
                }
            );
            this.m_SpriteCategories = new LayerSpriteCategories(this);
        }

        /// <summary>
        /// Plans run in this fixed order, and sprites are processed last. The frame counter
        /// therefore advances before any drawing plan runs, and the frame limit applies after the
        /// counters are drawn.
        /// </summary>
        public override void ExecuteRulesInternal()
        {
            this.m_Animate_Tiles.ExecuteRules();
            this.m_Draw_health.ExecuteRules();
            this.m_Draw_life.ExecuteRules();
            this.m_Draw_Money.ExecuteRules();
            this.m_Draw_selected_inventory.ExecuteRules();
            this.m_Limit_frame_rate.ExecuteRules();
            ProcessSprites();
        }

        /// <summary>
        /// Has no coordinates. Its only job is to advance the shared frame counter once per rule
        /// pass.
        /// </summary>
        [Serializable()]
        public class Animate_Tiles : PlanBase
        {
            private Overlay_Map.Main_Lyr m_ParentLayer;
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                };

            public Animate_Tiles(Overlay_Map.Main_Lyr ParentLayer)
            {
                this.m_ParentLayer = ParentLayer;
            }

            public override LayerBase ParentLayer
            {
                get { return this.m_ParentLayer; }
            }

            protected override PlanBase.Coordinate[] Coordinates
            {
                get { return m_Coords; }
            }

            public override void ExecuteRulesInternal()
            {
                // IncrementAndLoop wraps the counter rather than letting it grow without limit.
                this.ChangeCounter(Counter.FrameCounter, PlanBase.CounterOperation.IncrementAndLoop);
            }

        }

        [Serializable()]
        public class Draw_health : PlanBase
        {
            private Overlay_Map.Main_Lyr m_ParentLayer;
            /// <summary>
            /// The rectangle (0, 32, 320, 32) spans the same area as the two corner coordinates
            /// below, (0, 32) to (320, 64). Keep the two in step when moving the plan.
            /// </summary>
            private System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle(0, 32, 320, 32);
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                    new PlanBase.Coordinate(0, 32, 0),
                    new PlanBase.Coordinate(320, 64, 0)
                };

            public Draw_health(Overlay_Map.Main_Lyr ParentLayer)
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
                // Repeats tile 56 rightward from the plan's left edge, driven by the Health
                // counter's current value.
                this.DrawCounterAsTile(56, Counter.Health, PlanBase.DrawStyle.RepeatRightToCounter);
            }

        }

        [Serializable()]
        public class Draw_life : PlanBase
        {
            private Overlay_Map.Main_Lyr m_ParentLayer;
            /// <summary>
            /// The top strip at y 0. Draw_health uses the strip just below it, at y 32.
            /// </summary>
            private System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle(0, 0, 320, 32);
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                    new PlanBase.Coordinate(0, 0, 0),
                    new PlanBase.Coordinate(320, 32, 0)
                };

            public Draw_life(Overlay_Map.Main_Lyr ParentLayer)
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
                // Works like Draw_health but uses tile 55 and the Life counter.
                this.DrawCounterAsTile(55, Counter.Life, PlanBase.DrawStyle.RepeatRightToCounter);
            }

        }

        [Serializable()]
        public class Draw_Money : PlanBase
        {
            private Overlay_Map.Main_Lyr m_ParentLayer;
            /// <summary>
            /// This box sits to the right of the 320-wide strips, from x 352 to 480.
            /// Draw_selected_inventory uses the row below it.
            /// </summary>
            private System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle(352, 0, 128, 32);
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                    new PlanBase.Coordinate(352, 0, 0),
                    new PlanBase.Coordinate(480, 32, 0)
                };

            public Draw_Money(Overlay_Map.Main_Lyr ParentLayer)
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
                // Draws the Money value in white, with an empty label.
                this.DrawCounterWithLabel(string.Empty, Counter.Money, System.Drawing.KnownColor.White);
            }

        }

        [Serializable()]
        public class Draw_selected_inventory : PlanBase
        {
            private Overlay_Map.Main_Lyr m_ParentLayer;
            private System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle(352, 32, 128, 32);
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                    new PlanBase.Coordinate(352, 32, 0),
                    new PlanBase.Coordinate(480, 64, 0)
                };

            public Draw_selected_inventory(Overlay_Map.Main_Lyr ParentLayer)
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
                // The SelectedInventory counter chooses which counter to show: 0 shows Bombs, 1
                // shows BotEnergySources, and 8 shows ThrowableTorches. Any other value draws
                // nothing. The checks are separate ifs, but only one can match a given value.
                if (Counter.SelectedInventory.CurrentValue == 0)
                {
                    this.DrawCounterWithLabel(string.Empty, Counter.Bombs, System.Drawing.KnownColor.White);
                }
                if (Counter.SelectedInventory.CurrentValue == 1)
                {
                    this.DrawCounterWithLabel(string.Empty, Counter.BotEnergySources, System.Drawing.KnownColor.White);
                }
                if (Counter.SelectedInventory.CurrentValue == 8)
                {
                    this.DrawCounterWithLabel(string.Empty, Counter.ThrowableTorches, System.Drawing.KnownColor.White);
                }
            }

        }

        [Serializable()]
        public class Limit_frame_rate : PlanBase
        {
            /// <summary>
            /// Has no coordinates. Its only job is to cap the frame rate.
            /// </summary>
            private Overlay_Map.Main_Lyr m_ParentLayer;
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                };

            public Limit_frame_rate(Overlay_Map.Main_Lyr ParentLayer)
            {
                this.m_ParentLayer = ParentLayer;
            }

            public override LayerBase ParentLayer
            {
                get { return this.m_ParentLayer; }
            }

            protected override PlanBase.Coordinate[] Coordinates
            {
                get { return m_Coords; }
            }

            public override void ExecuteRulesInternal()
            {
                // Runs after every other Main-layer plan, at a rate of 75.
                this.LimitFrameRate(75);
            }

        }

        /// <summary>
        /// Stores its layer but adds no categories of its own.
        /// </summary>
        [Serializable()]
        public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
            private Overlay_Map.Main_Lyr m_layer;
            public LayerSpriteCategories(Overlay_Map.Main_Lyr layer)
            {
                this.m_layer = layer;
            }

        }

    }

    /// <summary>
    /// Holds no plans and no sprites. The map moves and draws it, but gives it no rule pass.
    /// </summary>
    [Serializable()]
    public class SelectedInventory_Lyr : ByteLayer
    {
        public Overlay_Map m_ParentMap;
        public SelectedInventory_Lyr(Tileset Tileset, Overlay_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name): base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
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
            private Overlay_Map.SelectedInventory_Lyr m_layer;
            public LayerSpriteCategories(Overlay_Map.SelectedInventory_Lyr layer)
            {
                this.m_layer = layer;
            }

        }

    }

    /// <summary>
    /// Contains the selector sprite and the plan that slides the layer horizontally.
    /// </summary>
    [Serializable()]
    public class InventorySelector_Lyr : ByteLayer
    {
        public Overlay_Map m_ParentMap;
        public Show_Inventory_Selector m_Show_Inventory_Selector;
        private Sprites.InventorySelector m_InventorySelector_1;

        /// <summary>
        /// Unlike the other layers in this map, it passes 0, 0 to the base instead of int.MaxValue.
        /// </summary>
        public InventorySelector_Lyr(Tileset Tileset, Overlay_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name): base(Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, 0, 0, Name)
        {
            this.m_ParentMap = ParentMap;
            this.m_Show_Inventory_Selector = new Show_Inventory_Selector(this);
            // The selector sprite sits at (32, 32) within the layer. Show_Inventory_Selector reads
            // its input to decide which way the layer slides.
            this.m_InventorySelector_1 = new Sprites.InventorySelector(this, 32.0, 32.0, 0.0, 0.0, Sprites.InventorySelector.State.Main, 0, true, ParentMap.m_Display, Solidity.Standard, -1);
            this.m_Sprites = new SpriteCollection(new SpriteBase[]{
                    m_InventorySelector_1
                }
            );
            this.m_SpriteCategories = new LayerSpriteCategories(this);
        }

        /// <summary>
        /// The slide plan runs before sprites are processed, so the sprites see the layer's new
        /// position in the same pass.
        /// </summary>
        public override void ExecuteRulesInternal()
        {
            this.m_Show_Inventory_Selector.ExecuteRules();
            ProcessSprites();
        }

        [Serializable()]
        public class Show_Inventory_Selector : PlanBase
        {
            private Overlay_Map.InventorySelector_Lyr m_ParentLayer;
            private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{
                };

            public Show_Inventory_Selector(Overlay_Map.InventorySelector_Lyr ParentLayer)
            {
                this.m_ParentLayer = ParentLayer;
            }

            public override LayerBase ParentLayer
            {
                get { return this.m_ParentLayer; }
            }

            protected override PlanBase.Coordinate[] Coordinates
            {
                get { return m_Coords; }
            }

            /// <summary>
            /// While Button2 is held and access is allowed, the layer moves 32 right per frame
            /// until X reaches 80; otherwise it moves 32 left until X reaches -512. No step passes
            /// its bound, so from -480 the X values run -448 ... 64, 80 and the layer stops exactly
            /// at 80. Going back from 80 it reaches -496, then -512, then stops.
            /// </summary>
            public override void ExecuteRulesInternal()
            {
                if (this.IsInputPressed(m_ParentLayer.m_InventorySelector_1, SpriteBase.InputBits.Button2, false) && Counter.CanAccessInventory.CurrentValue >= 1)
                {
                    if (ParentLayer.CurrentPosition.X < 80)
                    {
                        ParentLayer.CurrentPosition = new System.Drawing.Point(Math.Min(ParentLayer.CurrentPosition.X + 32, 80), ParentLayer.CurrentPosition.Y);
                    }

                }
                else
                {
                    if (ParentLayer.CurrentPosition.X > -512)
                    {
                        ParentLayer.CurrentPosition = new System.Drawing.Point(Math.Max(ParentLayer.CurrentPosition.X - 32, -512), ParentLayer.CurrentPosition.Y);
                    }

                }
                // Runs every pass, after the access check above. If something lowers
                // CanAccessInventory below 1 before this plan runs, opening is blocked for that
                // pass only, because the counter is restored to its maximum here.
                this.ChangeCounter(Counter.CanAccessInventory, PlanBase.CounterOperation.SetToMaximum);
            }

        }

        [Serializable()]
        public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
            private Overlay_Map.InventorySelector_Lyr m_layer;
            public LayerSpriteCategories(Overlay_Map.InventorySelector_Lyr layer)
            {
                this.m_layer = layer;
            }

        }

    }

}
