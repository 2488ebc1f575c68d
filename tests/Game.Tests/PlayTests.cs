/*
 * Checks movement, collisions, moving and falling platforms, pickups, hazards, arrows and restarts
 * inside real levels. Each test loads a level fresh with Play, moves the character by pad input or
 * by setting Position and Velocity, runs a counted number of frames, then checks positions, object
 * lists and static counters. Step resets the elapsed time, so each frame is one update and
 * distance per frame count stays steady enough for narrow ranges. Expected positions are built
 * from Width and Height around Position as a centre.
 */
using System;
using System.Globalization;
using System.Linq;
using AHardGameWithoutZombies;
using AHardGameWithoutZombies.Classes;
using Microsoft.Xna.Framework;
using Stubs;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class PlayTests
    {
        readonly GameFixture game;

        public PlayTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Accepts one pixel either way; for an expected 600, anything from 599 to 601 passes.
        /// </summary>
        static void Near(float expected, float actual)
        {
            Assert.InRange(actual, expected - 1, expected + 1);
        }

        [Fact]
        public void StickRunsTriggerSprintsAndTheTimerStartsOnMoving()
        {
            Character character = game.Play(0);
            // Five idle frames leave the timer at zero, because it starts only once the character
            // moves.
            game.Step(5);
            Assert.Equal(0f, LevelManager.GetTime);

            float x = character.Position.X;
            VirtualGamePad.SetStick(1, 0);
            game.Step(20);
            float run = character.Position.X - x;
            VirtualGamePad.SetTrigger(1);
            x = character.Position.X;
            game.Step(20);
            float sprint = character.Position.X - x;
            VirtualGamePad.SetStick(0, 0);
            VirtualGamePad.SetTrigger(0);

            // Over 20 frames a run covers about 60 pixels, roughly 3 a frame, and a sprint about
            // 90, roughly 4.5 a frame.
            Assert.InRange(run, 55f, 65f);
            Assert.InRange(sprint, 85f, 95f);
            Assert.True(LevelManager.GetTime > 0f);
        }

        [Fact]
        public void JumpLandsBackOnTheFloorAndADoubleJumpGoesHigher()
        {
            Character character = game.Play(0);
            game.Step(5);
            // The floor is the standing Y after five settling frames. Smaller Y is higher, so the
            // minimum Y during a jump is its peak.
            float floor = character.Position.Y;

            float single = floor;
            VirtualGamePad.SetButton("DPadUp", true);
            for (int i = 0; i < 40; i++)
            {
                game.Step();
                single = Math.Min(single, character.Position.Y);
            }
            VirtualGamePad.SetButton("DPadUp", false);
            game.Step(30);
            Near(floor, character.Position.Y);

            float twice = floor;
            game.Hold("RightShoulder", 10);
            VirtualGamePad.SetButton("LeftShoulder", true);
            for (int i = 0; i < 40; i++)
            {
                game.Step();
                twice = Math.Min(twice, character.Position.Y);
            }
            VirtualGamePad.SetButton("LeftShoulder", false);
            game.Step(60);

            // A single jump peaks 40 to 70 pixels above the floor. With LeftShoulder held after
            // RightShoulder, the peak must be more than 30 pixels above that.
            Assert.InRange(floor - single, 40f, 70f);
            Assert.True(twice < single - 30f);
            Near(floor, character.Position.Y);
        }

        [Fact]
        public void SolidBlockStopsTheCharacterOnEachSide()
        {
            Character character = game.Play(2);
            // The block with the largest Y is used for the top, left and right cases at Y 660, and
            // the one with the smallest Y for the ceiling case.
            SolidBlock block = GameNode.GameObjects.OfType<SolidBlock>().OrderBy(s => s.Position.Y).Last();
            Vector2 b = block.Position;

            // From above it lands on the block.
            character.Position = b - new Vector2(0, 40);
            game.Step(20);
            // Dropped from 40 pixels above, the character rests at the block's top face less half
            // its own height, plus one pixel it sits into the block.
            Near(b.Y - block.Height / 2 - character.Height / 2 + 1, character.Position.Y);

            // Walking into its left side it is held at the side.
            character.Position = new Vector2(b.X - block.Width / 2 - 30, 660);
            VirtualGamePad.SetStick(1, 0);
            game.Step(20);
            VirtualGamePad.SetStick(0, 0);
            // Starting 30 pixels left of the left face, the character's right edge may stop up to
            // 3 pixels short of the face or 1 pixel into it. The right-side check mirrors this.
            Assert.InRange(character.Position.X, b.X - block.Width / 2 - character.Width / 2 - 3, b.X - block.Width / 2 - character.Width / 2 + 1);

            // And from the right.
            character.Position = new Vector2(b.X + block.Width / 2 + 30, 660);
            VirtualGamePad.SetStick(-1, 0);
            game.Step(10);
            VirtualGamePad.SetStick(0, 0);
            Assert.InRange(character.Position.X, b.X + block.Width / 2 + character.Width / 2 - 1, b.X + block.Width / 2 + character.Width / 2 + 3);

            // Rising into the upper block from below it is pushed back under it.
            SolidBlock upper = GameNode.GameObjects.OfType<SolidBlock>().OrderBy(s => s.Position.Y).First();
            // Starting 32 pixels below the upper block's centre and rising 4 a frame, the
            // character overlaps the block's underside after one frame. It is pushed to the bottom
            // face plus half its height.
            character.Position = upper.Position + new Vector2(0, 32);
            character.Velocity = new Vector2(0, -4);
            game.Step();
            Near(upper.Position.Y + upper.Height / 2 + character.Height / 2, character.Position.Y);
        }

        [Fact]
        public void MoveSolidCarriesTheCharacterStandingOnIt()
        {
            Character character = game.Play(3);
            MoveSolid platform = GameNode.GameObjects.OfType<MoveSolid>().First();
            game.Step(5);
            // Placed just above the platform, the character lands within 10 frames, and both start
            // X values are taken only after that.
            character.Position = platform.Position - new Vector2(0, 30);
            game.Step(10);
            float start = character.Position.X;
            float platformStart = platform.Position.X;

            game.Step(60);

            Assert.True(platform.Position.X > platformStart + 60);
            // Over 60 frames the platform moves more than 60 pixels right, and the character's
            // shift equals it after both are rounded to whole pixels. The resting Y uses the same
            // one-pixel overlap as a solid block.
            Assert.Equal(platform.Position.X - platformStart, character.Position.X - start, 0);
            Near(platform.Position.Y - platform.Height / 2 - character.Height / 2 + 1, character.Position.Y);
        }

        [Fact]
        public void FallSolidShakesWhenTouchedThenFallsAndIsRemoved()
        {
            Character character = game.Play(4);
            FallSolid platform = GameNode.GameObjects.OfType<FallSolid>().First();
            float y = platform.Position.Y;
            // After 30 frames standing on it, the platform is activated but has not moved. Here
            // the resting Y has no extra pixel, unlike SolidBlock and MoveSolid.
            character.Position = platform.Position - new Vector2(0, 30);
            game.Step(30);
            Assert.True(GameFixture.Field<bool>(typeof(FallSolid), "activated", platform));
            Assert.Equal(y, platform.Position.Y);
            Near(platform.Position.Y - platform.Height / 2 - character.Height / 2, character.Position.Y);

            // Forty frames later it has dropped, and ten more take it out of GameObjects.
            game.Step(40);
            Assert.True(platform.Position.Y > y);
            game.Step(10);
            Assert.DoesNotContain(platform, GameNode.GameObjects);
        }

        [Fact]
        public void GameMessageShowsWhileTouchedAndFadesAfter()
        {
            Character character = game.Play(2);
            GameMessage message = GameNode.GameObjects.OfType<GameMessage>().Single();
            character.Position = message.Position;
            // Twelve frames of touching take the private scale fully to 1, and twelve frames away
            // at (1000, 660) take it fully back to 0.
            game.Step(12);
            Assert.Equal(1f, GameFixture.Field<float>(typeof(GameMessage), "scale", message));

            character.Position = new Vector2(1000, 660);
            game.Step(12);
            Assert.Equal(0f, GameFixture.Field<float>(typeof(GameMessage), "scale", message));
        }

        [Fact]
        public void KeyOpensItsBlock()
        {
            Character character = game.Play(5);
            Key key = GameNode.GameObjects.OfType<Key>().Single();
            SolidBlock block = GameNode.GameObjects.OfType<SolidBlock>().Single();
            // Level 5 holds one key and one solid block. Taking the key removes both, the block
            // from Node.Nodes as well, and NumKeys falls from 1 to 0.
            Assert.Equal(1, Key.NumKeys);

            character.Position = key.Position;
            game.Step(2);

            Assert.DoesNotContain(key, GameNode.GameObjects);
            Assert.DoesNotContain(block, GameNode.GameObjects);
            Assert.DoesNotContain(block, Node.Nodes);
            Assert.Equal(0, Key.NumKeys);
        }

        [Theory]
        [InlineData(1, "spikes")]
        [InlineData(6, "chainsaw")]
        [InlineData(7, "moving chainsaw")]
        [InlineData(8, "arrow")]
        public void HazardsKillOnceAndTheDeathIsCounted(int level, string hazard)
        {
            Character character = game.Play(level);
            Vector2 target;
            switch (hazard)
            {
                case "spikes":
                    target = LevelManager.CurrentLevel.TileMap.Cast<Tile>().OfType<TileSpike>().First().Position;
                    break;
                case "chainsaw":
                    target = GameNode.GameObjects.OfType<Chainsaw>().First().Position;
                    break;
                case "moving chainsaw":
                    target = GameNode.GameObjects.OfType<ChainsawMove>().First().Position;
                    break;
                default:
                    // After two frames an Arrow is in GameObjects. The target lies 20 pixels to
                    // its left, ahead of it, since arrows fly toward smaller X.
                    game.Step(2);
                    target = GameNode.GameObjects.OfType<Arrow>().First().Position + new Vector2(-20, 0);
                    break;
            }
            // NumberDeaths is static and carries over between tests and from save loads, so the
            // check is relative. Ten frames on the hazard must add exactly one death.
            int deaths = Character.NumberDeaths;

            character.Position = target;
            game.Step(10);

            Assert.Equal(CharacterState.dead, Game1.characterState);
            Assert.Equal(deaths + 1, Character.NumberDeaths);
        }

        [Fact]
        public void ArrowsFlyAtTheLevelsSpeedInAnyCultureAndLeaveOnceOffTheScreen()
        {
            // Level 9's arrows fly 4.5 pixels a frame, read the same where a comma is the decimal sign.
            Level level = LevelManager.Levels[8];
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Level 9's file is read while the culture is de-DE, and the culture is put back
                // before play, so only the parse sees the comma culture. At 4.5 pixels a frame, 10
                // frames move the arrow 45 pixels left, checked to whole pixels.
                LevelManager.Levels[8] = new Level("Content/Levels/Level9.txt", 8, 8, 0);
                CultureInfo.CurrentCulture = culture;
                game.Play(8);
                game.Step(2);
                Arrow arrow = GameNode.GameObjects.OfType<Arrow>().First();
                float x = arrow.Position.X;
                game.Step(10);
                Assert.Equal(x - 45, arrow.Position.X, 0);
                // After 320 more frames the arrow has left the screen and is gone from both
                // GameObjects and Node.Nodes.
                game.Step(320);
                Assert.DoesNotContain(arrow, GameNode.GameObjects);
                Assert.DoesNotContain(arrow, Node.Nodes);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                // The Level loaded at start is put back so later tests play the original object.
                LevelManager.Levels[8] = level;
            }
        }

        [Fact]
        public void AfterDeathARestartsAndBackRestartsAtAnyTime()
        {
            Character character = game.Play(1);
            Vector2 spawn = character.Position;
            character.Position = LevelManager.CurrentLevel.TileMap.Cast<Tile>().OfType<TileSpike>().First().Position;
            game.Step(5);
            Assert.Equal(CharacterState.dead, Game1.characterState);

            // After death, A builds a new Character at the spawn point. Back does the same while
            // alive, which is checked on X after the character has walked right.
            game.Tap("A");
            Assert.Equal(CharacterState.alive, Game1.characterState);
            Assert.NotSame(character, LevelManager.Character);
            Assert.Equal(spawn, LevelManager.Character.Position);

            VirtualGamePad.SetStick(1, 0);
            game.Step(20);
            VirtualGamePad.SetStick(0, 0);
            Character moved = LevelManager.Character;
            game.Tap("Back");
            Assert.NotSame(moved, LevelManager.Character);
            Assert.Equal(spawn.X, LevelManager.Character.Position.X, 0);
        }

        [Fact]
        public void RestartBringsBackTakenStarsAndResetsTheTimer()
        {
            Character character = game.Play(0);
            game.Hold("DPadUp", 3);
            Star star = GameNode.GameObjects.OfType<Star>().First();
            character.Position = star.Position;
            game.Step(3);
            Assert.Equal(1, Star.StarCount);
            Assert.True(LevelManager.GetTime > 0);

            // Restarting puts all three stars back and zeroes StarCount and the timer. Five idle
            // frames keep the timer at zero, as it starts only on movement.
            LevelManager.RestartCurrentLevel();

            Assert.Equal(0, Star.StarCount);
            Assert.Equal(3, GameNode.GameObjects.OfType<Star>().Count());
            Assert.Equal(0f, LevelManager.GetTime);
            game.Step(5);
            Assert.Equal(0f, LevelManager.GetTime);
        }
    }
}
