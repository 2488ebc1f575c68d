/*
 * Drives the level menu, whole levels and the stats screen through the shared GameFixture. Each
 * test reaches a known state with ResetScores, OpenMainMenu or Play, then feeds pad input frame by
 * frame. It then reads statics on LevelManager, Game1 and Star, and private fields of
 * LevelComplete and Level by reflection. One Game1 and its static level scores are shared by every
 * test, so most tests reset what they rely on first. Tests that switch to the full game put the
 * trial back in a finally block.
 */
using System.Linq;
using AHardGameWithoutZombies;
using AHardGameWithoutZombies.Classes;
using Microsoft.Xna.Framework;
using Stubs;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The "Game" collection hands every test class the same GameFixture, and the assembly
    /// attribute in the fixture turns off parallel runs, so these tests run one after another on
    /// one game.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        readonly GameFixture game;

        public LevelTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Puts each level back to not completed, a best time of 999999 and no stars, the same line
        /// the save tests use for an empty level. Unlocking counts completed levels and stars, so
        /// leftovers from another test would change which levels open.
        /// </summary>
        static void ResetScores()
        {
            foreach (Level level in LevelManager.Levels)
                level.SetScores(0, 999999, 0);
        }

        [Fact]
        public void LevelMenuMovesTheSelectionWithItsPreviewAndPlaysTheChosenLevel()
        {
            ResetScores();
            game.OpenMainMenu();
            // A on the first main-menu row makes menu 1, the level menu, active. Its preview has
            // loaded level 0's tile map, so that map holds tiles.
            game.Tap("A");
            Assert.Equal(1, GameFixture.ActiveMenu);
            Assert.Contains(LevelManager.Levels[0].TileMap.Cast<Tile>(), t => t != null);

            // One column right, then one row down, since a negative stick Y moves down as
            // MenuTests shows. Row 1, column 1 being index 6 fits five levels to a row.
            game.Push(1, 0);
            game.Step(10);
            game.Push(0, -1);
            game.Step(10);
            // Row 1, column 1 is level index 6, shown in the preview; level 0's is taken down.
            Assert.Contains(LevelManager.Levels[6].TileMap.Cast<Tile>(), t => t != null);
            Assert.DoesNotContain(LevelManager.Levels[0].TileMap.Cast<Tile>(), t => t != null);

            // Not in the trial: A does nothing.
            game.Tap("A");
            Assert.Equal(GameState.menu, Game1.gameState);

            // Up one row to row 0, column 1, which is level 1. After ResetScores no level is
            // completed, yet A starts it here.
            game.Push(0, 1);
            game.Step(10);
            game.Tap("A");
            Assert.Equal(GameState.playing, Game1.gameState);
            Assert.Same(LevelManager.Levels[1], LevelManager.CurrentLevel);
            Assert.Equal(CharacterState.alive, Game1.characterState);
        }

        [Fact]
        public void WalkingThroughLevelOneTakesTheStarsAndTheGoal()
        {
            game.Play(0);
            // The stick is held right until the state leaves playing or 600 frames pass. Reaching
            // the stats screen with a StarCount of 3 shows the straight walk collects level 0's
            // three stars.
            VirtualGamePad.SetStick(1, 0);
            for (int frame = 0; frame < 600 && Game1.gameState == GameState.playing; frame++)
                game.Step();
            VirtualGamePad.SetStick(0, 0);

            Assert.Equal(GameState.statsScreen, Game1.gameState);
            Assert.Equal(3, Star.StarCount);
        }

        [Fact]
        public void StatsSequenceRecordsTheLevelAndStartsTheNextOne()
        {
            // In the full game, finishing level 0 goes on to level 1 instead of back to a menu, so
            // the end of the stats sequence can be checked.
            GameFixture.Trial(false);
            try
            {
                ResetScores();
                Character character = game.Play(0);
                // Holding up makes the character jump, and moving starts the level timer (see
                // PlayTests), so the time read at the goal is above zero.
                game.Hold("DPadUp", 10);
                Star star = GameNode.GameObjects.OfType<Star>().First();
                character.Position = star.Position;
                game.Step(2);
                character.Position = GameNode.GameObjects.OfType<Goal>().Single().Position;
                game.Step(2);
                Assert.Equal(GameState.statsScreen, Game1.gameState);
                float time = LevelManager.GetTime;

                // Each A moves LevelComplete's private stat on by one stage in this order. The
                // fifth A, given once done is reached, leaves the stats screen.
                LevelStats[] steps = { LevelStats.levelComplete, LevelStats.time, LevelStats.stars, LevelStats.done };
                foreach (LevelStats step in steps)
                {
                    game.Tap("A");
                    Assert.Equal(step, GameFixture.Field<LevelStats>(typeof(LevelComplete), "stat"));
                }
                game.Tap("A");

                Assert.Equal(GameState.playing, Game1.gameState);
                Assert.Same(LevelManager.Levels[1], LevelManager.CurrentLevel);
                // Only one of level 0's three stars was taken, so BestStar is 1, and the run's
                // time becomes the best time because ResetScores left 999999.
                Level first = LevelManager.Levels[0];
                Assert.True(first.Completed);
                Assert.Equal(1, first.BestStar);
                Assert.Equal(time, GameFixture.Field<float>(typeof(Level), "bestTime", first));
            }
            finally
            {
                GameFixture.Trial(true);
            }
        }

        [Fact]
        public void StatsSequenceRunsByItselfUntilDone()
        {
            game.Play(0);
            // No star is taken and no button is pressed. After 200 frames the stats sequence has
            // reached done by itself, and one A then leaves it for play again.
            LevelManager.Character.Position = GameNode.GameObjects.OfType<Goal>().Single().Position;
            game.Step(2);
            game.Step(200);
            Assert.Equal(LevelStats.done, GameFixture.Field<LevelStats>(typeof(LevelComplete), "stat"));
            game.Tap("A");
            Assert.Equal(GameState.playing, Game1.gameState);
        }

        [Fact]
        public void AfterTheLastTrialLevelTheLevelMenuShowsItDone()
        {
            ResetScores();
            // OpenMainMenu and A first make the level menu the active menu, which is where
            // finishing the last trial level returns.
            game.OpenMainMenu();
            game.Tap("A");
            game.Play(4);

            game.FinishLevel();

            Assert.Equal(GameState.menu, Game1.gameState);
            Assert.True(LevelManager.Levels[4].Completed);
            Assert.Same(Config.LevelSpriteSheet3, LevelManager.GetLevelPicture(4));
            Assert.Equal(3, LevelManager.NumberStars);
        }

        [Fact]
        public void FullGameGoesOnToTheNextLevelOnlyWhenItIsUnlocked()
        {
            GameFixture.Trial(false);
            try
            {
                game.OpenMainMenu();
                // Leaving the title in the full game loads the save, and the six frames let it
                // finish. ResetScores runs after that, so the file cannot supply completed levels.
                game.Step(6);
                ResetScores();
                game.Tap("A");
                // With one completed level, level 1 is unlocked, so the full game plays it next.
                game.Play(0);
                game.FinishLevel();
                Assert.Equal(GameState.playing, Game1.gameState);
                Assert.Same(LevelManager.Levels[1], LevelManager.CurrentLevel);

                // Level 3 needs three completed levels; with two the menu comes back.
                game.Play(2);
                game.FinishLevel();
                Assert.Equal(GameState.menu, Game1.gameState);
            }
            finally
            {
                GameFixture.Trial(true);
            }
        }

        [Fact]
        public void LevelsUnlockByCompletedLevelsAndTheLastRowByStars()
        {
            ResetScores();
            // Worked example of the two rules. Completing levels 0 to 24 opens up to 24 but not
            // 25. Stars are 19 levels at 3 plus one at 2, which is 59, and that is too few for 25.
            // Giving level 20 one star makes 60, which opens 25 but not 26.
            Assert.True(LevelManager.IsLevelUnlocked(0));
            Assert.False(LevelManager.IsLevelUnlocked(1));
            for (int i = 0; i < 25; i++)
                LevelManager.Levels[i].SetScores(1, 10, i < 19 ? 3 : i == 19 ? 2 : 0);
            Assert.Equal(25, LevelManager.CompletedLevels);
            Assert.True(LevelManager.IsLevelUnlocked(24));
            Assert.False(LevelManager.IsLevelUnlocked(25));

            Assert.Equal(59, LevelManager.NumberStars);
            LevelManager.Levels[20].SetScores(1, 10, 1);
            Assert.True(LevelManager.IsLevelUnlocked(25));
            Assert.False(LevelManager.IsLevelUnlocked(26));
            ResetScores();
        }

        [Fact]
        public void BestTimeAndStarsAreKept()
        {
            Level level = LevelManager.Levels[0];
            // Better scores than any real run, 0.1 seconds and 3 stars, are stored first.
            // Finishing with a longer time and no star must leave both untouched.
            level.SetScores(1, 0.1f, 3);
            game.Play(0);
            game.Hold("DPadUp", 10);
            LevelManager.LevelComplete();
            Assert.Equal(0.1f, GameFixture.Field<float>(typeof(Level), "bestTime", level));
            Assert.Equal(3, level.BestStar);

            // Second run from empty scores: one star and a time under a second are both taken as
            // the new best. LevelComplete is called directly, without reaching the goal.
            level.SetScores(0, 999999, 0);
            game.Play(0);
            game.Hold("DPadUp", 10);
            LevelManager.Character.Position = GameNode.GameObjects.OfType<Star>().First().Position;
            game.Step(2);
            LevelManager.LevelComplete();
            Assert.Equal(LevelManager.GetTime, GameFixture.Field<float>(typeof(Level), "bestTime", level));
            Assert.True(LevelManager.GetTime < 1);
            Assert.Equal(1, level.BestStar);
            level.SetScores(0, 999999, 0);
        }

        [Fact]
        public void StartPausesAndThePauseMenuResumesOrReturnsToTheLevelMenu()
        {
            game.OpenMainMenu();
            game.Tap("A");
            game.Play(0);

            // Start toggles pause both ways. With the pause menu on its first row, A resumes, and
            // one row down A leaves for the level menu, menu 1.
            game.Tap("Start");
            Assert.Equal(GameState.paused, Game1.gameState);
            game.Tap("Start");
            Assert.Equal(GameState.playing, Game1.gameState);

            game.Tap("Start");
            game.Tap("A");
            Assert.Equal(GameState.playing, Game1.gameState);

            game.Tap("Start");
            game.Push(0, -1);
            game.Tap("A");
            Assert.Equal(GameState.menu, Game1.gameState);
            Assert.Equal(1, GameFixture.ActiveMenu);
        }
    }
}
