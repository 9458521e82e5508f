  /*
   * A save, load and delete screen built from two tile layers that scroll together: a background
   * layer with no logic and a main layer that carries the menu. Each frame the map runs the main
   * layer's rules. HandleMenu reads the MenuDummy sprite's input and moves the CurrentSlot
   * counter. On a button press it saves, loads or deletes according to the SaveLoadDelete counter.
   * SaveOrLoad then copies the matching text block into the heading. Map flag 1 gates a one-time
   * refresh of the three SaveSlot counters, and drawing handles each layer in turn before a single
   * flush of the display.
   */
  using System;
  using System.Drawing;
  using Sprites;
  using CleanGame;

  namespace Maps
  {

    /// <summary>
    /// A map that handles saving, loading and deleting of a save.
    /// </summary>
    [Serializable] public class SaveOrLoadGame_Map : MapBase
    {

      /// <summary>
      /// Drawn first in Draw; it takes its tiles from MainTiles and has no sprites, plans or rules.
      /// </summary>
      public Background_Lyr m_Background;
      /// <summary>
      /// Holds the menu plans and the only sprite; its rules are the only ones the map runs.
      /// </summary>
      public Main_Lyr m_Main;

      /// <summary>
      /// All four margins are fixed at 32 and are only read through the overrides below; nothing in
      /// this class changes them.
      /// </summary>
      private short m_ScrollMarginLeft = 32;
      private short m_ScrollMarginTop = 32;
      private short m_ScrollMarginRight = 32;
      private short m_ScrollMarginBottom = 32;
      
      /// <summary>
      /// Both layers start at (0, 0) with a scroll rate of 1 on each axis, so they move together;
      /// Background uses the MainTiles tileset and Main uses CoolText.
      /// </summary>
      public SaveOrLoadGame_Map(Display Disp) : base(Disp)
      {
        m_Background = new Background_Lyr   (Tileset.MainTiles,  this,  9,  6,  0,  0,  1,  1,  59,  32,  new Point(0, 0),   new SizeF(1f, 1f),   "Background");
        m_Main       = new Main_Lyr         (Tileset.CoolText,   this,  40,  0,  0,  0,  59,  34,  0,  0,  new Point(0, 0),   new SizeF(1f, 1f),   "Main");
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

      public Main_Lyr Main
      {
        get { return m_Main; }
      }

      /// <summary>
      /// Each layer has sprites injected, is drawn and has its injections cleared before the next
      /// layer starts, so one layer's injections are not present while the other draws; the display
      /// is flushed once, after Main.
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
      /// Only the main layer is given rules to run; the background layer has no plans or sprites.
      /// </summary>
      public override void ExecuteRulesInternal()
      {
        m_Main.ExecuteRules();
      }
    
      /// <summary>
      /// Clamps X to the range from CurrentView.Width - 640 up to 0, and Y to the range from
      /// CurrentView.Height - 480 up to 0. The upper bound is applied last, so it wins when the
      /// range is empty. For example, with a view width of 500, an X of -200 becomes -140 and an X
      /// of 50 becomes 0. A coordinate equal to int.MinValue skips the lower clamp and, being
      /// negative, passes through unchanged.
      /// </summary>
      public override void Scroll(Point position)
      {
        //-- don't let the view slide beyond the left edge of the map
        if (position.X != int.MinValue && position.X < CurrentView.Width - 640) position.X = CurrentView.Width - 640;

        //-- don't let the view slide beyond the right edge of the map
        if (position.X > 0) position.X = 0;

        //-- don't let the view slide beyond the upper edge of the map
        if (position.Y != int.MinValue && position.Y < CurrentView.Height - 480) position.Y = CurrentView.Height - 480;

        //-- don't let the view slide beyond the lower edge of the map
        if (position.Y > 0) position.Y = 0;

        // Both layers receive the same clamped position, in line with the equal scroll rates given
        // at construction.
        m_Background.Move(position);
        m_Main.Move(position);
      }

      /// <summary>
      /// Backdrop layer with an empty sprite collection and no plans or rules.
      /// </summary>
      [Serializable] public class Background_Lyr : ByteLayer
      {
        public SaveOrLoadGame_Map m_ParentMap;

        public Background_Lyr(Tileset Tileset, SaveOrLoadGame_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name) : base (Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
        {
          m_ParentMap = ParentMap;
          m_Sprites = new SpriteCollection(new SpriteBase[0]);
          m_SpriteCategories = new LayerSpriteCategories(this);
        }

        /// <summary>
        /// Holds only a back-reference to its layer; no categories are defined.
        /// </summary>
        [Serializable] public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
          private Background_Lyr m_layer;
          public LayerSpriteCategories(Background_Lyr layer)
          {
            m_layer = layer;
          }
        }
      }

      /// <summary>
      /// Carries the menu's logic: four plans over regions of the tile grid and the single
      /// MenuDummy sprite whose input drives them.
      /// </summary>
      [Serializable] public class Main_Lyr : ByteLayer
      {
        public SaveOrLoadGame_Map m_ParentMap;

        public Main_Lyr(Tileset Tileset, SaveOrLoadGame_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name) : base (Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, 0, 0, Name)
        {
          // The plans are created before the sprite and before any rules run, because HandleMenu
          // and SaveOrLoad reach the other plans and the sprite through this layer's fields.
          m_ParentMap = ParentMap;
          m_DeleteText = new DeleteText(this);
          m_HandleMenu = new HandleMenu(this);
          m_LoadText = new LoadText(this);
          m_SaveOrLoad = new SaveOrLoad(this);
          m_SaveText = new SaveText(this);

          // The sprite starts at (593, 428), well outside HandleMenu's rectangle (21, 411, 47 x
          // 46), so the return test in HandleMenu is aimed at the position the sprite is
          // transported to after a button press.
          m_MenuDummy_1 = new MenuDummy(this, 593, 428, 0, 0, MenuDummy.State.Main, 0, true, ParentMap.m_Display, Solidity.UndefinedSolidity, -1, 0);

          // MenuDummy is the layer's only sprite, so ProcessSprites below handles just this one.
          m_Sprites = new SpriteCollection(new SpriteBase[]{
            m_MenuDummy_1,
            });
          m_SpriteCategories = new LayerSpriteCategories(this);
        }

        /// <summary>
        /// HandleMenu runs before SaveOrLoad, and sprites are processed last, so a slot change or
        /// transport made by HandleMenu is already in place when the sprite is processed in the
        /// same frame.
        /// </summary>
        public override void ExecuteRulesInternal()
        {
          
          m_HandleMenu.ExecuteRules();
          m_SaveOrLoad.ExecuteRules();
          ProcessSprites();

        }

        public DeleteText m_DeleteText;

        /// <summary>
        /// Source region with no rules; SaveOrLoad copies it into the heading when SaveLoadDelete
        /// is neither 0 nor 1.
        /// </summary>
        [Serializable] public class DeleteText : PlanBase
        {
          private Main_Lyr m_ParentLayer;

          public DeleteText(Main_Lyr ParentLayer)
          {
            m_ParentLayer = ParentLayer;
          }

          public override LayerBase ParentLayer
          {
            get {return m_ParentLayer;}
          }


          /// <summary>
          /// A 231 x 15 block at (0, 495), directly below SaveText's block; the coordinates below
          /// are its top-left corner and its (left + width, top + height) corner (231, 510).
          /// </summary>
          private Rectangle m_PlanRectangle = new Rectangle (
            0,
            495,
            231,
            15);
          
          
          public override Rectangle PlanRectangle{get{return m_PlanRectangle;}}
          
          
          private Coordinate[] m_Coords = new Coordinate[]{
            new Coordinate(     0,        495,        0),
            new Coordinate(   231,        510,        0),
          };
          
          
          protected override Coordinate[] Coordinates {get {return m_Coords;}}
        } //-- end plan DeleteText

        public HandleMenu m_HandleMenu;

        /// <summary>
        /// Drives the menu each frame: it refreshes the slot counters once, moves the current slot
        /// on Up or Down, and acts on the slot when any button is pressed. It returns to the
        /// previous map once the sprite sits in this plan with no input held.
        /// </summary>
        [Serializable] public class HandleMenu : PlanBase
        {
          private Main_Lyr m_ParentLayer;

          public HandleMenu(Main_Lyr ParentLayer)
          {
            m_ParentLayer = ParentLayer;
          }

          public override LayerBase ParentLayer
          {
            get {return m_ParentLayer;}
          }


          /// <summary>
          /// This rectangle is both where a button press transports the sprite and the area tested
          /// for the return to the previous map.
          /// </summary>
          private Rectangle m_PlanRectangle = new Rectangle (
            21,
            411,
            47,
            46);
          
          
          public override Rectangle PlanRectangle{get{return m_PlanRectangle;}}
          
          
          private Coordinate[] m_Coords = new Coordinate[]{
            new Coordinate(    21,        411,        0),
            new Coordinate(    68,        457,        0),
          };
          
          
          protected override Coordinate[] Coordinates {get {return m_Coords;}}
          public override void ExecuteRulesInternal()
          {
            // Map flag 1 makes this refresh run once. Each SaveSlot counter is set to its maximum
            // when slot 0, 1 or 2 holds a save and to its minimum otherwise. The flag is then set,
            // so later frames skip this block.
            if (!IsMapFlagOn(1))
            {
              
              if (SaveExists(0, false))
              {
                ChangeCounter(Counter.SaveSlot1, CounterOperation.SetToMaximum);
              }
              else
              {
                ChangeCounter(Counter.SaveSlot1, CounterOperation.SetToMinimum);
              }
              
              if (SaveExists(1, false))
              {
                ChangeCounter(Counter.SaveSlot2, CounterOperation.SetToMaximum);
              }
              else
              {
                ChangeCounter(Counter.SaveSlot2, CounterOperation.SetToMinimum);
              }
              
              if (SaveExists(2, false))
              {
                ChangeCounter(Counter.SaveSlot3, CounterOperation.SetToMaximum);
              }
              else
              {
                ChangeCounter(Counter.SaveSlot3, CounterOperation.SetToMinimum);
              }

              SetMapFlag(1, true);
            }

            // Returns only when the sprite is at this plan's centre and none of the four
            // directions or four buttons is pressed, so a button still held after the transport
            // below delays the return until it is released.
            if (IsSpriteWithin(m_ParentLayer.m_MenuDummy_1, RelativePosition.CenterMiddle) && !IsInputPressed(m_ParentLayer.m_MenuDummy_1, SpriteBase.InputBits.Up | SpriteBase.InputBits.Right | SpriteBase.InputBits.Down | SpriteBase.InputBits.Left | SpriteBase.InputBits.Button1 | SpriteBase.InputBits.Button2 | SpriteBase.InputBits.Button3 | SpriteBase.InputBits.Button4, false))
            {
              ReturnToPreviousMap(true);
            }
            else
            {
              // Up steps CurrentSlot with DecrementAndLoop. In save mode (SaveLoadDelete 0) the
              // loop never runs, so every slot can be chosen. Otherwise slots without a save are
              // skipped, and reaching slot 3 stops the loop even when no slot holds a save.
              if (IsInputPressed(m_ParentLayer.m_MenuDummy_1, SpriteBase.InputBits.Up, true))
              {
                ChangeCounter(Counter.CurrentSlot, CounterOperation.DecrementAndLoop);
                // For example, in load mode with saves in slots 0 and 2 only and CurrentSlot at 2,
                // Up moves to 1, finds no save there, and steps again to 0, where it stops.
                while (!SaveExists(Counter.CurrentSlot.CurrentValue, false) && Counter.CurrentSlot.CurrentValue != 3 && Counter.SaveLoadDelete.CurrentValue > 0)
                {
                  ChangeCounter(Counter.CurrentSlot, CounterOperation.DecrementAndLoop);
                }
              }

              // Down mirrors Up with IncrementAndLoop, skipping empty slots under the same
              // conditions.
              if (IsInputPressed(m_ParentLayer.m_MenuDummy_1, SpriteBase.InputBits.Down, true))
              {
                ChangeCounter(Counter.CurrentSlot, CounterOperation.IncrementAndLoop);
                while (!SaveExists(Counter.CurrentSlot.CurrentValue, false) && Counter.CurrentSlot.CurrentValue != 3 && Counter.SaveLoadDelete.CurrentValue > 0)
                {
                  ChangeCounter(Counter.CurrentSlot, CounterOperation.IncrementAndLoop);
                }
              }


              // Any of the four buttons acts on the current slot; slot 3 runs no save action, so a
              // button pressed there only transports the sprite.
              if (IsInputPressed(m_ParentLayer.m_MenuDummy_1, SpriteBase.InputBits.Button1 | SpriteBase.InputBits.Button2 | SpriteBase.InputBits.Button3 | SpriteBase.InputBits.Button4, true))
              {
                if (Counter.CurrentSlot.CurrentValue < 3)
                {
                  // SaveLoadDelete selects the action: 1 loads, 0 saves, and any other value
                  // deletes the slot's save.
                  if (Counter.SaveLoadDelete.CurrentValue == 1)
                  {
                    LoadGame(Counter.CurrentSlot.CurrentValue, false);
                  }
                  else
                  {
                    if (Counter.SaveLoadDelete.CurrentValue == 0)
                    {
                      SaveGame(Counter.CurrentSlot.CurrentValue, false);
                    }
                    else
                    {
                      DeleteSave(Counter.CurrentSlot.CurrentValue, false);
                    }
                  }
                }
                
                // Moving the sprite into this plan sets up the return test above, so after each
                // button press the map goes back to the previous one once all input is released.
                TransportToPlan(m_ParentLayer.m_MenuDummy_1, m_ParentLayer.m_HandleMenu, RelativePosition.CenterMiddle);
              }
            }
          }

        } //-- end plan HandleMenu

        public LoadText m_LoadText;

        /// <summary>
        /// Source region with no rules; SaveOrLoad copies it into the heading when SaveLoadDelete
        /// is 1.
        /// </summary>
        [Serializable] public class LoadText : PlanBase
        {
          private Main_Lyr m_ParentLayer;

          public LoadText(Main_Lyr ParentLayer)
          {
            m_ParentLayer = ParentLayer;
          }

          public override LayerBase ParentLayer
          {
            get {return m_ParentLayer;}
          }


          /// <summary>
          /// Sits right of SaveText's block at (231, 480), with the same 231 x 15 size; the corners
          /// below span (231, 480) to (462, 495).
          /// </summary>
          private Rectangle m_PlanRectangle = new Rectangle (
            231,
            480,
            231,
            15);
          
          
          public override Rectangle PlanRectangle{get{return m_PlanRectangle;}}
          
          
          private Coordinate[] m_Coords = new Coordinate[]{
            new Coordinate(   231,        480,        0),
            new Coordinate(   462,        495,        0),
          };
          
          
          protected override Coordinate[] Coordinates {get {return m_Coords;}}
        } //-- end plan LoadText

        public SaveOrLoad m_SaveOrLoad;

        /// <summary>
        /// The heading region at (132, 75); each frame its rules copy one of the three source
        /// blocks into it, all of which share its 231 x 15 size.
        /// </summary>
        [Serializable] public class SaveOrLoad : PlanBase
        {
          private Main_Lyr m_ParentLayer;

          public SaveOrLoad(Main_Lyr ParentLayer)
          {
            m_ParentLayer = ParentLayer;
          }

          public override LayerBase ParentLayer
          {
            get {return m_ParentLayer;}
          }


          private Rectangle m_PlanRectangle = new Rectangle (
            132,
            75,
            231,
            15);
          
          
          public override Rectangle PlanRectangle{get{return m_PlanRectangle;}}
          
          
          private Coordinate[] m_Coords = new Coordinate[]{
            new Coordinate(    132,         75,        0),
            new Coordinate(    363,         90,        0),
          };
          
          
          protected override Coordinate[] Coordinates {get {return m_Coords;}}
          public override void ExecuteRulesInternal()
          {
            
            // Same mode test as HandleMenu: 1 picks LoadText, 0 picks SaveText and any other value
            // picks DeleteText, each copied with top-left corners aligned.
            if (Counter.SaveLoadDelete.CurrentValue == 1)
            {
              CopyFrom(m_ParentLayer.m_LoadText, RelativePosition.TopLeft);
            }
            else
            {
              if (Counter.SaveLoadDelete.CurrentValue == 0)
              {
                CopyFrom(m_ParentLayer.m_SaveText, RelativePosition.TopLeft);
              }
              else
              {
                CopyFrom(m_ParentLayer.m_DeleteText, RelativePosition.TopLeft);
              }
            }
          }

        } //-- end plan SaveOrLoad

        public SaveText m_SaveText;

        /// <summary>
        /// Source region with no rules; SaveOrLoad copies it into the heading when SaveLoadDelete
        /// is 0.
        /// </summary>
        [Serializable] public class SaveText : PlanBase
        {
          private Main_Lyr m_ParentLayer;

          public SaveText(Main_Lyr ParentLayer)
          {
            m_ParentLayer = ParentLayer;
          }

          public override LayerBase ParentLayer
          {
            get {return m_ParentLayer;}
          }


          /// <summary>
          /// Top-left of the three source blocks, spanning (0, 480) to (231, 495), with LoadText
          /// beside it and DeleteText below it.
          /// </summary>
          private Rectangle m_PlanRectangle = new Rectangle (
            0,
            480,
            231,
            15);
          
          
          public override Rectangle PlanRectangle{get{return m_PlanRectangle;}}
          
          
          private Coordinate[] m_Coords = new Coordinate[]{
            new Coordinate(     0,        480,        0),
            new Coordinate(   231,        495,        0),
          };
          
          
          protected override Coordinate[] Coordinates {get {return m_Coords;}}
        } //-- end plan SaveText


        //-- Main Layer sprite/object list
        private MenuDummy m_MenuDummy_1;

        //-- Main Layer categories
        [Serializable] public class LayerSpriteCategories : LayerSpriteCategoriesBase
        {
          /// <summary>
          /// Holds only a back-reference to this layer; no categories are defined.
          /// </summary>
          private Main_Lyr m_layer;
          public LayerSpriteCategories(Main_Lyr layer)
          {
            m_layer = layer;
          }
        }
      } //-- // End of Main Layer Prototypes ==========
    } 
  }
