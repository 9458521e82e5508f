/*
 * xUnit tests of sprite motion on the tutorial map. Each case builds a fresh Game, takes the first
 * Player from the map's Main layer, places sprites with zero velocity, rewrites tiles with
 * SetTile, and steps frames with keys held. Positions are checked against 32-pixel tile rows: row
 * r starts at y r*32, and column 40 starts at x 1280, where most cases place the player. The
 * helpers chain: TileOf finds a tile by solidity shape, Track records the player's y after each
 * frame, and JumpUnder uses both to record one jump under a chosen tile.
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
    public class MotionTests
    {
        // The shipped floor is row 47: its top is y 1504, where the 30-pixel-high player stands at 1474.
        private const int Floor = 1474;
        // From column 190 on, the shipped tutorial has nothing over its floor.
        private const int Clear = 200;

        [Fact]
        public void ThePlayerFallsWalksJumpsAndTheViewFollows()
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                LayerBase main = player.ParentLayer;
                // Forty frames let the player fall from its start position and settle on the
                // floor.
                game.Frames(40);
                Assert.Equal(Floor, player.PixelY);
                game.Frames(1, Keys.Space); // dismisses the welcome message
                // Clear*32 is x 6400, past the obstacles over the floor.
                Place(player, Clear * 32, Floor);
                game.Frames(1);
                double start = player.x;
                Point view = main.CurrentPosition;

                game.Frames(60, Keys.Right);

                Assert.True(player.x > start + 150, "walked right");
                Assert.Equal(Floor, player.PixelY);
                Assert.NotEqual(view.X, main.CurrentPosition.X);
                // The layer position is added to the player's pixel x, so the view has scrolled to
                // keep the player within that band.
                Assert.InRange(player.PixelX + main.CurrentPosition.X, 200, 440);

                game.Frames(1, Keys.ControlKey);
                // One frame with Ctrl starts the jump. Tracking then runs with no keys held, and
                // the smallest y is the peak of the jump.
                int top = Track(game, player, 40).Min();
                Assert.True(top < Floor - 30, "jumped");
                Assert.Equal(Floor, player.PixelY);
                Assert.Equal((int)Player.State.Right, player.state);
            }
        }

        [Fact]
        public void EachShapeStopsAFallingSpriteWhereItIsSolid()
        {
            // Each shape lines up by index with a bottom in the array below. For example,
            // UphillTileShape stops the player's bottom at 1480, 8 pixels into the cell, and
            // EmptyTileShape lets it fall to the floor top at 1504.
            Type[] shapes = { typeof(SolidTileShape), typeof(UphillTileShape), typeof(DownhillTileShape), typeof(UphillLeftTileShape),
                typeof(UphillRightTileShape), typeof(DownhillLeftTileShape), typeof(DownhillRightTileShape), typeof(TopSolidTileShape),
                typeof(TopSolidMidTileShape), typeof(UpCeilingTileShape), typeof(DownCeilingTileShape), typeof(EmptyTileShape) };
            // The bottom the player (columns 0 to 23 of the cell at row 46, y 1472) lands on.
            int[] bottoms = { 1472, 1480, 1472, 1492, 1476, 1472, 1488, 1472, 1488, 1472, 1472, 1504 };
            for (int i = 0; i < shapes.Length; i++)
            {
                // A new Game for each shape keeps the previous tile edit from carrying over.
                using (Game game = new Game())
                {
                    Player player = PlayerOf(game);
                    player.ParentLayer.SetTile(40, 46, TileOf(shapes[i]));
                    Place(player, 1280, 1400);
                    game.Frames(30);
                    Assert.True(bottoms[i] == player.PixelY + 30, shapes[i].Name + " lands at " + (player.PixelY + 30));
                }
            }
        }

        [Fact]
        public void CeilingsStopAJumpAndTopSolidTilesOnlyALanding()
        {
            // Tile at row 45 (y 1440) over the player: the jump stops under its solid part.
            Type[] ceilings = { typeof(SolidTileShape), typeof(UpCeilingTileShape), typeof(DownCeilingTileShape) };
            // Row 45 covers y 1440 to 1471. A full ceiling stops the player's top at the cell
            // bottom, 1472, while DownCeilingTileShape stops it 8 pixels higher, at 1464.
            int[] tops = { 1472, 1472, 1464 };
            for (int i = 0; i < ceilings.Length; i++)
                Assert.Equal(tops[i], JumpUnder(ceilings[i], 45).Min());
            // Standing inside a top-solid cell at row 46, the player jumps up through it and lands on its line.
            Assert.Equal(1472 - 30, JumpUnder(typeof(TopSolidTileShape), 46).Last());
            Assert.Equal(1488 - 30, JumpUnder(typeof(TopSolidMidTileShape), 46).Last());
        }

        [Fact]
        public void SlopesLiftAndLowerAWalkerAndWallsStopIt()
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                LayerBase main = player.ParentLayer;
                Type[] hill = { typeof(UphillTileShape), typeof(SolidTileShape), typeof(DownhillTileShape), typeof(UphillLeftTileShape),
                    typeof(UphillRightTileShape), typeof(DownhillLeftTileShape), typeof(DownhillRightTileShape) };
                for (int i = 0; i < hill.Length; i++)
                    main.SetTile(Clear + i, 46, TileOf(hill[i]));
                // Two cells at column 210, rows 45 and 46, form a wall too high to step over.
                main.SetTile(Clear + 10, 45, 1);
                main.SetTile(Clear + 10, 46, 1);
                // Starting 80 pixels left of the slopes gives the walk a run-up on flat floor.
                Place(player, Clear * 32 - 80, Floor);
                game.Frames(1);

                int highest = Floor;
                for (int i = 0; i < 110; i++)
                {
                    game.Frames(1, Keys.Right);
                    highest = Math.Min(highest, player.PixelY);
                    // Falling_right never appearing shows the player keeps ground contact at every
                    // slope change.
                    Assert.NotEqual((int)Player.State.Falling_right, player.state);
                }

                // The peak of 1442 is the player standing on top of row 46. Its later return to
                // Floor shows the downhill cells lowered it again.
                Assert.Equal(1472 - 30, highest);
                Assert.Equal(Floor, player.PixelY);
                // (200 + 10) * 32 - 24 = 6696: a player 24 wide stops flush against the wall's
                // left edge.
                Assert.Equal((Clear + 10) * 32 - 24, player.PixelX);
                Assert.True(player.Blocked(SpriteBase.Direction.Right));
            }
        }

        [Fact]
        public void UpClimbsAClimbableTile()
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                int ladder = Enumerable.Range(0, Tileset.MainTiles.TileCount).First(t => Tileset.MainTiles[t].IsMember(TileCategoryName.Climbable));
                for (int row = 40; row <= 46; row++)
                    player.ParentLayer.SetTile(40, row, ladder);
                // x 1284 lies inside column 40, which spans 1280 to 1311, so the ladder column is
                // under the player.
                Place(player, 1284, Floor);
                game.Frames(2);

                game.Frames(30, Keys.Up);

                Assert.Equal((int)Player.State.Climbing, player.state);
                Assert.True(player.PixelY < Floor - 30, "climbed to " + player.PixelY);
                int y = player.PixelY;
                // No keys are held here, so a y that does not grow means the player does not slide
                // or fall while climbing.
                game.Frames(30);
                Assert.True(player.PixelY <= y, "holds on to the ladder");
                Assert.Equal((int)Player.State.Climbing, player.state);
            }
        }

        [Fact]
        public void APlatformCarriesItsRiderUntilItWalksOff()
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                // The platform starts at y 1400, and the player is placed 50 pixels above it and
                // 10 pixels to the right of its x.
                Platform platform = new Platform(player.ParentLayer, 1280, 1400, 2, -1, 0, 0, true, game.Window.Display, Solidity.UndefinedSolidity, -1, true);
                Place(player, 1290, 1350);
                game.Frames(20);

                Assert.True(player.IsRidingPlatform());
                // The player's bottom, y + 30, must match the platform's top to six decimal
                // places.
                Assert.Equal(platform.y, player.y + 30, 6);
                double offset = player.x - platform.x;
                game.Frames(20);
                // An unchanged horizontal offset shows the rider moves along with the platform.
                Assert.Equal(offset, player.x - platform.x, 6);
                Assert.Equal(platform.y, player.y + 30, 6);

                game.Frames(30, Keys.Right);
                Assert.False(player.IsRidingPlatform());
                // After walking off, the player's bottom is more than 2 pixels below the platform
                // top, which only a fall would cause.
                Assert.True(player.y + 30 > platform.y + 2, "fell off");
            }
        }

        [Fact]
        public void ConveyorsCarryWhatStandsOnThem()
        {
            foreach (TileCategoryName conveyor in new[] { TileCategoryName.ConveyorRight, TileCategoryName.ConveyorLeft })
            {
                using (Game game = new Game())
                {
                    Player player = PlayerOf(game);
                    int tile = Enumerable.Range(0, Tileset.MainTiles.TileCount).First(t => Tileset.MainTiles[t].IsMember(conveyor));
                    for (int column = 30; column < 50; column++)
                        player.ParentLayer.SetTile(column, 47, tile);
                    // The map's own Package is reused and switched active, so no second Package
                    // has to be built.
                    Package package = player.ParentLayer.m_Sprites.OfType<Package>().First();
                    package.isActive = true;
                    Place(package, 1120, 1472);
                    Place(player, 1280, Floor);

                    game.Frames(60);

                    // The sign folds both directions into one range check. For example, on
                    // ConveyorLeft a player carried to 1220 gives (1220 - 1280) * -1 = 60.
                    int way = conveyor == TileCategoryName.ConveyorRight ? 1 : -1;
                    Assert.InRange((player.x - 1280) * way, 40, 85);
                    Assert.InRange((package.x - 1120) * way, 40, 85);
                    Assert.Equal(Floor, player.PixelY);
                    Assert.Equal(1472, package.PixelY);
                    // Near-zero velocities show the sprites' own dx stayed still, so the distance
                    // covered comes from the conveyor.
                    Assert.InRange(Math.Abs(player.dx) + Math.Abs(package.dx), 0, 0.01);
                }
            }
        }

        [Fact]
        public void ThePlayerPushesAPackageAndStandsOnIt()
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                Package package = player.ParentLayer.m_Sprites.OfType<Package>().First();
                package.isActive = true;
                Place(package, 1340, 1472);
                Place(player, 1280, Floor);

                game.Frames(40, Keys.Right);

                Assert.True(package.x > 1400, "pushed to " + package.x);
                // The package sits 24 pixels ahead, the player's width, so the two are touching.
                Assert.Equal(package.x, player.x + 24, 1);
                Assert.Equal(1472, package.PixelY);

                // The player is dropped 4 pixels right of the package's x and 72 pixels above its
                // top, so it lands on the package.
                Place(player, package.x + 4, 1400);
                game.Frames(20);
                Assert.True(player.IsRidingPlatform());
                Assert.Equal(1472 - 30, player.PixelY);
            }
        }

        [Fact]
        public void AnInitialOnlyInputActsOnceWhileHeld()
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                Place(player, 1280, Floor);
                game.Frames(1, Keys.ControlKey);
                Assert.True(player.IsInputPressed(SpriteBase.InputBits.Button1, true));
                // Game.Frames releases Ctrl and the next call presses it again with no step in
                // between. The sprite therefore sees one continuous hold, and the initial-only
                // test fails on this second frame.
                game.Frames(1, Keys.ControlKey);
                Assert.False(player.IsInputPressed(SpriteBase.InputBits.Button1, true));
                Assert.True(player.IsInputPressed(SpriteBase.InputBits.Button1 | SpriteBase.InputBits.Up, false));

                int[] heights = Track(game, player, 80, Keys.ControlKey);

                // One jump: once down, the player stays down while Ctrl is still held.
                int landed = Array.IndexOf(heights, Floor);
                // Floor does not appear at index 0, so the player was still in the air on the
                // first tracked frame.
                Assert.True(landed > 0);
                Assert.All(heights.Skip(landed), y => Assert.Equal(Floor, y));
            }
        }

        [Fact]
        public void ATorchThrownFromTheFloorLeavesItRisesAndFalls()
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                game.Frames(40);
                game.Frames(1, Keys.Space); // dismisses the welcome message
                Place(player, 1280, Floor);
                // One torch is in stock and the selection is set directly, so Return acts on it
                // without moving the selector cursor.
                Counter.ThrowableTorches.CurrentValue = 1;
                Counter.SelectedInventory.CurrentValue = 8;
                game.Frames(1, Keys.Return);

                // Single() fails the test unless exactly one ThrownTorch was created.
                ThrownTorch torch = player.ParentLayer.m_Sprites.OfType<ThrownTorch>().Single();
                double startX = torch.x, startY = torch.y, highest = torch.y;
                // The highest point is sampled frame by frame for the first 10 frames, then 30
                // more frames let the torch come down.
                for (int i = 0; i < 10; i++)
                {
                    game.Frames(1);
                    highest = Math.Min(highest, torch.y);
                }
                game.Frames(30);

                Assert.True(torch.x > startX + 30, "left, to " + torch.x);
                Assert.True(highest < startY - 10, "rose to " + highest);
                Assert.True(torch.y > highest + 10, "fell to " + torch.y);
            }
        }

        private static Player PlayerOf(Game game)
        {
            // The cast ties these tests to the tutorial map being the one loaded first. First()
            // throws if its Main layer has no Player.
            return ((Tutorial_1_Map)game.Map).Main.m_Sprites.OfType<Player>().First();
        }

        private static void Place(SpriteBase sprite, double x, double y)
        {
            sprite.x = x;
            sprite.y = y;
            // Velocity is zeroed so motion from before the move does not carry on after it.
            sprite.dx = 0;
            sprite.dy = 0;
        }

        /// <summary>
        /// The first tile of MainTiles that the Standard solidity gives that shape.
        /// </summary>
        private static int TileOf(Type shape)
        {
            // The match is on the exact shape type, not a subclass. First() throws when no tile in
            // MainTiles has that shape.
            return Enumerable.Range(0, Tileset.MainTiles.TileCount).First(t => Solidity.Standard.GetCurrentTileShape(Tileset.MainTiles[t]).GetType() == shape);
        }

        /// <summary>
        /// The player's y over frames run with those keys held.
        /// </summary>
        private static int[] Track(Game game, Player player, int frames, params Keys[] keys)
        {
            foreach (Keys key in keys)
                game.Window.SetKeyState(key, true);
            int[] heights = new int[frames];
            // Unlike Game.Frames, the y is recorded after each step: element i holds the y after i
            // + 1 frames.
            for (int i = 0; i < frames; i++)
            {
                game.Window.Step();
                heights[i] = player.PixelY;
            }
            foreach (Keys key in keys)
                game.Window.SetKeyState(key, false);
            return heights;
        }

        /// <summary>
        /// The player's y over a jump from the floor under a tile of that shape at row.
        /// </summary>
        private static int[] JumpUnder(Type shape, int row)
        {
            using (Game game = new Game())
            {
                Player player = PlayerOf(game);
                // The tile goes in column 40, directly over the player placed at x 1280.
                player.ParentLayer.SetTile(40, row, TileOf(shape));
                Place(player, 1280, Floor);
                // Two idle frames let the player settle on the floor before Ctrl is held for the
                // whole 50-frame track.
                game.Frames(2);
                return Track(game, player, 50, Keys.ControlKey);
            }
        }
    }
}
