/*
 * Sets up one playable map made of three tile layers that all use the same tileset. Only the
 * foreground Main layer has sprites and rule objects (plans) that react to the player. On each
 * rule pass, the map hands control to Main, which runs its plans in a fixed order and then
 * processes sprites. Drawing works through the layers one at a time and flushes the display once
 * at the end. Scroll limits a requested offset to the map's bounds and then moves the two
 * scrolling layers. Plans reach sprites and other plans through their parent Main layer, whose
 * constructor must create plans and sprites before the category lists that copy those sprite
 * fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Input;

namespace CleanGame
{
	/// <summary>
	/// Marked [Serializable], as is every nested layer, plan and category type below, because .NET
	/// serialization requires this of each type it writes. Those types keep public or private
	/// references back to their parent layer or map, so serializing any one of them reaches the
	/// map's other objects through those fields.
	/// </summary>
	[Serializable]
	public class Tutorial_1_Map : MapBase
	{
		/// <summary>
		/// Draw and Scroll use these fields directly. The Background, InsideBackground and Main
		/// properties further down return the same objects.
		/// </summary>
		public Tutorial_1_Map.Background_Lyr m_Background;
		public Tutorial_1_Map.InsideBackground_Lyr m_InsideBackground;
		public Tutorial_1_Map.Main_Lyr m_Main;

		/// <summary>
		/// All four margins are 200 and are returned by the ScrollMargin overrides. No code in this
		/// class writes to these fields after initialization.
		/// </summary>
		private short m_ScrollMarginLeft = 200;
		private short m_ScrollMarginTop = 200;
		private short m_ScrollMarginRight = 200;
		private short m_ScrollMarginBottom = 200;

		/// <summary>
		/// Builds the three layers in the same order that Draw later draws them. All three share
		/// Tileset.MainTiles and the leading buffer arguments 9, 6, 0, 0.
		/// </summary>
		public Tutorial_1_Map(Display Disp) : base (Disp)
		{
			// Background uses a 1 × 1 grid with 59 virtual columns and 32 virtual rows. Its
			// ScrollRate is (0, 0), and Scroll never passes it a position either.
			m_Background = new Tutorial_1_Map.Background_Lyr(Tileset.MainTiles, this, 9, 6, 0, 0, 1, 1, 59, 32, new Point(0, 0), new SizeF(0, 0), "Background");
			// InsideBackground is a 1086 × 148 grid with no virtual size and a ScrollRate of (1,
			// 1), the same rate as Main.
			m_InsideBackground = new Tutorial_1_Map.InsideBackground_Lyr(Tileset.MainTiles, this, 9, 6, 0, 0, 1086, 148, 0, 0, new Point(0, 0), new SizeF(1, 1), "InsideBackground");
			// Main's 373 columns and 69 rows match the limits in Scroll: 373 × 32 = 11936 and 69 ×
			// 32 = 2208. If this grid size changes, those two constants in Scroll no longer line
			// up with it.
			m_Main = new Tutorial_1_Map.Main_Lyr(Tileset.MainTiles, this, 9, 6, 0, 0, 373, 69, 0, 0, new Point(0, 0), new SizeF(1, 1), "Main");
		}

		/// <summary>
		/// Like the three margin overrides after it, this getter returns a fixed 200 from its
		/// backing field.
		/// </summary>
		public override short ScrollMarginLeft
		{
			get
			{
				return m_ScrollMarginLeft;
			}
		}

		public override short ScrollMarginTop
		{
			get
			{
				return m_ScrollMarginTop;
			}
		}

		public override short ScrollMarginRight
		{
			get
			{
				return m_ScrollMarginRight;
			}
		}

		public override short ScrollMarginBottom
		{
			get
			{
				return m_ScrollMarginBottom;
			}
		}

		/// <summary>
		/// Typed accessors, so callers can reach layer-specific members such as Main's plans
		/// without casting from a base layer type.
		/// </summary>
		public Tutorial_1_Map.Background_Lyr Background
		{
			get
			{
				return m_Background;
			}
		}

		public Tutorial_1_Map.InsideBackground_Lyr InsideBackground
		{
			get
			{
				return m_InsideBackground;
			}
		}

		public Tutorial_1_Map.Main_Lyr Main
		{
			get
			{
				return m_Main;
			}
		}

		/// <summary>
		/// Draws Background, then InsideBackground, then Main. Each layer finishes its own inject,
		/// draw and clear sequence before the next layer begins.
		/// </summary>
		protected override void Draw()
		{
			// InjectSprites runs immediately before this layer's Draw, and ClearInjections runs
			// immediately after it. The same three-step pairing is repeated for each layer rather
			// than injecting all layers first.
			m_Background.InjectSprites();
			m_Background.Draw();
			m_Background.ClearInjections();
			m_InsideBackground.InjectSprites();
			m_InsideBackground.Draw();
			m_InsideBackground.ClearInjections();
			// Main is drawn last of the three, after both background layers.
			m_Main.InjectSprites();
			m_Main.Draw();
			m_Main.ClearInjections();
			// Flush is called a single time per Draw, after the last layer has drawn, not once per
			// layer.
			m_Display.Flush();
		}

		/// <summary>
		/// Only Main gets a rule pass. Background and InsideBackground have no rules to run and are
		/// not called here.
		/// </summary>
		public override void ExecuteRulesInternal()
		{
			m_Main.ExecuteRules();
		}

		/// <summary>
		/// Clamps the requested offset on each axis to the range [view size − map size, 0], then
		/// moves InsideBackground and Main to it. The value int.MinValue on an axis skips that
		/// axis's lower bound.
		/// </summary>
		public override void Scroll(Point position)
		{
			// For int.MinValue the lower bound is skipped, and the `> 0` check below does not
			// change a negative value, so int.MinValue reaches Move unchanged. Example: with a
			// view 640 wide, the bound is 640 − 11936 = −11296, so a request of −12000 becomes
			// −11296 while −5000 passes through unchanged.
			if (position.X != int.MinValue)
				if (position.X < this.CurrentView.Width - 11936) position.X = this.CurrentView.Width - 11936;

			// Runs after the lower bound. When the view is wider than 11936, the lower bound
			// itself is positive, and this line then resets X to 0. A request of 50 also ends at
			// 0.
			if (position.X > 0)
				position.X = 0;

			// Same rule for Y using 2208. Example: with a view 480 high, the bound is 480 − 2208 =
			// −1728, so a request of −2000 becomes −1728.
			if (position.Y != int.MinValue)
				if (position.Y < this.CurrentView.Height - 2208) position.Y = this.CurrentView.Height - 2208;

			if (position.Y > 0)
				position.Y = 0;
			// Both layers get the same clamped point. Background is not moved at all, consistent
			// with its (0, 0) ScrollRate.
			m_InsideBackground.Move(position);
			m_Main.Move(position);
		}

		/// <summary>
		/// A layer without sprites or rules. Its constructor installs an empty sprite collection
		/// and a category object that only remembers the layer.
		/// </summary>
		[Serializable]
		public class Background_Lyr : ByteLayer
		{
			public Tutorial_1_Map m_ParentMap;

			/// <summary>
			/// Forwards every argument to ByteLayer unchanged and adds int.MaxValue for the two
			/// parameters just before Name. Main passes 0, 0 in that position instead.
			/// </summary>
			public Background_Lyr(Tileset Tileset, Tutorial_1_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name) : base (Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
			{
				m_ParentMap = ParentMap;
				// The layer is given an empty collection, so m_Sprites holds an instance rather
				// than null.
				m_Sprites = new SpriteCollection();
				// Created after m_ParentMap and m_Sprites are set, and passed this layer.
				m_SpriteCategories = new LayerSpriteCategories(this);
			}

			/// <summary>
			/// Overrides none of the category properties, so any category read on this layer comes
			/// from LayerSpriteCategoriesBase.
			/// </summary>
			[Serializable]
			public class LayerSpriteCategories : LayerSpriteCategoriesBase
			{
				Tutorial_1_Map.Background_Lyr m_layer;

				public LayerSpriteCategories(Tutorial_1_Map.Background_Lyr layer)
				{
					m_layer = layer;
				}
			}
		}
		/// <summary>
		/// Same shape as Background_Lyr. Being a separate type lets the map's typed field and
		/// property tell the two background layers apart.
		/// </summary>
		[Serializable]
		public class InsideBackground_Lyr : ByteLayer
		{
			public Tutorial_1_Map m_ParentMap;

			/// <summary>
			/// Like Background_Lyr, passes int.MaxValue, int.MaxValue in the two slots where Main
			/// passes 0, 0.
			/// </summary>
			public InsideBackground_Lyr(Tileset Tileset, Tutorial_1_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name) : base (Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, int.MaxValue, int.MaxValue, Name)
			{
				m_ParentMap = ParentMap;
				// An empty collection here too, since this layer places no sprites.
				m_Sprites = new SpriteCollection();
				m_SpriteCategories = new LayerSpriteCategories(this);
			}

			[Serializable]
			public class LayerSpriteCategories : LayerSpriteCategoriesBase
			{
				Tutorial_1_Map.InsideBackground_Lyr m_layer;

				public LayerSpriteCategories(Tutorial_1_Map.InsideBackground_Lyr layer)
				{
					m_layer = layer;
				}
			}
		}
		/// <summary>
		/// The foreground layer. It holds all twelve sprites and all thirty plans, and its
		/// ExecuteRulesInternal is the only rule entry the map calls.
		/// </summary>
		[Serializable]
		public class Main_Lyr : ByteLayer
		{
			/// <summary>
			/// The sprite fields are private but readable by the nested plan and category classes.
			/// Each plan with rules reads m_Player_1, and the button plans read the three package
			/// fields.
			/// </summary>
			Sprites.BotMover m_BotMover_1;
			Sprites.Worm m_Worm_1;
			Sprites.Rocket m_Rocket_2;
			Sprites.Sprout m_Sprout_1;
			Sprites.BotEnergySource m_BotEnergySource_1;
			Sprites.BotBomber m_BotBomber_1;

			Sprites.Player m_Player_1;
			Sprites.Bombot m_Bombot_1;
			Sprites.Rocket m_Rocket_1;
			/// <summary>
			/// Three packages, one for each colour button. Each starts exactly at its chute plan's
			/// coordinate: cyan at 2880, pink at 2816, yellow at 2752, all at y = 1120.
			/// </summary>
			Sprites.Package m_CyanPackage;
			Sprites.Package m_YellowPackage;
			Sprites.Package m_PinkPackage;
			public Tutorial_1_Map m_ParentMap;

			/// <summary>
			/// Thirty plans, public so that one plan can read another through m_ParentLayer, as the
			/// buttons do with the chute plans.
			/// </summary>
			public Tutorial_1_Map.Main_Lyr.BiohazardMessage m_BiohazardMessage;
			public Tutorial_1_Map.Main_Lyr.BiologyMessage1 m_BiologyMessage1;
			public Tutorial_1_Map.Main_Lyr.BiologyMessage2 m_BiologyMessage2;
			public Tutorial_1_Map.Main_Lyr.BiologyMessage3 m_BiologyMessage3;
			public Tutorial_1_Map.Main_Lyr.BombMessage m_BombMessage;
			public Tutorial_1_Map.Main_Lyr.BombotMessage m_BombotMessage;
			public Tutorial_1_Map.Main_Lyr.CheckpointMessage m_CheckpointMessage;
			public Tutorial_1_Map.Main_Lyr.CoinMessage m_CoinMessage;
			public Tutorial_1_Map.Main_Lyr.CrouchMessage m_CrouchMessage;
			public Tutorial_1_Map.Main_Lyr.CyanButton m_CyanButton;
			public Tutorial_1_Map.Main_Lyr.CyanChute m_CyanChute;
			public Tutorial_1_Map.Main_Lyr.FaucetMessage m_FaucetMessage;
			public Tutorial_1_Map.Main_Lyr.HealthMessage m_HealthMessage;
			public Tutorial_1_Map.Main_Lyr.HurtTilesMessage m_HurtTilesMessage;
			public Tutorial_1_Map.Main_Lyr.LadderMessage m_LadderMessage;
			public Tutorial_1_Map.Main_Lyr.NanoDestructorMessage m_NanoDestructorMessage;
			public Tutorial_1_Map.Main_Lyr.PackageMessage m_PackageMessage;
			public Tutorial_1_Map.Main_Lyr.PinkButton m_PinkButton;
			public Tutorial_1_Map.Main_Lyr.PinkChute m_PinkChute;
			public Tutorial_1_Map.Main_Lyr.QuickExit m_QuickExit;
			public Tutorial_1_Map.Main_Lyr.QuickExitMessage m_QuickExitMessage;
			public Tutorial_1_Map.Main_Lyr.RocketMessage m_RocketMessage;
			public Tutorial_1_Map.Main_Lyr.ScrollToPlayer1 m_ScrollToPlayer1;
			public Tutorial_1_Map.Main_Lyr.SnowflakeMessage m_SnowflakeMessage;
			public Tutorial_1_Map.Main_Lyr.TorchCrateMessage m_TorchCrateMessage;
			public Tutorial_1_Map.Main_Lyr.TorchMessage m_TorchMessage;
			public Tutorial_1_Map.Main_Lyr.VineMessage m_VineMessage;
			public Tutorial_1_Map.Main_Lyr.Welcome_message m_Welcome_message;
			public Tutorial_1_Map.Main_Lyr.YellowButton m_YellowButton;
			public Tutorial_1_Map.Main_Lyr.YellowChute m_YellowChute;

			/// <summary>
			/// Constructs the plans first, then the sprites, then the sprite list and categories.
			/// The last two steps depend on the sprite fields already being assigned.
			/// </summary>
			public Main_Lyr(Tileset Tileset, Tutorial_1_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name) : base (Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, 0, 0, Name)
			{
				m_ParentMap = ParentMap;
				// The plan constructors only store this layer, so creating them before the sprites
				// is harmless. Their rules read sprite fields only when they run.
				m_BiohazardMessage = new Tutorial_1_Map.Main_Lyr.BiohazardMessage(this);
				m_BiologyMessage1 = new Tutorial_1_Map.Main_Lyr.BiologyMessage1(this);
				m_BiologyMessage2 = new Tutorial_1_Map.Main_Lyr.BiologyMessage2(this);
				m_BiologyMessage3 = new Tutorial_1_Map.Main_Lyr.BiologyMessage3(this);
				m_BombMessage = new Tutorial_1_Map.Main_Lyr.BombMessage(this);
				m_BombotMessage = new Tutorial_1_Map.Main_Lyr.BombotMessage(this);
				m_CheckpointMessage = new Tutorial_1_Map.Main_Lyr.CheckpointMessage(this);
				m_CoinMessage = new Tutorial_1_Map.Main_Lyr.CoinMessage(this);
				m_CrouchMessage = new Tutorial_1_Map.Main_Lyr.CrouchMessage(this);
				// Each colour button and its chute are separate plans. The button looks up its
				// chute's first coordinate when pressed.
				m_CyanButton = new Tutorial_1_Map.Main_Lyr.CyanButton(this);
				m_CyanChute = new Tutorial_1_Map.Main_Lyr.CyanChute(this);
				m_FaucetMessage = new Tutorial_1_Map.Main_Lyr.FaucetMessage(this);
				m_HealthMessage = new Tutorial_1_Map.Main_Lyr.HealthMessage(this);
				m_HurtTilesMessage = new Tutorial_1_Map.Main_Lyr.HurtTilesMessage(this);
				m_LadderMessage = new Tutorial_1_Map.Main_Lyr.LadderMessage(this);
				m_NanoDestructorMessage = new Tutorial_1_Map.Main_Lyr.NanoDestructorMessage(this);
				m_PackageMessage = new Tutorial_1_Map.Main_Lyr.PackageMessage(this);
				m_PinkButton = new Tutorial_1_Map.Main_Lyr.PinkButton(this);
				m_PinkChute = new Tutorial_1_Map.Main_Lyr.PinkChute(this);
				m_QuickExit = new Tutorial_1_Map.Main_Lyr.QuickExit(this);
				m_QuickExitMessage = new Tutorial_1_Map.Main_Lyr.QuickExitMessage(this);
				m_RocketMessage = new Tutorial_1_Map.Main_Lyr.RocketMessage(this);
				// Has no area and no coordinates of its own. Its rule only keeps the player in
				// view.
				m_ScrollToPlayer1 = new Tutorial_1_Map.Main_Lyr.ScrollToPlayer1(this);
				m_SnowflakeMessage = new Tutorial_1_Map.Main_Lyr.SnowflakeMessage(this);
				m_TorchCrateMessage = new Tutorial_1_Map.Main_Lyr.TorchCrateMessage(this);
				m_TorchMessage = new Tutorial_1_Map.Main_Lyr.TorchMessage(this);
				m_VineMessage = new Tutorial_1_Map.Main_Lyr.VineMessage(this);
				m_Welcome_message = new Tutorial_1_Map.Main_Lyr.Welcome_message(this);
				m_YellowButton = new Tutorial_1_Map.Main_Lyr.YellowButton(this);
				m_YellowChute = new Tutorial_1_Map.Main_Lyr.YellowChute(this);
				// The first two numbers passed to each sprite are its position on this layer.
				// BotMover sits at (5760, 1056) and BotBomber 32 px to its right at (5792, 1056).
				// Every sprite receives the map's m_Display.
				m_BotMover_1 = new Sprites.BotMover(this, 5760, 1056, 0, 0, Sprites.BotMover.State.Follow, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 0);
				m_Worm_1 = new Sprites.Worm(this, 5896, 1215, 0, 0, Sprites.Worm.State.Left, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0);
				m_Rocket_2 = new Sprites.Rocket(this, 4640, 1376, 0, 0, Sprites.Rocket.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0);
				m_Sprout_1 = new Sprites.Sprout(this, 5440, 768, 0, 0, Sprites.Sprout.State.Seed, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 3333, 0, 411154, 0);
				m_BotEnergySource_1 = new Sprites.BotEnergySource(this, 5719, 1132, 0, 0, Sprites.BotEnergySource.State.OnCollision, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 0, 200, 0);
				m_BotBomber_1 = new Sprites.BotBomber(this, 5792, 1056, 0, 0, Sprites.BotBomber.State.Bomb, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 0);
				// The player starts at (291, 1405). That x lies inside Welcome_message's 288–320
				// span, 35 px above its top edge of 1440.
				m_Player_1 = new Sprites.Player(this, 291, 1405, 0, 0, Sprites.Player.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 0, 1, 0, 0, 0);
				m_Bombot_1 = new Sprites.Bombot(this, 3904, 1344, 0, 0, Sprites.Bombot.State.Right, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0, 210, 0, 10, 30);
				m_Rocket_1 = new Sprites.Rocket(this, 4736, 1376, 0, 0, Sprites.Rocket.State.Up, 0, true, ParentMap.m_Display, Solidity.Standard, -1, 0);
				// The packages are the only sprites given false in the eighth argument where every
				// other sprite gets true. The colour buttons call ActivateSprite on them. They
				// also differ from each other only in the last argument.
				m_CyanPackage = new Sprites.Package(this, 2880, 1120, 0, 0, Sprites.Package.State.Main, 0, false, ParentMap.m_Display, Solidity.Standard, -16711681);
				m_YellowPackage = new Sprites.Package(this, 2752, 1120, 0, 0, Sprites.Package.State.Main, 0, false, ParentMap.m_Display, Solidity.Standard, -256);
				m_PinkPackage = new Sprites.Package(this, 2816, 1120, 0, 0, Sprites.Package.State.Main, 0, false, ParentMap.m_Display, Solidity.Standard, -65281);
				// Lists all twelve sprites. Sprout is included here even though no category list
				// below contains it.
				m_Sprites = new SpriteCollection(m_BotMover_1, m_Worm_1, m_Rocket_2, m_Sprout_1, m_BotEnergySource_1, m_BotBomber_1, m_Player_1, m_Bombot_1, m_Rocket_1, m_CyanPackage, m_YellowPackage, m_PinkPackage);
				// Must follow the sprite assignments. The category constructor copies the sprite
				// fields into its lists, and a field that is still null at that moment would be
				// stored as null.
				m_SpriteCategories = new LayerSpriteCategories(this);
			}

			
			/// <summary>
			/// Runs 27 plans in a fixed order and then ProcessSprites. The three chute plans are
			/// never run, because they have no rules and only supply a point. Running plans first
			/// means a package that a button activates and moves is already at its new position
			/// when ProcessSprites runs in the same pass.
			/// </summary>
			public override void ExecuteRulesInternal()
			{
				m_BiohazardMessage.ExecuteRules();
				m_BiologyMessage1.ExecuteRules();
				m_BiologyMessage2.ExecuteRules();
				m_BiologyMessage3.ExecuteRules();
				m_BombMessage.ExecuteRules();
				m_BombotMessage.ExecuteRules();
				m_CheckpointMessage.ExecuteRules();
				m_CoinMessage.ExecuteRules();
				m_CrouchMessage.ExecuteRules();
				// The colour buttons run in the order cyan, pink, yellow, each at its position in
				// this list.
				m_CyanButton.ExecuteRules();
				m_FaucetMessage.ExecuteRules();
				m_HealthMessage.ExecuteRules();
				m_HurtTilesMessage.ExecuteRules();
				m_LadderMessage.ExecuteRules();
				m_NanoDestructorMessage.ExecuteRules();
				m_PackageMessage.ExecuteRules();
				m_PinkButton.ExecuteRules();
				// QuickExit may call SwitchToMap in the middle of this sequence, while later plans
				// in the list are still to be called.
				m_QuickExit.ExecuteRules();
				m_QuickExitMessage.ExecuteRules();
				m_RocketMessage.ExecuteRules();
				// The camera-follow plan runs on every pass, with no condition in its rule.
				m_ScrollToPlayer1.ExecuteRules();
				m_SnowflakeMessage.ExecuteRules();
				m_TorchCrateMessage.ExecuteRules();
				m_TorchMessage.ExecuteRules();
				m_VineMessage.ExecuteRules();
				m_Welcome_message.ExecuteRules();
				m_YellowButton.ExecuteRules();
				// The last step of each pass, after every plan has had its turn.
				ProcessSprites();
			}

			/// <summary>
			/// The template for the message plans: a 32 × 32 area, its two corner coordinates, and
			/// a rule that shows fixed text when the player touches the area and presses the
			/// button.
			/// </summary>
			[Serializable]
			public class BiohazardMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				/// <summary>
				/// The area is (5184, 1248)–(5216, 1280). The two Coordinates below are its
				/// top-left and bottom-right corners, so if the area moves, both need to move with
				/// it.
				/// </summary>
				private Rectangle m_PlanRectangle = new Rectangle(5184, 1248, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(5184, 1248, 0), new Coordinate(5216, 1280, 0)};

				public BiohazardMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Nested checks: the player must touch the area, and IsInputPressed must pass for
				/// Button2 in the same pass. The message is shown on any pass where both hold, not
				/// only the first.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Don't be afraid to enter the\r\nbiohazard containment area. The\r\nperimeter is designed only to\r\ndestroy microorganisms, not animals\r\nand people (as which you probably\r\nqualify). You may pick up some\r\nmicrobes while in that area, and\r\nthe perimeter will simply ensure\r\nthat they do not leave the area.");
				}
			}
			/// <summary>
			/// A message plan at (5472, 1184), with the same area-plus-corners layout as
			/// BiohazardMessage.
			/// </summary>
			[Serializable]
			public class BiologyMessage1 : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(5472, 1184, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(5472, 1184, 0), new Coordinate(5504, 1216, 0)};

				public BiologyMessage1(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same two-step gate as BiohazardMessage: the player touches the area, then the
				/// Button2 check passes. Only the text differs.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Time to learn a little biology. The\r\nworm is patrolling the ladder which\r\nmakes it hard to pass without being\r\nhurt (yeah, that's right, touching\r\nworms hurts for some reason).\r\nFortunately someone has set us up\r\nthe bomb (all your base are\r\nbelong to them). Actually, it's\r\ncalled a nano-bot.  Normally they\r\nare too small to see, but these\r\nbots emit images of symbols to make\r\nworking with them easier. These\r\nimages not only make it possible to\r\nsee where the bots are, but allow\r\nyou to see what they do and how\r\nthey interact. Go take a closer\r\nlook at that bot and read more\r\nabout it.");
				}
			}
			/// <summary>
			/// A message plan at (5664, 1216), placed between the BiologyMessage1 area and the bot
			/// sprites near x = 5719–5792.
			/// </summary>
			[Serializable]
			public class BiologyMessage2 : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(5664, 1216, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(5664, 1216, 0), new Coordinate(5696, 1248, 0)};

				public BiologyMessage2(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. The text is one literal passed whole to
				/// ShowMessage, including its escape characters.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("This bot is composed of 3 elements.\r\nThe movement node indicates all 4 \u0008\r\ndirections meaning that it will\r\nfollow the nearest enemy. The\r\naction node indicates a bomb \t,\r\nmeaning that this bot can drop 1\r\nbomb. Both of these nodes require\r\npower sources. The bomb node is\r\nalready attached to a collision\r\npower source \u000b, which means that it\r\nwill be activated when the power\r\nsource comes in contact with an\r\nenemy. You need only supply a power\r\nsource for the movement node in\r\norder to make the whole nano-bot\r\nmove. If it can chase down that\r\nworm, that should cause the bomb\r\nto activate clearing up your\r\nproblem. Check the bunker below the\r\nprevious message for more\r\ninformation on power sources.");
				}
			}
			/// <summary>
			/// A message plan at (5632, 1504), the lowest of the three biology areas.
			/// </summary>
			[Serializable]
			public class BiologyMessage3 : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(5632, 1504, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(5632, 1504, 0), new Coordinate(5664, 1536, 0)};

				public BiologyMessage3(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate as the other message plans.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("This bio-fountain is perhaps the\r\nsimplest means to acquire nano-bot\r\ncomponents. Once you have them,\r\nselect the constant power source \f\r\nnode from your inventory. Stand on\r\nthe ledge on top of this bunker and\r\nrelease the bot component with the\r\nuse button (Enter by default). Make\r\nsure there is a straight path from\r\nyour position to the nano-bot\r\nbecause this component is very\r\nfragile and will self-destruct if\r\nit hits anything along the way. It\r\nattaches to any node that requires\r\npower and supplies constant energy\r\nfor a limited time. It's attracted\r\ndirectly to the nearest such node\r\nthat is in range.");
				}
			}
			/// <summary>
			/// A message plan at (3488, 1248)–(3520, 1280).
			/// </summary>
			[Serializable]
			public class BombMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(3488, 1248, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(3488, 1248, 0), new Coordinate(3520, 1280, 0)};

				public BombMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Shows its text only while the player touches the area and the Button2 check
				/// passes.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Some fool has stacked crates of\r\nexplosives here making it\r\nimpassable! Fortunately the bomb\r\nartillery room is right here too.\r\nGo pick up a bomb and drop it\r\nnext to a crate using the Use key\r\n(Enter by default). Stand back\r\nbefore it blows! (If you pressed\r\nspace and arrow at the wrong time\r\naccidentally, you may need to hold\r\nspace and use the arrow keys to re-\r\nselect the bomb from your\r\ninventory.)");
				}
			}
			/// <summary>
			/// A message plan at (4064, 1152). The Bombot sprite it refers to starts at (3904,
			/// 1344).
			/// </summary>
			[Serializable]
			public class BombotMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(4064, 1152, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(4064, 1152, 0), new Coordinate(4096, 1184, 0)};

				public BombotMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. Nothing here acts on the Bombot sprite; the plan
				/// only shows text.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("There's a bomb robot trapped in the\r\nfreezer. If you free it, you might\r\nnot need to use as many of your own\r\nbombs to eliminate those explosive\r\ncrates. It's trapped by blocks of\r\nice. Those are harder to melt. If\r\nYou ignite the torch with an\r\nexplosion, that will provide lots\r\nof warmth. The robot can be\r\ndangerous when you don't want it.\r\nWater will destroy it, but be\r\ncareful not to destroy it before\r\nyou're done with it.");
				}
			}
			/// <summary>
			/// A message plan at (4960, 1376)–(4992, 1408).
			/// </summary>
			[Serializable]
			public class CheckpointMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(4960, 1376, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(4960, 1376, 0), new Coordinate(4992, 1408, 0)};

				public CheckpointMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same gate as the other message plans. This rule only shows text and registers
				/// nothing itself.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("This is a checkpoint flag. When you\r\ntouch one, you automatically\r\nregister a checkpoint. If you press\r\nthe select button (space), you can\r\neasily save the game here. But you\r\ncan actually save the game at any\r\npoint by accessing the menu with\r\nbutton 4 (shift by default). The\r\ncheckpoint just provides an easy\r\nway to save at suggested points\r\nthat are safe to save. From the\r\nmenu, you can also return to the\r\nlast checkpoint, but you will lose\r\neverything you accomplished since.");
				}
			}
			/// <summary>
			/// The shortest message in the map, in a 32 × 32 area at (704, 1472).
			/// </summary>
			[Serializable]
			public class CoinMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(704, 1472, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(704, 1472, 0), new Coordinate(736, 1504, 0)};

				public CoinMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Collect coins by touching them.");
				}
			}
			/// <summary>
			/// A message plan at (1472, 1056).
			/// </summary>
			[Serializable]
			public class CrouchMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(1472, 1056, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(1472, 1056, 0), new Coordinate(1504, 1088, 0)};

				public CrouchMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. The jump behaviour the text describes is not
				/// handled by this plan.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Who designed such a ridiculously\r\nhigh ledge!? You'll have to jump\r\nextra high to reach it. You can\r\ncrouch by pressing down. If you\r\njump from a crouched position,\r\nyou'll reach much higher.");
				}
			}
			/// <summary>
			/// Lets the player drop the cyan package. Unlike the message plans, it tests the
			/// player's centre point and also changes a counter.
			/// </summary>
			[Serializable]
			public class CyanButton : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				/// <summary>
				/// The button area is (2880, 1344). It shares its x with the cyan chute and package
				/// at (2880, 1120), 224 px higher.
				/// </summary>
				private Rectangle m_PlanRectangle = new Rectangle(2880, 1344, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2880, 1344, 0), new Coordinate(2912, 1376, 0)};

				public CyanButton(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// IsSpriteWithin with CenterMiddle is used here instead of IsSpriteTouching, so
				/// the outer check is about the player's centre relative to the area, not any
				/// overlap.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteWithin(m_ParentLayer.m_Player_1, RelativePosition.CenterMiddle))
					{
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
						{
							// ActivateSprite runs before TransportToPoint, in that order. Each
							// press activates the package again and places it back at the chute
							// point, so a second press moves an already placed package back to
							// (2880, 1120).
							this.ActivateSprite(m_ParentLayer.m_CyanPackage);
							// Reads the first coordinate of the CyanChute plan, (2880, 1120),
							// through its indexer and converts it to a Point.
							this.TransportToPoint(this.m_ParentLayer.m_CyanPackage, (Point)this.m_ParentLayer.m_CyanChute[0]);
						}
						// Outside the Button2 check, so this runs on every pass while the player's
						// centre is within the area, whether or not the button is pressed.
						this.ChangeCounter(Counter.CanAccessInventory, CounterOperation.SetToMinimum);
					}
				}
			}
			/// <summary>
			/// Holds only the cyan drop point. It has no area and no rules and is never run;
			/// CyanButton reads its first coordinate.
			/// </summary>
			[Serializable]
			public class CyanChute : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				/// <summary>
				/// Index 0 is the only entry and is what CyanButton uses, so this array must keep
				/// at least that one coordinate.
				/// </summary>
				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2880, 1120, 0)};

				public CyanChute(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}
			}
			/// <summary>
			/// A message plan at (1728, 1056), 256 px right of CrouchMessage.
			/// </summary>
			[Serializable]
			public class FaucetMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(1728, 1056, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(1728, 1056, 0), new Coordinate(1760, 1088, 0)};

				public FaucetMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. Neither this plan nor any other here changes the
				/// fire or faucet tiles.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("This fire is too dangerous to avoid\r\nand get past. You'll have to put it\r\nout. Touching the faucets above\r\nwill drip water onto the fire. That\r\nshould do the trick.");
				}
			}
			/// <summary>
			/// A message plan at (2272, 1344)–(2304, 1376).
			/// </summary>
			[Serializable]
			public class HealthMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(2272, 1344, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2272, 1344, 0), new Coordinate(2304, 1376, 0)};

				public HealthMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate; it shows text only and adds no health.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("After all that fire, you may need\r\nsome first aid. Pick up health to\r\nrecover, or stand in the health\r\nfountain to recover an unlimited\r\namount of health.");
				}
			}
			/// <summary>
			/// A message plan at (928, 1472), 224 px right of CoinMessage on the same row.
			/// </summary>
			[Serializable]
			public class HurtTilesMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(928, 1472, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(928, 1472, 0), new Coordinate(960, 1504, 0)};

				public HurtTilesMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Fire will hurt you if you touch it.\r\nSpikes will kill you instantly.\r\nAvoid touching these. Jump over.");
				}
			}
			/// <summary>
			/// A message plan at (1888, 1184)–(1920, 1216).
			/// </summary>
			[Serializable]
			public class LadderMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(1888, 1184, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(1888, 1184, 0), new Coordinate(1920, 1216, 0)};

				public LadderMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Ladders are also climbable, of\r\ncourse. Just press up to climb.");
				}
			}
			/// <summary>
			/// A message plan at (6016, 1216), the rightmost plan area in the map.
			/// </summary>
			[Serializable]
			public class NanoDestructorMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(6016, 1216, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(6016, 1216, 0), new Coordinate(6048, 1248, 0)};

				public NanoDestructorMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. The escape character in the text is passed to
				/// ShowMessage unchanged.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("The world could get ugly if\r\ncluttered with nano-bots, so\r\nbiohazard containment fields often\r\nsurround areas where these\r\nmicroorganisms are expected to be\r\ncommonly used. Furthermore, you\r\nhave an unlimited supply of nano-\r\nbot destructors \u000e. Please keep our\r\nworld tidy by releasing a nano-bot\r\ndestructor to dispose of any\r\nobsolete nano-bots. If you release\r\nan extra destructor by mistake, be\r\naware that destructors can also\r\ndestroy other destructors! Also, be\r\naware that when you walk through a\r\nbiohazard perimeter, all the\r\nnano-bot components you are\r\ncarrying will be destroyed (except\r\ndestructors).");
				}
			}
			/// <summary>
			/// A message plan at (2688, 1344), 64 px left of the yellow button on the same row as
			/// the three colour buttons.
			/// </summary>
			[Serializable]
			public class PackageMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(2688, 1344, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2688, 1344, 0), new Coordinate(2720, 1376, 0)};

				public PackageMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. The package behaviour it describes lives in the
				/// three button plans.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Conveyor belts move anything that\r\nfalls onto them, including you.\r\nTry pushing these buttons to drop\r\nsome packages that you can push\r\nonto the spikes so you can safely\r\nwalk over them. Push the button\r\nagain if you need to re-position\r\nthe package.");
				}
			}
			/// <summary>
			/// Pink counterpart of CyanButton. Its area is (2816, 1344), directly below the pink
			/// chute at (2816, 1120).
			/// </summary>
			[Serializable]
			public class PinkButton : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(2816, 1344, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2816, 1344, 0), new Coordinate(2848, 1376, 0)};

				public PinkButton(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same logic as CyanButton: the player's centre must be within the area, Button2
				/// activates and moves the pink package, and the counter is changed on every pass
				/// inside.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteWithin(m_ParentLayer.m_Player_1, RelativePosition.CenterMiddle))
					{
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
						{
							this.ActivateSprite(m_ParentLayer.m_PinkPackage);
							// Uses PinkChute's first coordinate, (2816, 1120), which is also where
							// the pink package was created.
							this.TransportToPoint(this.m_ParentLayer.m_PinkPackage, (Point)this.m_ParentLayer.m_PinkChute[0]);
						}
						// Runs whether or not Button2 was pressed, as long as the player's centre
						// is within this button.
						this.ChangeCounter(Counter.CanAccessInventory, CounterOperation.SetToMinimum);
					}
				}
			}
			/// <summary>
			/// Drop point for the pink package only; it has no area and no rules.
			/// </summary>
			[Serializable]
			public class PinkChute : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2816, 1120, 0)};

				public PinkChute(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}
			}
			/// <summary>
			/// Switches to the world map as soon as the player's centre is within (96, 1472)–(128,
			/// 1504), with no button press needed.
			/// </summary>
			[Serializable]
			public class QuickExit : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(96, 1472, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(96, 1472, 0), new Coordinate(128, 1504, 0)};

				public QuickExit(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				public override void ExecuteRulesInternal()
				{
					// SwitchToMap is called on every pass where the check holds. There is no
					// was-touching test like Welcome_message's.
					if (this.IsSpriteWithin(m_ParentLayer.m_Player_1, RelativePosition.CenterMiddle))
					{
						// Passes World_Map's type rather than an instance, together with true.
						this.SwitchToMap(typeof(World_Map), true);
					}
				}
			}
			/// <summary>
			/// A message plan at (192, 1472), 96 px right of the QuickExit area.
			/// </summary>
			[Serializable]
			public class QuickExitMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(192, 1472, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(192, 1472, 0), new Coordinate(224, 1504, 0)};

				public QuickExitMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. This plan only shows text; the switch itself is
				/// QuickExit's rule.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("If you don't need this tutorial, you\r\ncan take the shortcut to the world\r\nmap through this doorway.");
				}
			}
			/// <summary>
			/// A message plan at (4736, 1248). The Rocket_1 sprite starts below it at (4736, 1376),
			/// on the same x.
			/// </summary>
			[Serializable]
			public class RocketMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(4736, 1248, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(4736, 1248, 0), new Coordinate(4768, 1280, 0)};

				public RocketMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate. It does not touch the rocket sprites.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Sometimes even throwing a torch\r\nwon't get you the explosion you\r\nneed where you need it. But torches\r\n(and other forms of fire) can\r\nignite rockets (which can ignite\r\nother rockets). Try throwing a\r\ntorch on the rocket down there. You\r\ncan't get through here, but the\r\ncrates down here can blow open an\r\nentrance above.");
				}
			}
			/// <summary>
			/// Has no area, and its Coordinates array is empty, so it is not placed anywhere in the
			/// map.
			/// </summary>
			[Serializable]
			public class ScrollToPlayer1 : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				/// <summary>
				/// Empty on purpose for this plan. Nothing in this class indexes it.
				/// </summary>
				private Coordinate[] m_Coords = new Coordinate[] {};

				public ScrollToPlayer1(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Unconditional: it asks for the player to be scrolled into view on every rule
				/// pass, after the plans listed before it in Main's order.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					ScrollSpriteIntoView(m_ParentLayer.m_Player_1, true);
				}
			}
			/// <summary>
			/// A message plan at (1632, 864), the highest area in the map.
			/// </summary>
			[Serializable]
			public class SnowflakeMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(1632, 864, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(1632, 864, 0), new Coordinate(1664, 896, 0)};

				public SnowflakeMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Melting snowflakes is another way\r\nto drip water. Just touch them and\r\nthey melt.");
				}
			}
			/// <summary>
			/// A message plan at (4544, 1376)–(4576, 1408).
			/// </summary>
			[Serializable]
			public class TorchCrateMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(4544, 1376, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(4544, 1376, 0), new Coordinate(4576, 1408, 0)};

				public TorchCrateMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Sometimes bombs won't work or are\r\ntoo dangerous with the explosions\r\nand the mayhem and pain in the\r\nglavin. Try standing on that ledge\r\nto throw a torch at the explosive\r\ncrates. Unlike bombs, thrown\r\ntorches don't hurt you, and they\r\nignite things more quickly.");
				}
			}
			/// <summary>
			/// A message plan at (4480, 1216), 64 px left of and 160 px above TorchCrateMessage.
			/// </summary>
			[Serializable]
			public class TorchMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(4480, 1216, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(4480, 1216, 0), new Coordinate(4512, 1248, 0)};

				public TorchMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate; the inventory selection it describes happens
				/// elsewhere.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("Bombs are not the only things you\r\ncan carry around and use. When\r\nyou're not standing in front of a\r\nmessage, try holding down the\r\nselection button (space by default)\r\nand using the arrow keys to select\r\nanother item. Pick up the torches\r\nover there, and then you'll have\r\nanother item to use. The currently\r\nselected item is always displayed\r\nat the top of the screen along with\r\nthe quantity of that item that\r\nyou are carrying.");
				}
			}
			/// <summary>
			/// A message plan at (512, 1408)–(544, 1440).
			/// </summary>
			[Serializable]
			public class VineMessage : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(512, 1408, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(512, 1408, 0), new Coordinate(544, 1440, 0)};

				public VineMessage(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same touch and Button2 gate.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1))
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
							this.ShowMessage("The default button for jumping is\r\nCtrl. Up is used for climbing.\r\nYou can climb vines. Just stand in\r\nin front of the vine and press up\r\nor down to begin climbing.\r\nMoving off the vine will stop.");
				}
			}
			/// <summary>
			/// The one message that appears without a button press. It fires on the pass when the
			/// player starts touching its area at (288, 1440).
			/// </summary>
			[Serializable]
			public class Welcome_message : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(288, 1440, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(288, 1440, 0), new Coordinate(320, 1472, 0)};

				public Welcome_message(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// The condition is true only on a pass where the player touches the area but did
				/// not touch it on the previous check. Staying inside does not reshow the message,
				/// while leaving and coming back shows it again.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteTouching(m_ParentLayer.m_Player_1) && (!(this.WasSpriteTouching(m_ParentLayer.m_Player_1))))
					{
						// Dismissal and background are set before ShowMessage, so they are in
						// place when this message is shown. The dismissal uses the Second and
						// FreezeInputs flags combined, with 1.
						this.SetMessageDismissal(GeneralRules.ButtonSpecifier.Second | GeneralRules.ButtonSpecifier.FreezeInputs, 1);
						// A black background with 196 as the second argument.
						this.SetMessageBackground(KnownColor.Black, 196);
						this.ShowMessage("Welcome! Use this area to familiarize\r\nyourself with the basics of the game.\r\nThis message displays automatically\r\nwhen you touch it, but most messages\r\nwill only display when you press the\r\nselect button (space bar by default).\r\nUse the arrow keys to move. You can\r\nchange the controls in the options\r\nmenu. Press space to continue.");
					}
				}
			}
			/// <summary>
			/// Yellow counterpart of CyanButton, at (2752, 1344), directly below the yellow chute
			/// at (2752, 1120).
			/// </summary>
			[Serializable]
			public class YellowButton : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Rectangle m_PlanRectangle = new Rectangle(2752, 1344, 32, 32);

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2752, 1344, 0), new Coordinate(2784, 1376, 0)};

				public YellowButton(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				public override Rectangle PlanRectangle
				{
					get
						{
							return m_PlanRectangle;
						}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}

				/// <summary>
				/// Same logic as the other two buttons: a centre-within check, activate and move
				/// the yellow package on Button2, and set the counter to minimum on every pass
				/// inside.
				/// </summary>
				public override void ExecuteRulesInternal()
				{
					if (this.IsSpriteWithin(m_ParentLayer.m_Player_1, RelativePosition.CenterMiddle))
					{
						if (IsInputPressed(this.m_ParentLayer.m_Player_1, SpriteBase.InputBits.Button2, true))
						{
							this.ActivateSprite(m_ParentLayer.m_YellowPackage);
							// Uses YellowChute's first coordinate, (2752, 1120), which is also the
							// yellow package's starting point.
							this.TransportToPoint(this.m_ParentLayer.m_YellowPackage, (Point)this.m_ParentLayer.m_YellowChute[0]);
						}
						this.ChangeCounter(Counter.CanAccessInventory, CounterOperation.SetToMinimum);
					}
				}
			}
			/// <summary>
			/// Drop point for the yellow package only; it has no area and no rules.
			/// </summary>
			[Serializable]
			public class YellowChute : PlanBase
			{
				private Tutorial_1_Map.Main_Lyr m_ParentLayer;

				private Coordinate[] m_Coords = new Coordinate[] {new Coordinate(2752, 1120, 0)};

				public YellowChute(Tutorial_1_Map.Main_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				public override LayerBase ParentLayer
				{
					get
					{
						return m_ParentLayer;
					}
				}

				protected override Coordinate[] Coordinates
				{
					get
					{
						return m_Coords;
					}
				}
			}
			/// <summary>
			/// Sorts this layer's sprites into the named lists by overriding eleven category
			/// properties of LayerSpriteCategoriesBase.
			/// </summary>
			[Serializable]
			public class LayerSpriteCategories : LayerSpriteCategoriesBase
			{
				Tutorial_1_Map.Main_Lyr m_layer;

				/// <summary>
				/// Each list is built once in the constructor and never changed here. A sprite can
				/// be in several lists, and Sprout is in none.
				/// </summary>
				private SpriteCollection m_Platforms;
				private SpriteCollection m_Bot;
				private SpriteCollection m_BotCenter;
				private SpriteCollection m_Pushback;
				private SpriteCollection m_BotBombs;
				private SpriteCollection m_Player;
				private SpriteCollection m_Pusher;
				private SpriteCollection m_Igniters;
				private SpriteCollection m_BotEnergySources;
				private SpriteCollection m_Enemies;
				private SpriteCollection m_NeedsPower;

				public LayerSpriteCategories(Tutorial_1_Map.Main_Lyr layer)
				{
					m_layer = layer;
					// The three packages are listed as Platforms, in Pushback and in Pusher.
					m_Platforms = new SpriteCollection(layer.m_CyanPackage, layer.m_YellowPackage, layer.m_PinkPackage);
					// Bot holds the three bot parts. BotMover also forms BotCenter alone, and
					// BotMover with BotBomber forms NeedsPower.
					m_Bot = new SpriteCollection(layer.m_BotMover_1, layer.m_BotEnergySource_1, layer.m_BotBomber_1);
					m_BotCenter = new SpriteCollection(layer.m_BotMover_1);
					m_Pushback = new SpriteCollection(layer.m_CyanPackage, layer.m_YellowPackage, layer.m_PinkPackage);
					m_BotBombs = new SpriteCollection(layer.m_BotBomber_1);
					m_Player = new SpriteCollection(layer.m_Player_1);
					// Pusher holds the player plus the three packages. Pushback holds only the
					// packages, so the player is in Pusher but not in Pushback.
					m_Pusher = new SpriteCollection(layer.m_Player_1, layer.m_CyanPackage, layer.m_YellowPackage, layer.m_PinkPackage);
					// Both rocket sprites are Igniters.
					m_Igniters = new SpriteCollection(layer.m_Rocket_2, layer.m_Rocket_1);
					m_BotEnergySources = new SpriteCollection(layer.m_BotEnergySource_1);
					// Enemies holds the worm and the Bombot sprite. The bot parts and packages are
					// not in this list.
					m_Enemies = new SpriteCollection(layer.m_Worm_1, layer.m_Bombot_1);
					m_NeedsPower = new SpriteCollection(layer.m_BotMover_1, layer.m_BotBomber_1);
				}

				/// <summary>
				/// Returns the list built in the constructor. The ten getters that follow do the
				/// same for their own lists.
				/// </summary>
				public override SpriteCollection Platforms
				{
					get
					{
						return m_Platforms;
					}
				}

				public override SpriteCollection Bot
				{
					get
					{
						return m_Bot;
					}
				}

				public override SpriteCollection BotCenter
				{
					get
					{
						return m_BotCenter;
					}
				}

				public override SpriteCollection Pushback
				{
					get
					{
						return m_Pushback;
					}
				}

				public override SpriteCollection BotBombs
				{
					get
					{
						return m_BotBombs;
					}
				}

				public override SpriteCollection Player
				{
					get
					{
						return m_Player;
					}
				}

				public override SpriteCollection Pusher
				{
					get
					{
						return m_Pusher;
					}
				}

				public override SpriteCollection Igniters
				{
					get
					{
						return m_Igniters;
					}
				}

				public override SpriteCollection BotEnergySources
				{
					get
					{
						return m_BotEnergySources;
					}
				}

				public override SpriteCollection Enemies
				{
					get
					{
						return m_Enemies;
					}
				}

				public override SpriteCollection NeedsPower
				{
					get
					{
						return m_NeedsPower;
					}
				}
			}
		}
	}
}
