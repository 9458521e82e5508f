/*
 * Builds a two-layer menu screen: a tiled background and a main layer holding one menu pointer
 * sprite and eight plans, each an 11x15 box at x 154 and stacked by y. On each rules pass the map
 * hands control to the main layer. That layer runs every plan in a fixed order and then processes
 * its sprites. Each plan checks whether the pointer is centered in its box, and most then act on
 * Button3 by setting counters, loading slot 0, or leaving for the previous map or the save/load
 * map. Drawing renders the background and then the main layer, and flushes the display once at the
 * end.
 */
using CleanGame;
using Maps;

[System.Serializable]
public class Menu_Map : MapBase
{
	public Menu_Map.Background_Lyr m_Background;
	public Menu_Map.Main_Lyr m_Main;
	
	/// <summary>
	/// Nothing here assigns the four margins and they have no setter, so the overriding properties
	/// below always report 0.
	/// </summary>
	short m_ScrollMarginLeft = 0;
	short m_ScrollMarginTop = 0;
	short m_ScrollMarginRight = 0;
	short m_ScrollMarginBottom = 0;
	
	public override short ScrollMarginLeft
	{
		get { return this.m_ScrollMarginLeft; }
	}
	
	public override short ScrollMarginTop
	{
		get { return this.m_ScrollMarginTop; }
	}
	
	public override short ScrollMarginRight
	{
		get { return this.m_ScrollMarginRight; }
	}
	
	public override short ScrollMarginBottom
	{
		get { return this.m_ScrollMarginBottom; }
	}
	
	public Menu_Map.Background_Lyr Background
	{
		get { return m_Background; }
	}
	public Menu_Map.Main_Lyr Main
	{
		get { return m_Main; }
	}
	
	public Menu_Map( Display Disp ) : base( Disp )
	{
		// Background layer: buffers 9,6,0,0, a single column and row, and a 20x15 virtual size. It
		// passes int.MaxValue for the two extra base arguments, where the main layer passes 0.
		m_Background = new Background_Lyr( Tileset.MainTiles, this, 9, 6, 0, 0, 1, 1, 20, 15, new System.Drawing.Point(0,0), new System.Drawing.SizeF(1,1), "Background" );
		// Main layer: text tileset, a left buffer of 40, 59 columns by 32 rows, and no virtual
		// size.
		m_Main = new Main_Lyr( Tileset.CoolText, this, 40, 0, 0, 0, 59, 32, 0, 0, new System.Drawing.Point(0,0), new System.Drawing.SizeF(1,1), "Main" );
	}
	
	/// <summary>
	/// The background is drawn before the main layer so the menu text and pointer land on top of
	/// it. Each layer's sprite injections surround only its own Draw call.
	/// </summary>
	protected override void Draw()
	{
		m_Background.InjectSprites();
		m_Background.Draw();
		m_Background.ClearInjections();
		
		m_Main.InjectSprites();
		m_Main.Draw();
		m_Main.ClearInjections();
		
		// A single flush after both layers have drawn.
		m_Display.Flush();
	}

	public override void ExecuteRulesInternal()
	{
		m_Main.ExecuteRules();
	}
	
	/// <summary>
	/// Clamps each axis into the range [CurrentView size minus 640 or 480, 0] before moving the
	/// layers. Example: if CurrentView.Width - 640 is -200, an X of -500 becomes -200, and an X of
	/// 50 becomes 0.
	/// </summary>
	public override void Scroll( System.Drawing.Point position)
	{
		// An int.MinValue coordinate skips the lower clamp. Since it is not above 0, it reaches
		// Move unchanged.
		if( position.X != int.MinValue && position.X < CurrentView.Width - 640 )
			position.X = CurrentView.Width - 640;
		if( position.X > 0 )
			position.X = 0;
		if( position.Y != int.MinValue && position.Y < CurrentView.Height - 480 )
			position.Y = CurrentView.Height - 480;
		if( position.Y > 0 )
			position.Y = 0;
		
		// Both layers move by the same clamped point and both were built with a scroll rate of
		// 1,1.
		m_Background.Move( position );
		m_Main.Move( position );
	}
	
	// Layer Classes
	[System.Serializable]
	public class Background_Lyr : ByteLayer
	{
		public Menu_Map m_ParentMap;

		public Background_Lyr( Tileset Tileset, Menu_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name )
			: base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name )
		{
			m_ParentMap = ParentMap;

			// The background layer has an empty sprite collection, so its injections have no
			// sprites of this layer to work with.
			m_Sprites = new SpriteCollection();
			m_SpriteCategories = new LayerSpriteCategories( this );
		}

