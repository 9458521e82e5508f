/*
 * Builds small scenes on the tutorial's Main layer or on Level 1 and checks how sprites act over a
 * few frames. It covers the inventory cursor, the world-map walker, bombs, torches, fire and
 * droplets, bot movers with energy sources, and the jumper, bombot and worm. Scenes write tiles
 * with SetTile and create sprites through Add, which calls each sprite type's constructor by
 * reflection. Each test then runs Frames, optionally with held keys, and reads back tiles,
 * positions, states and m_Sprites.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CleanGame;
using Sprites;
using Xunit;

namespace CleanGame.Tests
{
    public class SpriteTests
    {
        // Scenes are set on the tutorial's floor (row 47, y 1504) from column 38 on, far from its
        // sprites and hint spots.
        private const int Row = 46;
        private const int Floor = 1504;
        /// <summary>
        /// This is the centre of tile (40, 46) in pixels: (40 * 32 + 16, 46 * 32 + 16) = (1296,
        /// 1488).
        /// </summary>
        private static readonly Point CrateCentre = new Point(40 * 32 + 16, Row * 32 + 16);

        [Fact]
        public void SpaceAndArrowsMoveTheInventoryCursorAndTheSelectedItem()
        {
            using (Game game = new Game())
            {
                game.Window.SwitchToMap(typeof(Level_1_Map), false);
                Overlay_Map overlay = (Overlay_Map)game.Window.OverlayMap;
                InventorySelector cursor = overlay.InventorySelector.m_Sprites.OfType<InventorySelector>().Single();

                // Arrows pressed without Space leave the cursor at (32, 32) and the selection at
                // 0.
                game.Frames(1, Keys.Right);
                game.Frames(1, Keys.Left);
                Assert.Equal(new PointF(32, 32), new PointF((float)cursor.x, (float)cursor.y));
                Assert.Equal(0, Counter.SelectedInventory.CurrentValue);
                // Records the selector's hidden X so the later check can show that it moved in.
                int hidden = overlay.InventorySelector.CurrentPosition.X;

                // Space with Right, then Space with Down, steps one cell each way, reaching (64,
                // 64) and index 4.
                game.Frames(1, Keys.Space, Keys.Right);
                game.Frames(1, Keys.Space, Keys.Down);

                Assert.Equal(new PointF(64, 64), new PointF((float)cursor.x, (float)cursor.y));
                Assert.Equal(4, Counter.SelectedInventory.CurrentValue);
                // The tile at (0, 0) of SelectedInventory now animates with frame 4, following the
                // counter.
                Assert.Equal(new[] { 4 }, Tileset.UsableInventory[overlay.SelectedInventory.GetTile(0, 0)].CurrentFrames);
                Assert.True(overlay.InventorySelector.CurrentPosition.X > hidden, "the selector slides in");
            }
        }

        [Fact]
        public void TheCursorMovesOncePerPressStopsAtTheFrameAndTakesArrowsHeldBeforeSpace()
        {
            using (Game game = new Game())
            {
                game.Window.SwitchToMap(typeof(Level_1_Map), false);
                Overlay_Map overlay = (Overlay_Map)game.Window.OverlayMap;
                InventorySelector cursor = overlay.InventorySelector.m_Sprites.OfType<InventorySelector>().Single();

                // Up and Left are held with Space for three frames from (32, 32), and the cursor
                // stays put, so it stops at the edge.
                game.Frames(3, Keys.Space, Keys.Up, Keys.Left);
                Assert.Equal(new PointF(32, 32), new PointF((float)cursor.x, (float)cursor.y));
                // Three frames of held Right move the cursor only one cell, to 64.
                game.Frames(3, Keys.Space, Keys.Right);
                Assert.Equal(64, cursor.x);
                // A frame with Right released between presses lets each Space+Right move again,
                // reaching 96.
                game.Frames(1, Keys.Space);
                game.Frames(1, Keys.Space, Keys.Right);
                game.Frames(1, Keys.Space);
                game.Frames(1, Keys.Space, Keys.Right);
                Assert.Equal(96, cursor.x);
                // Down is held without Space first, and the next frame with Space still moves the
                // cursor down. That gives y 64 and index 5 at (96, 64).
                game.Frames(1, Keys.Down);
                game.Frames(1, Keys.Space, Keys.Down);
                Assert.Equal(64, cursor.y);
                Assert.Equal(5, Counter.SelectedInventory.CurrentValue);
            }
        }

        [Fact]
        public void ArrowsWalkTheWorldMapAndCtrlOnTheLevelSpotEntersLevel1()
        {
            using (Game game = new Game())
            {
                game.Window.SwitchToMap(typeof(World_Map), false);
                World_Map world = (World_Map)game.Map;
                WorldMapPlayer walker = world.Main.m_Sprites.OfType<WorldMapPlayer>().Single();

                // Ten frames of Right move the walker past x 116 while y stays 352. After the keys
                // are released it stops within a frame.
                game.Frames(10, Keys.Right);
                Assert.True(walker.x > 116);
                Assert.Equal(352, walker.y);
                game.Frames(1);
                double x = walker.x;
                game.Frames(2);
                Assert.Equal(x, walker.x);
                game.Frames(10, Keys.Up);
                Assert.True(walker.y < 332);
                Assert.Equal((int)WorldMapPlayer.State.Up, walker.state);

                // Ctrl away from the level spot leaves the world map in place. At (356, 228) it
                // enters Level 1.
                game.Frames(2, Keys.ControlKey);
                Assert.Same(world, game.Map);
                walker.x = 356;
                walker.y = 228;
                game.Frames(1);
                game.Frames(2, Keys.ControlKey);
                Assert.IsType<Level_1_Map>(game.Map);
            }
        }

        [Fact]
        public void ABombBlastBlowsUpTheCrateBesideItKillsAWormAndLeavesIce()
        {
            using (Game game = new Game())
            {
                // Tile 27 goes at column 40 and tile 57 at column 41. The bomb sits at x 1260 with
                // its frame advanced to 200, and the worm at x 1226 walks right.
                Main(game).SetTile(40, Row, 27);
                Main(game).SetTile(41, Row, 57);
                Add<Bomb>(game, 1260, Floor - 16, 0).frame = 200;
                Worm worm = Add<Worm>(game, 1226, Floor - 16, (int)Worm.State.Right);

                game.Frames(30);

                Assert.Equal(0, Main(game).GetTile(40, Row));
                // The explosion is matched by its centre against CrateCentre, the middle of column
                // 40, not against the bomb's own position.
                Assert.Contains(Main(game).m_Sprites.OfType<Explosion>(), e => e.GetRelativePosition(GeneralRules.RelativePosition.CenterMiddle) == CrateCentre);
                Assert.False(worm.isActive);
                Assert.Equal(57, Main(game).GetTile(41, Row));
            }
        }

        [Fact]
        public void AThrownTorchCarriesItsFlameUntilItBurnsOut()
        {
            using (Game game = new Game())
            {
                game.Window.SwitchToMap(typeof(Level_1_Map), false);
                LayerBase main = ((Level_1_Map)game.Map).Main;
                // Selects inventory 8 with one throwable torch in stock, so Return throws it.
                Counter.ThrowableTorches.CurrentValue = 1;
                Counter.SelectedInventory.CurrentValue = 8;

                game.Frames(1, Keys.Return);
                game.Frames(2);

                ThrownTorch torch = main.m_Sprites.OfType<ThrownTorch>().Single();
                Igniter flame = main.m_Sprites.OfType<Igniter>().Single();
                // For three frames the flame faces Right and its bottom centre stays on the
                // torch's centre.
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal((int)Igniter.State.Right, flame.state);
                    Assert.Equal(torch.GetRelativePosition(GeneralRules.RelativePosition.CenterMiddle),
                        flame.GetRelativePosition(GeneralRules.RelativePosition.BottomCenter));
                    game.Frames(1);
                }
                // Setting frame to BurnTime ends the torch's burn. Two frames later its flame is
                // inactive.
                torch.frame = torch.BurnTime;
                game.Frames(2);
                Assert.False(flame.isActive);
            }
        }

        [Fact]
        public void ABlastLightsATorchTileThatBurnsUntilADropletPutsItOut()
        {
            using (Game game = new Game())
            {
                // Tile 30 sits beside a bomb whose frame is 200. After 29 frames it is 33 with an
                // Igniter centred on it, and 40 frames later it is 31.
                Main(game).SetTile(40, Row, 30);
                Add<Bomb>(game, 1260, Floor - 16, 0).frame = 200;

                game.Frames(29);
                Assert.Equal(33, Main(game).GetTile(40, Row));
                Igniter fire = Main(game).m_Sprites.OfType<Igniter>().Single();
                Assert.Equal(CrateCentre, fire.GetRelativePosition(GeneralRules.RelativePosition.CenterMiddle));
                game.Frames(40);
                Assert.Equal(31, Main(game).GetTile(40, Row));

                // The droplet starts 4 px left of and 40 px above the tile centre, at (1292,
                // 1448). Within 12 frames it turns the tile back to 30 and is inactive, and one
                // frame later the fire is inactive too.
                Droplet droplet = Add<Droplet>(game, CrateCentre.X - 4, CrateCentre.Y - 40, 0);
                game.Frames(12);
                Assert.Equal(30, Main(game).GetTile(40, Row));
                Assert.False(droplet.isActive);
                game.Frames(1);
                Assert.False(fire.isActive);
            }
        }

        [Fact]
        public void FireSpreadsToWoodAndCratesAndMeltsIce()
        {
            using (Game game = new Game())
            {
                // Tile 32 goes at column 40, with 28 to its right, 57 to its left and 27 above it.
                Main(game).SetTile(40, Row, 32);
                Main(game).SetTile(41, Row, 28);
                Main(game).SetTile(39, Row, 57);
                Main(game).SetTile(40, Row - 1, 27);
                // A Burning igniter is placed at (1280, 1472), the top-left corner of tile (40,
                // 46), with its frame at 39. One frame is enough for it to act on all four tiles.
                Add<Igniter>(game, 1280, Row * 32, (int)Igniter.State.Burning).frame = 39;

                game.Frames(1);

                // After that frame, 32 becomes 29, 28 becomes 32, and 57 and 27 become 0. The
                // layer then holds two Igniters, one Droplet and one Explosion.
                Assert.Equal(29, Main(game).GetTile(40, Row));
                Assert.Equal(32, Main(game).GetTile(41, Row));
                Assert.Equal(0, Main(game).GetTile(39, Row));
                Assert.Equal(0, Main(game).GetTile(40, Row - 1));
                Assert.Equal(2, Main(game).m_Sprites.OfType<Igniter>().Count());
                Assert.Single(Main(game).m_Sprites.OfType<Droplet>());
                Assert.Single(Main(game).m_Sprites.OfType<Explosion>());
            }
        }

        [Fact]
        public void APoweredMoverFollowsTheNearestEnemyOrItsDirectionAndAnUnpoweredOneStands()
        {
            using (Game game = new Game())
            {
                // The Follow mover is at (1280, 1400) and the Up mover at (1700, 1400). The Bombot
                // stands between them at x 1500 on the floor.
                BotMover mover = Add<BotMover>(game, 1280, 1400, (int)BotMover.State.Follow);
                BotMover climber = Add<BotMover>(game, 1700, 1400, (int)BotMover.State.Up);
                Add<Bombot>(game, 1500, Floor - 32, 0);

                // Without an energy source, neither mover moves in 10 frames.
                game.Frames(10);
                Assert.Equal(new PointF(1280, 1400), new PointF((float)mover.x, (float)mover.y));

                // Each mover gets an Always source with Energy 200, placed 10 px to its left. Then
                // the Follow mover heads right and down while the Up mover keeps its x and rises.
                Add<BotEnergySource>(game, 1270, 1400, (int)BotEnergySource.State.Always).Energy = 200;
                Add<BotEnergySource>(game, 1690, 1400, (int)BotEnergySource.State.Always).Energy = 200;
                game.Frames(20);
                Assert.True(mover.x > 1281);
                Assert.True(mover.y > 1400);
                Assert.Equal(1700, climber.x);
                Assert.True(climber.y < 1390);
            }
        }

        [Fact]
        public void TheJumperFacesThePlayerAndJumpsAfterItsWait()
        {
            using (Game game = new Game())
            {
                Jumper jumper = Add<Jumper>(game, 1280, Floor - 24, (int)Jumper.State.Right);
                // With JumpWait at 20, after 10 frames it has turned Left but not moved. By frame
                // 22 it has risen more than 10 px and moved left.
                jumper.JumpWait = 20;

                game.Frames(10);
                Assert.Equal((int)Jumper.State.Left, jumper.state);
                Assert.Equal(new PointF(1280, Floor - 24), new PointF((float)jumper.x, (float)jumper.y));
                game.Frames(12);
                Assert.True(jumper.y < Floor - 34);
                Assert.True(jumper.x < 1280);
            }
        }

        [Fact]
        public void TheBombotWalksThrowsABombAndStartsOverEvenWithNoWaitAfter()
        {
            using (Game game = new Game())
            {
                Bombot bombot = Add<Bombot>(game, 1280, Floor - 32, (int)Bombot.State.Right);
                // With MoveTime 10 and WaitBefore 5, the bombot walks past x 1290 within 9 frames
                // and has thrown one Bomb by frame 15 (9 + 6). A second Bomb by frame 31 (15 + 16)
                // shows the cycle starts over.
                bombot.MoveTime = 10;
                bombot.WaitBefore = 5;

                game.Frames(9);
                Assert.True(bombot.x > 1290);
                game.Frames(6);
                Assert.Single(Main(game).m_Sprites.OfType<Bomb>());
                game.Frames(16);
                Assert.Equal(2, Main(game).m_Sprites.OfType<Bomb>().Count());
            }
        }

        [Fact]
        public void TheWormTurnsAtAWallAndDigsThroughDiggableGround()
        {
            using (Game game = new Game())
            {
                // Tile 1 at column 40 and tile 9 at column 42 sit either side of the worm. The
                // worm starts at x 1312, in column 41, facing Left.
                Main(game).SetTile(40, Row, 1);
                Main(game).SetTile(42, Row, 9);
                Worm worm = Add<Worm>(game, 1312, Floor - 16, (int)Worm.State.Left);

                // Within three frames it turns Right and leaves tile 1 in place, while tile 9 is
                // cleared.
                game.Frames(3);

                Assert.Equal((int)Worm.State.Right, worm.state);
                Assert.Equal(1, Main(game).GetTile(40, Row));
                Assert.Equal(0, Main(game).GetTile(42, Row));
            }
        }

        private static LayerBase Main(Game game)
        {
            // Scenes are built on the tutorial, so this cast fails once another map is current.
            return ((Tutorial_1_Map)game.Map).Main;
        }

        private static T Add<T>(Game game, double x, double y, int state) where T : SpriteBase
        {
            // Only x, y and state vary, and the rest of the argument list is fixed.
            // Activator.CreateInstance throws MissingMethodException if T has no constructor
            // matching these arguments.
            return (T)Activator.CreateInstance(typeof(T), Main(game), x, y, 0.0, 0.0, state, 0, true,
                game.Window.Display, Solidity.Standard, -1, true);
        }
    }
}
