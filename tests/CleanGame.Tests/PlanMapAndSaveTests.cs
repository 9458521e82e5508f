/*
 * Drives the game frame by frame to check the pause menu, the save and load screens, memory
 * checkpoints, tutorial messages and hints, the package button, the inventory selector, map
 * changes and platform timing. Each test builds its own Game in a using block and advances it with
 * Frames, which takes a frame count and the keys held during those frames. The private helpers
 * pick sprites out of a layer, move the player on the tutorial map, open the menu with Shift and
 * set its pointer, and turn a key into one held frame followed by one released frame. Tests that
 * write save files delete them in finally blocks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CleanGame;
using Maps;
using Sprites;
using Xunit;

namespace CleanGame.Tests
{
    public class PlanMapAndSaveTests
    {
        [Fact]
        public void PauseMenuPointerWrapsAndReturnGoesBack()
        {
            using (Game game = new Game())
            {
                MapBase level = game.Map;
                // The pointer starts at y 150. The asserts below show that each Down adds 30 and
                // that moving past the last entry wraps back to the top.
                MenuPointer pointer = OpenMenuAt(game, 150);
                Press(game, Keys.Down);
                Assert.Equal(180, pointer.PixelY);
                // 180 plus three more steps of 30 reaches 270, and the fourth reaches 300. The
                // fifth Down passes the last entry and wraps, after which the pointer reports 151.
                for (int i = 0; i < 5; i++)
                    Press(game, Keys.Down);
                Assert.Equal(151, pointer.PixelY);
                // Up from the top wraps the other way, to 301.
                Press(game, Keys.Up);
                Assert.Equal(301, pointer.PixelY);
                // Return here closes the menu. The Same check shows the game is back on the very
                // map instance it left, not a rebuilt one.
                Press(game, Keys.Return);
                game.Frames(1);
                Assert.Same(level, game.Map);
            }
        }

        [Fact]
        public void SaveScreenWritesAFileThatARebuiltWindowLoads()
        {
            try
            {
                using (Game game = new Game())
                {
                    // The counters are set before saving so that the second Game can show they
                    // came back from the file.
                    Counter.Money.CurrentValue = 7;
                    Counter.Bombs.CurrentValue = 1;
                    // Entry 150 opens the save screen with SaveLoadDelete at 0. Entry 180, used
                    // below, opens it with 1.
                    OpenMenuAt(game, 150);
                    Press(game, Keys.Return);
                    Assert.IsType<SaveOrLoadGame_Map>(game.Map);
                    Assert.Equal(0, Counter.SaveLoadDelete.CurrentValue);
                    game.Frames(1);
                    Press(game, Keys.Return);
                    Assert.True(game.Window.SaveExists(0, false));
                    game.Frames(1);
                    Assert.IsType<Tutorial_1_Map>(game.Map);
                }
                // A second Game starts with fresh counters, which Money reading 0 before the load
                // confirms.
                using (Game game = new Game())
                {
                    OpenMenuAt(game, 180);
                    Press(game, Keys.Return);
                    Assert.Equal(1, Counter.SaveLoadDelete.CurrentValue);
                    game.Frames(1);
                    Assert.Equal(0, Counter.Money.CurrentValue);
                    // Return is held across five frames to confirm the load. The counters then
                    // match the values written by the first Game, not the fresh ones.
                    game.Frames(5, Keys.Return);
                    Assert.IsType<Tutorial_1_Map>(game.Map);
                    Assert.Equal(7, Counter.Money.CurrentValue);
                    Assert.Equal(1, Counter.Bombs.CurrentValue);
                }
            }
            finally
            {
                // This static call runs even when an assert fails, so slot 0's file does not stay
                // behind for other tests.
                Project.GameWindow.DeleteSave(0, false);
            }
        }

        [Fact]
        public void RestoreLoadsTheCheckpointOnlyWhenThereIsOne()
        {
            using (Game game = new Game())
            {
                // Entry 270 is chosen while no checkpoint is stored, so Return leaves the menu
                // open.
                OpenMenuAt(game, 270);
                Press(game, Keys.Return);
                game.Frames(1);
                Assert.IsType<Menu_Map>(game.Map);

                // ReturnToPreviousMap(true) leaves the menu. SaveGame(0, true) then stores a
                // checkpoint in memory slot 0 while Money is still 0.
                game.Window.ReturnToPreviousMap(true);
                game.Window.SaveGame(0, true);
                // Money is changed after the checkpoint so the next load shows whether the counter
                // was restored.
                Counter.Money.CurrentValue = 9;
                game.Frames(1);
                OpenMenuAt(game, 270);
                Press(game, Keys.Return);
                game.Frames(1);
                Assert.IsType<Tutorial_1_Map>(game.Map);
                Assert.Equal(0, Counter.Money.CurrentValue);
            }
        }

        [Fact]
        public void WelcomeOpensOnFirstTouchAndHintsOnlyWithSpace()
        {
            using (Game game = new Game())
            {
                // The loop waits up to 30 frames for the welcome message to open at this spot.
                Player player = PlacePlayer(game, 291, 1405);
                for (int i = 0; i < 30 && game.Window.OpenMessages.Length == 0; i++)
                    game.Frames(1);
                Assert.StartsWith("Welcome!", game.Window.OpenMessages.Single());
                double x = player.x;
                // While the message is open, held Right leaves x unchanged.
                game.Frames(3, Keys.Right);
                Assert.Equal(x, player.x);
                Press(game, Keys.Space);
                Assert.Empty(game.Window.OpenMessages);

                // At the spot at x 710 nothing opens until Space is pressed.
                PlacePlayer(game, 710, 1474);
                game.Frames(3);
                Assert.Empty(game.Window.OpenMessages);
                Press(game, Keys.Space);
                Assert.Equal("Collect coins by touching them.", game.Window.OpenMessages.Single());
            }
        }

        [Fact]
        public void PackageButtonDropsItsPackageAtTheChute()
        {
            using (Game game = new Game())
            {
                // This is the first Package on the tutorial's Main layer. It stays inactive until
                // Space is pressed on the button.
                Package cyan = Sprite<Package>(((Tutorial_1_Map)game.Map).Main);
                PlaceOnCyanButton(game);
                game.Frames(1);
                Assert.False(cyan.isActive);
                Press(game, Keys.Space);
                Assert.True(cyan.isActive);
                // The package appears at x 2880 with y 1120 or 1121. Five more frames carry it
                // below 1122.
                Assert.Equal(2880, cyan.x);
                Assert.InRange(cyan.y, 1120, 1121);
                game.Frames(5);
                Assert.True(cyan.y > 1122);
            }
        }

        [Fact]
        public void SelectorSlidesInWhileSpaceIsHeldExceptOnAButton()
        {
            using (Game game = new Game())
            {
                // The selector layer's X is -512 when hidden and 80 when fully in.
                LayerBase selector = ((Overlay_Map)game.Window.OverlayMap).InventorySelector;
                PlacePlayer(game, 1000, 1474);
                // Twenty frames with Space held bring X to 80, and twenty frames without it bring
                // X back to -512.
                game.Frames(20, Keys.Space);
                Assert.Equal(80, selector.CurrentPosition.X);
                game.Frames(20);
                Assert.Equal(-512, selector.CurrentPosition.X);
                // While the player stands on the package button, held Space does not move the
                // selector.
                PlaceOnCyanButton(game);
                game.Frames(5, Keys.Space);
                Assert.Equal(-512, selector.CurrentPosition.X);
            }
        }

        [Fact]
        public void QuickExitLeadsToTheWorldMapAndCtrlIntoLevel1()
        {
            using (Game game = new Game())
            {
                // With the player placed at x 100 on the tutorial, one frame is enough to switch
                // to World_Map.
                PlacePlayer(game, 100, 1474);
                game.Frames(1);
                World_Map world = Assert.IsType<World_Map>(game.Map);
                WorldMapPlayer walker = Sprite<WorldMapPlayer>(world.Main);
                // Centres the walker's solid box on (368, 240) by subtracting half its width and
                // height, so that Ctrl is pressed on that spot.
                walker.x = 368 - walker.SolidWidth / 2;
                walker.y = 240 - walker.SolidHeight / 2;
                Press(game, Keys.ControlKey);
                Assert.IsType<Level_1_Map>(game.Map);
            }
        }

        [Fact]
        public void Level1PlatformReachesTheEndOfItsPathAndWaitsAtTheFrameRate()
        {
            using (Game game = new Game())
            {
                game.Window.SwitchToMap(typeof(Level_1_Map), false);
                // Picks the platform whose x is 1600 and sets its y and CoordIndex before any
                // frame runs.
                Platform platform = ((Level_1_Map)game.Map).Main.m_Sprites.OfType<Platform>().First(p => p.x == 1600);
                platform.y = 1004;
                platform.CoordIndex = 1;
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                // After 6 frames y is 992. It stays there for the next 50 frames and moves within
                // the 20 after that.
                game.Frames(6);
                Assert.Equal(992, platform.y);
                game.Frames(50);
                Assert.Equal(992, platform.y);
                game.Frames(20);
                Assert.True(platform.y > 992);
                // 6 + 50 + 20 = 76 frames, which at 75 frames per second is about 1013 ms. The 990
                // ms bound leaves slack while still showing that frames are paced rather than run
                // flat out.
                Assert.True(watch.ElapsedMilliseconds >= 990, "76 frames at 75 per second");
            }
        }

        [Fact]
        public void ZeroHealthRestartsTheTutorialAndLeavesLevel1ForTheWorldMap()
        {
            using (Game game = new Game())
            {
                MapBase tutorial = game.Map;
                // Entry 240 followed by Return rebuilds the tutorial as a new instance with Health
                // at 10.
                OpenMenuAt(game, 240);
                Press(game, Keys.Return);
                game.Frames(2);
                Assert.IsType<Tutorial_1_Map>(game.Map);
                Assert.NotSame(tutorial, game.Map);
                Assert.Equal(10, Counter.Health.CurrentValue);

                // World_Map is entered with true and Level_1_Map with false. After the health
                // check, the game is back on this same World_Map instance.
                game.Window.SwitchToMap(typeof(World_Map), true);
                MapBase world = game.Map;
                game.Window.SwitchToMap(typeof(Level_1_Map), false);
                // Health 0 together with GlobalAction 1 is acted on in the next frame.
                Counter.Health.CurrentValue = 0;
                Counter.GlobalAction.CurrentValue = 1;
                game.Frames(1);
                Assert.Same(world, game.Map);
                Assert.Equal(0, ((Overlay_Map)game.Window.OverlayMap).Main.GetTile(0, 1));
            }
        }

        [Fact]
        public void SaveScreenShowsSlotsSkipsEmptyOnesToLoadAndRefreshesOncePerVisit()
        {
            try
            {
                using (Game game = new Game())
                {
                    // Clears all three file slots and then writes only slot 1, so exactly one slot
                    // holds a save.
                    for (int slot = 0; slot < 3; slot++)
                        game.Window.DeleteSave(slot, false);
                    game.Window.SaveGame(1, false);
                    Counter.SaveLoadDelete.CurrentValue = 1;
                    game.Window.SwitchToMap(typeof(SaveOrLoadGame_Map), false);
                    LayerBase main = ((SaveOrLoadGame_Map)game.Map).Main;
                    game.Frames(1);
                    // Reads the nine tiles in columns 12 to 20 of row 5 as character codes. Codes
                    // below 32 become spaces, so empty tiles read as blanks.
                    Assert.Equal("Load Game", new string(Enumerable.Range(12, 9).Select(c => (char)Math.Max(32, main.GetTile(c, 5))).ToArray()));
                    Assert.Equal(69, Tileset.CoolText[1].CurrentFrames[0]);
                    Assert.Equal(70, Tileset.CoolText[2].CurrentFrames[0]);
                    // Two Down presses move CurrentSlot to 1 and then straight to 3.
                    Press(game, Keys.Down);
                    Assert.Equal(1, Counter.CurrentSlot.CurrentValue);
                    Press(game, Keys.Down);
                    Assert.Equal(3, Counter.CurrentSlot.CurrentValue);

                    // Slot 2 is saved while the screen is open. SaveSlot3 stays 0 until the screen
                    // is entered again.
                    game.Window.SaveGame(2, false);
                    Press(game, Keys.Return);
                    Assert.Equal(0, Counter.SaveSlot3.CurrentValue);
                    game.Frames(1);
                    Assert.IsType<Tutorial_1_Map>(game.Map);
                    // Re-entering the screen refreshes the slot counters, so SaveSlot3 now reads
                    // 1.
                    game.Window.SwitchToMap(typeof(SaveOrLoadGame_Map), false);
                    game.Frames(1);
                    Assert.Equal(1, Counter.SaveSlot3.CurrentValue);
                }
            }
            finally
            {
                // Slots 1 and 2 are removed, since only they are written by this test.
                Project.GameWindow.DeleteSave(1, false);
                Project.GameWindow.DeleteSave(2, false);
            }
        }

        [Fact]
        public void MemorySlotIsACopyAndAnEmptySlotLoadsNothing()
        {
            using (Game game = new Game())
            {
                Tutorial_1_Map saved = (Tutorial_1_Map)game.Map;
                Player player = PlacePlayer(game, 640, 1474);
                // Memory slot 0 is filled with the tutorial while the player is at x 640. The tile
                // and position changes made right after must not reach the stored copy.
                game.Window.SaveGame(0, true);
                saved.Main.SetTile(3, 3, 9);
                player.x = 700;
                // Both loads give tile (3, 3) as 0 and x 640, even though the previously loaded
                // map was changed. So each load yields a fresh copy.
                for (int i = 0; i < 2; i++)
                {
                    game.Window.LoadGame(0, true);
                    Tutorial_1_Map loaded = Assert.IsType<Tutorial_1_Map>(game.Map);
                    Assert.Equal(0, loaded.Main.GetTile(3, 3));
                    Assert.Equal(640, Sprite<Player>(loaded.Main).x);
                    loaded.Main.SetTile(3, 3, 9);
                }
                game.Frames(2);
                MapBase current = game.Map;
                // With memory slot 0 deleted, LoadGame leaves the current map in place.
                game.Window.DeleteSave(0, true);
                game.Window.LoadGame(0, true);
                Assert.Same(current, game.Map);
            }
        }

        [Fact]
        public void MessagesTakeTheDismissalAndBackgroundSetBeforeThem()
        {
            using (Game game = new Game())
            {
                GameForm window = game.Window;
                Player player = PlacePlayer(game, 1000, 1474);
                // With the default settings, the message is drawn on navy at pixel (300, 219).
                // Right does nothing, Return does not dismiss it, and Space does.
                window.ShowMessage("Hi");
                game.Frames(1);
                Assert.Equal(Color.Navy.ToArgb(), window.Display.Buffer.GetPixel(300, 219).ToArgb());
                game.Frames(3, Keys.Right);
                Assert.Equal(1000, player.x);
                Press(game, Keys.Return);
                Assert.Single(window.OpenMessages);
                Press(game, Keys.Space);
                Assert.Empty(window.OpenMessages);

                // Dismissal switches to Third with 1, and the background to red at alpha 255.
                window.SetMessageDismissal(GeneralRules.ButtonSpecifier.Third, 1);
                window.SetMessageBackground(KnownColor.Red, 255);
                // Return is held before the message opens and released after it opens. The held
                // key does not dismiss the message.
                window.SetKeyState(Keys.Return, true);
                game.Frames(1);
                window.ShowMessage("Hi");
                game.Frames(1);
                Assert.Equal(Color.Red.ToArgb(), window.Display.Buffer.GetPixel(300, 219).ToArgb());
                window.SetKeyState(Keys.Return, false);
                game.Frames(3, Keys.Right);
                Assert.Single(window.OpenMessages);
                // With these settings the player can move while the message is open, and a fresh
                // Return closes it.
                Assert.NotEqual(1000, player.x);
                Press(game, Keys.Return);
                Assert.Empty(window.OpenMessages);
            }
        }

        private static T Sprite<T>(LayerBase layer)
        {
            // Returns the first sprite of the type. LINQ First throws InvalidOperationException if
            // the layer has none.
            return layer.m_Sprites.OfType<T>().First();
        }

        private static Player PlacePlayer(Game game, int x, int y)
        {
            // Casts game.Map to Tutorial_1_Map, so this only works while the tutorial is the
            // current map.
            Player player = Sprite<Player>(((Tutorial_1_Map)game.Map).Main);
            player.x = x;
            player.y = y;
            return player;
        }

        /// <summary>
        /// Writes 1 into tile (90, 43) and puts the player at (2884, 1346), the spot where the
        /// package and selector tests press Space.
        /// </summary>
        private static void PlaceOnCyanButton(Game game)
        {
            ((Tutorial_1_Map)game.Map).Main.SetTile(90, 43, 1);
            PlacePlayer(game, 2884, 1346);
        }

        private static MenuPointer OpenMenuAt(Game game, int y)
        {
            // One frame with Shift held opens Menu_Map. The pointer's y then chooses the entry
            // that Return acts on.
            game.Frames(1, Keys.ShiftKey);
            MenuPointer pointer = Sprite<MenuPointer>(((Menu_Map)game.Map).Main);
            pointer.y = y;
            return pointer;
        }

        private static void Press(Game game, Keys key)
        {
            // One held frame followed by one released frame makes a single press. Without the
            // release, the next Press would be the same key still held.
            game.Frames(1, key);
            game.Frames(1);
        }
    }
}