		/// <summary>
		/// Stores only its layer and adds no categories of its own.
		/// </summary>
		[System.Serializable]
		public class LayerSpriteCategories : LayerSpriteCategoriesBase
		{
			Menu_Map.Background_Lyr m_layer;

			public LayerSpriteCategories( Menu_Map.Background_Lyr layer )
			{
				m_layer = layer;
			}
		}
	}
	
	[System.Serializable]
	public class Main_Lyr : ByteLayer
	{
		public Menu_Map m_ParentMap;
		public Menu_Map.Main_Lyr.DeleteSave m_DeleteSave;
		public Menu_Map.Main_Lyr.LoadGame m_LoadGame;
		public Menu_Map.Main_Lyr.LoopBottom m_LoopBottom;
		public Menu_Map.Main_Lyr.LoopTop m_LoopTop;
		public Menu_Map.Main_Lyr.Restore m_Restore;
		public Menu_Map.Main_Lyr.Return m_Return;
		public Menu_Map.Main_Lyr.Sacrifice m_Sacrifice;
		public Menu_Map.Main_Lyr.SaveGame m_SaveGame;

		/// <summary>
		/// The only sprite on this layer. Every plan reads it through m_ParentLayer, so replacing
		/// it means updating every plan's checks.
		/// </summary>
		Sprites.MenuPointer m_MenuPointer_1;

		public Main_Lyr( Tileset Tileset, Menu_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, System.Drawing.Point Position, System.Drawing.SizeF ScrollRate, string Name )
			: base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, 0, 0, Name )
		{
			m_ParentMap = ParentMap;
			m_DeleteSave = new DeleteSave( this );
			m_LoadGame = new LoadGame( this );
			m_LoopBottom = new LoopBottom( this );
			m_LoopTop = new LoopTop( this );
			m_Restore = new Restore( this );
			m_Return = new Return( this );
			m_Sacrifice = new Sacrifice( this );
			m_SaveGame = new SaveGame( this );

			// Starts at 154,150, the top-left corner of SaveGame's box, so the first highlighted
			// entry is Save.
			m_MenuPointer_1 = new Sprites.MenuPointer( this, 154, 150, 0, 0, Sprites.MenuPointer.State.Main, 0, true, ParentMap.m_Display, Solidity.UndefinedSolidity, -1, 0 );

			m_Sprites = new SpriteCollection( m_MenuPointer_1 );
			m_SpriteCategories = new LayerSpriteCategories( this );
		}

		/// <summary>
		/// Runs every plan before ProcessSprites, so the plans see the pointer where it stood
		/// before this pass's sprite processing. LoopBottom runs before SaveGame and LoopTop before
		/// Return, so those two targets are checked in the same pass after a wrap.
		/// </summary>
		public override void ExecuteRulesInternal()
		{
			m_DeleteSave.ExecuteRules();
			m_LoadGame.ExecuteRules();
			m_LoopBottom.ExecuteRules();
			m_LoopTop.ExecuteRules();
			m_Restore.ExecuteRules();
			m_Return.ExecuteRules();
			m_Sacrifice.ExecuteRules();
			m_SaveGame.ExecuteRules();
			ProcessSprites();
		}

		[System.Serializable]
		public class DeleteSave : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			/// <summary>
			/// The rectangle and the coordinate pair describe the same box: 154+11=165 and
			/// 210+15=225. Keep both in step when moving an entry.
			/// </summary>
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 210, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,210,0), new Coordinate(165,225,0) };

			public DeleteSave( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				// Acts only when the pointer is centered within this box.
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					// Unlike Restore, Return and Sacrifice, this checks IsInputPressed with true
					// rather than waiting for the button to come back up.
					if( IsInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3, true ) )
					{
						// The value 2 here, 1 in LoadGame and the counter's minimum in SaveGame
						// tell the save/load map which action was chosen.
						Counter.SaveLoadDelete.CurrentValue = 2;
						// Leaves this menu first and then opens the save/load map. The same order
						// is used in LoadGame and SaveGame.
						ReturnToPreviousMap(true);
						SwitchToMap( typeof(SaveOrLoadGame_Map), false );
					}
				}
			}
		}

		[System.Serializable]
		public class LoadGame : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 180, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,180,0), new Coordinate(165,195,0) };

			public LoadGame( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					if( IsInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3, true ) )
					{
						Counter.SaveLoadDelete.CurrentValue = 1;
						ReturnToPreviousMap(true);
						// This plan passes true to SwitchToMap, while DeleteSave and SaveGame pass
						// false.
						SwitchToMap( typeof(SaveOrLoadGame_Map), true );
					}
				}
			}
		}

		[System.Serializable]
		public class LoopBottom : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			/// <summary>
			/// Sits at y 330, one step below Return at 300, so moving past the last entry lands the
			/// pointer here.
			/// </summary>
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 330, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,330,0), new Coordinate(165,345,0) };

			public LoopBottom( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					// Wraps the pointer from below the bottom entry to SaveGame, the top entry.
					TransportToPlan( m_ParentLayer.m_MenuPointer_1, m_ParentLayer.m_SaveGame, RelativePosition.CenterMiddle );
				}
			}
		}

		[System.Serializable]
		public class LoopTop : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			/// <summary>
			/// Sits at y 120, one step above SaveGame at 150.
			/// </summary>
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 120, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,120,0), new Coordinate(165,135,0) };

			public LoopTop( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					// Wraps the pointer from above the top entry to Return, the bottom entry.
					TransportToPlan( m_ParentLayer.m_MenuPointer_1, m_ParentLayer.m_Return, RelativePosition.CenterMiddle );
				}
			}
		}

		[System.Serializable]
		public class Restore : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 270, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,270,0), new Coordinate(165,285,0) };

			public Restore( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					// Button3 must have been pressed before and must not be pressed now, so this
					// fires when the button comes back up rather than when it goes down.
					if( WasInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3 ) &&
						!IsInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3, false ) )
					{
						// Only slot 0 is checked. Without a save in that slot, choosing this entry
						// does nothing.
						if( SaveExists( 0, true ) )
						{
							// Calls the inherited LoadGame method, not the nested LoadGame plan
							// class.
							this.LoadGame( 0, true );
						}
					}
				}
			}
		}

		[System.Serializable]
		public class Return : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 300, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,300,0), new Coordinate(165,315,0) };

			public Return( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					if( WasInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3 ) &&
						!IsInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3, false ) )
					{
						// Leaves the menu with no counter changes.
						ReturnToPreviousMap(true);
					}
				}
			}
		}

		[System.Serializable]
		public class Sacrifice : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 240, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,240,0), new Coordinate(165,255,0) };

			public Sacrifice( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					if( WasInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3 ) &&
						!IsInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3, false ) )
					{
						// Sets GlobalAction to 1 and Health to 0 before returning to the previous
						// map, so those values are already in place when that map resumes.
						Counter.GlobalAction.CurrentValue = 1;
						Counter.Health.CurrentValue = 0;
						ReturnToPreviousMap(true);
					}
				}
			}
		}

		[System.Serializable]
		public class SaveGame : PlanBase
		{
			Menu_Map.Main_Lyr m_ParentLayer;
			System.Drawing.Rectangle m_PlanRectangle = new System.Drawing.Rectangle( 154, 150, 11, 15 );
			Coordinate[] m_Coords = new Coordinate[] { new Coordinate(154,150,0), new Coordinate(165,165,0) };

			public SaveGame( Menu_Map.Main_Lyr ParentLayer )
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer
			{
				get { return m_ParentLayer; }
			}


			public override System.Drawing.Rectangle PlanRectangle
			{
				get { return m_PlanRectangle; }
			}

			protected override Coordinate[] Coordinates
			{
				get { return m_Coords; }
			}

			public override void ExecuteRulesInternal()
			{
				if( IsSpriteWithin( m_ParentLayer.m_MenuPointer_1, RelativePosition.CenterMiddle ) )
				{
					if( IsInputPressed( m_ParentLayer.m_MenuPointer_1, SpriteBase.InputBits.Button3, true ) )
					{
						// Sets the counter to its minimum, where LoadGame and DeleteSave assign
						// fixed values 1 and 2.
						ChangeCounter( Counter.SaveLoadDelete, CounterOperation.SetToMinimum );
						ReturnToPreviousMap(true);
						SwitchToMap( typeof(SaveOrLoadGame_Map), false );
					}
				}
			}
		}
		[System.Serializable]
		public class LayerSpriteCategories : LayerSpriteCategoriesBase
		{
			/// <summary>
			/// Stored but not read anywhere in this class.
			/// </summary>
			Menu_Map.Main_Lyr m_layer;

			public LayerSpriteCategories( Menu_Map.Main_Lyr layer )
			{
				m_layer = layer;
			}
		}
	}
}
