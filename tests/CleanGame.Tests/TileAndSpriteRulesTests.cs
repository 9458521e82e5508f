/*
 * Exercises the tutorial map's tile and sprite rules end to end: each test builds a fresh Game,
 * moves an existing sprite onto a known cell with Place, edits tiles in the main layer, advances
 * frames with optional key input, and asserts on tiles, sprites, the static counters and the list
 * of started sounds. Counters such as Counter.Health and Counter.Money are static, so several
 * asserts rely on a new Game starting from its own values, for example health 10 and zero bombs.
 * Main, Place and Take are shared helpers.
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
    public class TileAndSpriteRulesTests
    {
        // The player stands on the tutorial's floor (row 47) in column 12, clear of the Welcome spot.
        private const int Column = 12;
        /// <summary>
        /// Row is the cell the player occupies, and Row + 1 is the cell below it, where the
        /// instant-death and faucet tests put their tiles.
        /// </summary>
        private const int Row = 46;

        [Fact]
        public void WalkingOverACoinTakesItAndRings()
        {
            using (Game game = new Game())
            {
                // Column * 32 = 384 pixels, so the coin two cells to the right, at column 14,
                // starts at x = 448.
                Player player = Place<Player>(game, Column * 32, 1474);
                Main(game).SetTile(Column + 2, Row, 52);

                game.Frames(20, Keys.Right);

                // Passing 384 + 40 = 424 shows the player really moved right before reaching the
                // coin cell.
                Assert.True(player.x > Column * 32 + 40);
                Assert.Equal(0, Main(game).GetTile(Column + 2, Row));
                Assert.Equal(1, Counter.Money.CurrentValue);
                // Last() checks the most recently started sound, so it must be the coin's.
                Assert.Equal("Bing", FMOD.SoundEngine.Started.Last());
            }
        }

        [Fact]
        public void EnterDropsABombOnlyWhileOneIsCarried()
        {
            using (Game game = new Game())
            {
                Player player = Place<Player>(game, Column * 32, 1474);
                Counter.Bombs.CurrentValue = 1;
                Counter.SelectedInventory.CurrentValue = 0;

                game.Frames(1, Keys.Return);

                // Single() throws unless exactly one Bomb sprite exists after the drop.
                Bomb bomb = Main(game).m_Sprites.OfType<Bomb>().Single();
                Assert.True(bomb.isActive);
                Assert.Equal(0, Counter.Bombs.CurrentValue);
                Assert.Equal(player.GetRelativePosition(GeneralRules.RelativePosition.BottomCenter),
                    bomb.GetRelativePosition(GeneralRules.RelativePosition.BottomCenter));
                game.Frames(1);
                // With the counter now zero, this second Return must add no bomb and must not push
                // the counter below zero.
                game.Frames(1, Keys.Return);
                Assert.Single(Main(game).m_Sprites.OfType<Bomb>());
                Assert.Equal(0, Counter.Bombs.CurrentValue);
            }
        }

        [Fact]
        public void PickupsRaiseTheirCountersAndPlayTheirSounds()
        {
            using (Game game = new Game())
            {
                Place<Player>(game, Column * 32, 1474);
                Counter.Health.CurrentValue = 5;
                // Each Take sets the tile under the player, runs one frame and checks the tile was
                // consumed.
                Take(game, 56);
                Take(game, 77);
                Take(game, 78);

                Assert.Equal(6, Counter.Health.CurrentValue);
                Assert.Equal(1, Counter.Bombs.CurrentValue);
                Assert.Equal(1, Counter.ThrowableTorches.CurrentValue);
                // Only the last three sounds are compared, in the order the tiles were taken.
                Assert.Equal(new[] { "Ahh", "Pickup", "Pickup" }, FMOD.SoundEngine.Started.Skip(FMOD.SoundEngine.Started.Count - 3));
            }
        }

        [Fact]
        public void FountainsHealEverySixtyFramesAndTile66DrainsEnergySources()
        {
            using (Game game = new Game())
            {
                Place<Player>(game, Column * 32, 1474);
                Counter.Health.CurrentValue = 5;
                Main(game).SetTile(Column, Row, 50);
                // Sixty frames on the fountain raise health by exactly one, from 5 to 6.
                game.Frames(60);
                Assert.Equal(6, Counter.Health.CurrentValue);

                Main(game).SetTile(Column, Row, 51);
                game.Frames(3);
                // Three frames on tile 51 give 3, one per frame, assuming the count starts at
                // zero.
                Assert.Equal(3, Counter.BotEnergySources.CurrentValue);
                Main(game).SetTile(Column, Row, 66);
                game.Frames(1);
                Assert.Equal(0, Counter.BotEnergySources.CurrentValue);
            }
        }

        [Fact]
        public void PerilousTilesAndEnemiesHurtOnceWithKnockBackAndBlinking()
        {
            using (Game game = new Game())
            {
                Player player = Place<Player>(game, Column * 32, 1474);
                Main(game).SetTile(Column, Row, 29);
                game.Frames(3);
                // Negative dx and dy show the hit pushed the player up and away, and health drops
                // from the starting 10 to 9.
                Assert.True(player.dx < 0 && player.dy < 0, "knocked back up and away");
                Assert.Equal((int)Player.State.Falling_right, player.state);
                Assert.Equal(9, Counter.Health.CurrentValue);
                int alpha = player.ModulateAlpha;
                // Twenty more frames on the same tile cost no more health, while ModulateAlpha
                // keeps changing below 255.
                game.Frames(20);
                Assert.Equal(9, Counter.Health.CurrentValue);
                Assert.NotEqual(alpha, player.ModulateAlpha);
                Assert.True(player.ModulateAlpha < 255);
            }
            using (Game game = new Game())
            {
                Player player = Place<Player>(game, Column * 32, 1474);
                // The worm is moved onto the player's own position, so the two overlap at once.
                Place<Worm>(game, Column * 32, 1474);
                game.Frames(2);
                Assert.Equal(9, Counter.Health.CurrentValue);
                Assert.True(player.InvincibleTimer > 0);
            }
        }

        [Fact]
        public void InstantDeathRestartsTheTutorialWithFullHealth()
        {
            using (Game game = new Game())
            {
                Tutorial_1_Map before = (Tutorial_1_Map)game.Map;
                Place<Player>(game, Column * 32, 1474);
                // The tile goes directly under the player, and one frame is enough to trigger the
                // restart.
                Main(game).SetTile(Column, Row + 1, 63);
                Counter.Health.CurrentValue = 4;
                game.Frames(1);
                // NotSame shows the map object was replaced, not reset in place.
                Assert.NotSame(before, game.Map);
                Assert.Equal(10, Counter.Health.CurrentValue);
            }
        }

        [Fact]
        public void TheCheckpointSavesToMemorySlot0OnItsFirstTouch()
        {
            using (Game game = new Game())
            {
                Place<Player>(game, Column * 32, 1474);
                Main(game).SetTile(Column, Row, 85);
                Counter.Money.CurrentValue = 3;
                game.Frames(1);
                Assert.True(game.Window.SaveExists(0, true));
                game.Window.DeleteSave(0, true);
                // Two more frames on the same tile must not write slot 0 again after it was
                // deleted.
                game.Frames(2);
                Assert.False(game.Window.SaveExists(0, true));

                // Clearing the tile for a frame and putting it back makes a new first touch.
                Main(game).SetTile(Column, Row, 0);
                game.Frames(1);
                Main(game).SetTile(Column, Row, 85);
                game.Frames(1);
                Counter.Money.CurrentValue = 7;
                game.Window.LoadGame(0, true);
                game.Frames(1);
                // Slot 0 was deleted above, so getting 3 back instead of 7 shows the renewed touch
                // saved while money was 3.
                Assert.Equal(3, Counter.Money.CurrentValue);
            }
        }

        [Fact]
        public void MeltingTilesAndFaucetsMakeOneDropletEach()
        {
            using (Game game = new Game())
            {
                Place<Player>(game, Column * 32, 1474);
                Main(game).SetTile(Column, Row, 58);
                game.Frames(1);
                Assert.Equal(0, Main(game).GetTile(Column, Row));
                Droplet melted = Main(game).m_Sprites.OfType<Droplet>().Single();
                // The droplet is centred on the melted cell: 384 + 16 = 400 and 46 * 32 + 16 =
                // 1488.
                Assert.Equal(new Point(Column * 32 + 16, Row * 32 + 16), melted.GetRelativePosition(GeneralRules.RelativePosition.CenterMiddle));
                game.Frames(2);
                Assert.DoesNotContain(Main(game).m_Sprites.OfType<Droplet>(), d => d != melted);

                // Placed at Row + 1, the faucet drips from its lower edge, (Row + 2) * 32 = 1536,
                // and it stays in place.
                Main(game).SetTile(Column, Row + 1, 59);
                game.Frames(1);
                Droplet drip = Main(game).m_Sprites.OfType<Droplet>().Single(d => d != melted);
                Assert.Equal(new Point(Column * 32 + 16, (Row + 2) * 32), drip.GetRelativePosition(GeneralRules.RelativePosition.TopCenter));
                game.Frames(2);
                Assert.DoesNotContain(Main(game).m_Sprites.OfType<Droplet>(), d => d != melted && d != drip);
                Assert.Equal(59, Main(game).GetTile(Column, Row + 1));
            }
        }

        [Fact]
        public void AnEnergySourcePowersTheNearestFreeBot()
        {
            using (Game game = new Game())
            {
                Place<Player>(game, Column * 32, 1474);
                // Three cells (96 pixels) to the player's right, within reach of the dropped
                // source.
                BotMover mover = Place<BotMover>(game, Column * 32 + 96, 1440);
                Counter.BotEnergySources.CurrentValue = 1;
                Counter.SelectedInventory.CurrentValue = 1;
                game.Frames(1, Keys.Return);
                // Filtering on PixelX < 1000 picks the source dropped near the player from any
                // others on the map.
                BotEnergySource source = Main(game).m_Sprites.OfType<BotEnergySource>().Single(s => s.PixelX < 1000);

                game.Frames(90);

                Assert.True(source.IsRidingPlatform());
                // Rectangle.Right is exclusive, so this puts the source's last pixel column on the
                // mover's first column.
                Assert.Equal(mover.SolidRectangle.Left, source.SolidRectangle.Right - 1);
                Assert.Contains(Main(game).m_Sprites, s => s is BotEnergy && s.PixelX < 1000);
                // Energy below 200 shows the source is being drawn down while it powers the mover.
                Assert.True(source.Energy < 200);
            }
            using (Game game = new Game())
            {
                Place<Player>(game, Column * 32, 1474);
                BotBomber bomber = Place<BotBomber>(game, Column * 32 + 96, 1440);
                Counter.BotEnergySources.CurrentValue = 1;
                Counter.SelectedInventory.CurrentValue = 1;
                game.Frames(1, Keys.Return);
                game.Frames(90);
                Assert.False(bomber.isActive);
                // The powered bomber goes inactive and leaves exactly one Bomb in the layer.
                Assert.Single(Main(game).m_Sprites.OfType<Bomb>());
            }
        }

        [Fact]
        public void ADestructorRemovesABotAndItself()
        {
            using (Game game = new Game())
            {
                Place<Player>(game, Column * 32, 1474);
                BotBomber bomber = Place<BotBomber>(game, Column * 32 + 96, 1440);
                // Inventory slot 2 drops a destructor; slots 0 and 1 drop a bomb and an energy
                // source above.
                Counter.SelectedInventory.CurrentValue = 2;
                game.Frames(1, Keys.Return);
                BotDestructor destructor = Main(game).m_Sprites.OfType<BotDestructor>().Single();

                game.Frames(60);

                Assert.False(bomber.isActive);
                Assert.False(destructor.isActive);
                // The destructor is removed both from the sprite list and from the Bot category.
                Assert.DoesNotContain(destructor, Main(game).m_Sprites);
                Assert.DoesNotContain(destructor, Main(game).m_SpriteCategories.Bot);
            }
        }

        [Fact]
        public void DirectionsAndTargetsFollowTheScreen()
        {
            using (Game game = new Game())
            {
                Player player = Place<Player>(game, 400, 400);
                Place<Worm>(game, 400, 600);
                int[] states = new int[4];
                // The screen's y axis points down, so these vectors point right, up, left and
                // down.
                double[,] vectors = { { 1, -0.01 }, { 0, -3 }, { -2, 0 }, { 0.1, 5 } };
                for (int i = 0; i < 4; i++)
                {
                    player.dx = vectors[i, 0];
                    player.dy = vectors[i, 1];
                    states[i] = player.GetPolarStateByVector(0, 36);
                }
                // With 36 states, each quarter turn counterclockwise on screen adds 9, starting
                // from 0 pointing right.
                Assert.Equal(new[] { 0, 9, 18, 27 }, states);

                player.SelectTargetSprite(Main(game).m_SpriteCategories.Enemies, 0);
                // The worm at y = 600 lies below the player at y = 400.
                Assert.True(player.IsTargetDirection(SpriteBase.Direction.Down));
                Assert.False(player.IsTargetDirection(SpriteBase.Direction.Up));
                // Fields are set by name on the target; moving the worm to y = 100 puts it above
                // the player.
                player.SetTargetParameter("y", 100);
                player.SetTargetParameter("state", 1);
                Assert.True(player.IsTargetDirection(SpriteBase.Direction.Up));
                Worm worm = Main(game).m_Sprites.OfType<Worm>().First();
                Assert.Equal(100.0, worm.y);
                Assert.Equal(1, worm.state);

                // After index -1, SetTargetParameter reaches no sprite, so the worm stays at 100.
                player.SelectTargetSprite(Main(game).m_SpriteCategories.Enemies, -1);
                player.SetTargetParameter("y", 300);
                Assert.Equal(100.0, worm.y);
            }
        }

        private static LayerBase Main(Game game)
        {
            return ((Tutorial_1_Map)game.Map).Main;
        }

        private static T Place<T>(Game game, double x, double y) where T : SpriteBase
        {
            // First() throws if the map holds no sprite of type T; the existing sprite is moved
            // rather than created.
            T sprite = Main(game).m_Sprites.OfType<T>().First();
            sprite.x = x;
            sprite.y = y;
            return sprite;
        }

        private static void Take(Game game, int tile)
        {
            Main(game).SetTile(Column, Row, tile);
            game.Frames(1);
            Assert.Equal(0, Main(game).GetTile(Column, Row));
        }
    }
}
