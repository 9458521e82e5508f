/*
 * Checks the game's starting state and its tile animation: the first maps and screen size, the
 * frame counter, overlay tiles and pixels, animated tiles tied to counters, TileFrame selection,
 * and how layers read beyond their data. Every test except the TileFrame one builds a Game and
 * steps it with Frames. Row and HasLitPixel read a layer row and scan a screen area.
 */
using System;
using System.Drawing;
using CleanGame;
using Xunit;

namespace CleanGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheTutorialUnderTheOverlayAndCountsFrames()
        {
            using (Game game = new Game())
            {
                // A new Game opens on the tutorial, with the overlay on top and a 640 by 480
                // display.
                Assert.IsType<Tutorial_1_Map>(game.Map);
                Assert.IsType<Overlay_Map>(game.Window.OverlayMap);
                Assert.Equal(new Size(640, 480), game.Window.Display.ClientSize);
                int frames = Counter.FrameCounter.CurrentValue;

                game.Frames(1);

                Assert.Equal(frames + 1, Counter.FrameCounter.CurrentValue);
                Overlay_Map overlay = (Overlay_Map)game.Window.OverlayMap;
                // After one frame, the overlay's row 0 starts with three 55 tiles and then a 0.
                // Row 1 has 56 at column 9 and 0 at column 10.
                Assert.Equal(new[] { 55, 55, 55, 0 }, Row(overlay.Main, 0, 4));
                Assert.Equal(56, overlay.Main.GetTile(9, 1));
                Assert.Equal(0, overlay.Main.GetTile(10, 1));
                Bitmap screen = game.Window.Display.Buffer;
                // The screen is sampled at fixed points and within a 32 px square for any
                // non-black pixel.
                Assert.NotEqual(Color.Black.ToArgb(), screen.GetPixel(80, 16).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), screen.GetPixel(336, 48).ToArgb());
                Assert.True(HasLitPixel(screen, new Rectangle(352, 0, 32, 32)), "the money number is drawn at x 352");
            }
        }

        [Fact]
        public void AnimatedTilesFollowTheirCounters()
        {
            using (Game game = new Game())
            {
                TileBase fire = null;
                // Stops at the first main tile in the Perilous category.
                for (int i = 0; i < Tileset.MainTiles.TileCount && fire == null; i++)
                {
                    if (Tileset.MainTiles[i].IsMember(TileCategoryName.Perilous))
                        fire = Tileset.MainTiles[i];
                }
                int[] before = fire.CurrentFrames;
                int changes = 0;
                // Over 64 frames, the tile's frames must change at least once.
                for (int i = 0; i < 64; i++)
                {
                    game.Frames(1);
                    if (!fire.CurrentFrames.Equals(before))
                        changes++;
                    before = fire.CurrentFrames;
                }
                Assert.True(changes > 0, "the fire cycles with the frame counter");

                // Setting the counters directly changes CurrentFrames without running a frame.
                Counter.SelectedInventory.CurrentValue = 3;
                Assert.Equal(new[] { 3 }, Tileset.UsableInventory[100].CurrentFrames);
                Counter.SaveSlot2.CurrentValue = 1;
                Assert.Equal(new[] { 70, 133, 134, 135 }, Tileset.CoolText[2].CurrentFrames);
            }
        }

        [Fact]
        public void FrameChoiceTakesTheRunningTotalModuloTheLast()
        {
            // The frames end at running totals 1, 3 and 4. Counter 0 gives 10, counters 1 and 2
            // give 11 (with 12), counter 3 gives 13, and counter 4 wraps because 4 mod 4 = 0,
            // giving 10 again.
            TileFrame[] frames = { new TileFrame(1, 10), new TileFrame(3, 11, 12), new TileFrame(4, 13) };
            Assert.Equal(10, TileFrame.Select(frames, 0).Frames[0]);
            Assert.Equal(11, TileFrame.Select(frames, 1).Frames[0]);
            Assert.Equal(new[] { 11, 12 }, TileFrame.Select(frames, 2).Frames);
            Assert.Equal(13, TileFrame.Select(frames, 3).Frames[0]);
            Assert.Equal(10, TileFrame.Select(frames, 4).Frames[0]);
            // CurrentSlot 2 picks frame 137 for CoolText 4 and frame 136 for CoolText 6.
            Counter.CurrentSlot.CurrentValue = 2;
            Assert.Equal(new[] { 137 }, Tileset.CoolText[4].CurrentFrames);
            Assert.Equal(new[] { 136 }, Tileset.CoolText[6].CurrentFrames);
        }

        [Fact]
        public void LayersLoadTheirDataAndRepeatPastTheirSize()
        {
            using (Game game = new Game())
            {
                Tutorial_1_Map tutorial = (Tutorial_1_Map)game.Map;
                // Main row 47 holds tile 1 from column 0 through 372, and 0 at column 373.
                Assert.Equal(1, tutorial.Main.GetTile(0, 47));
                Assert.Equal(1, tutorial.Main.GetTile(372, 47));
                Assert.Equal(0, tutorial.Main.GetTile(10, 46));
                Assert.Equal(0, tutorial.Main.GetTile(373, 47));
                Assert.Equal(0, tutorial.InsideBackground.GetTile(5, 5));
                // A tile written at (0, 0) reads back at (58, 31), so both coordinates wrap there,
                // while (59, 0) reads 0.
                tutorial.Background.SetTile(0, 0, 7);
                Assert.Equal(7, tutorial.Background.GetTile(58, 31));
                Assert.Equal(0, tutorial.Background.GetTile(59, 0));
            }
        }

        private static int[] Row(LayerBase layer, int row, int count)
        {
            int[] tiles = new int[count];
            for (int i = 0; i < count; i++)
                tiles[i] = layer.GetTile(i, row);
            return tiles;
        }

        private static bool HasLitPixel(Bitmap screen, Rectangle area)
        {
            // Scans column by column and returns true at the first non-black pixel. An empty area
            // returns false.
            for (int px = area.Left; px < area.Right; px++)
            {
                for (int py = area.Top; py < area.Bottom; py++)
                {
                    if (screen.GetPixel(px, py).ToArgb() != Color.Black.ToArgb())
                        return true;
                }
            }
            return false;
        }
    }
}
