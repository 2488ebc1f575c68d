/*
 * Checks reading and writing of SaveGame/Save.txt under the fixture's SaveFolder, where
 * XDG_DATA_HOME points. The file has 31 lines: the death count, then one "completed time stars"
 * line for each of 30 levels, with times in the invariant culture. Loading and saving happen in
 * the full game once a storage device is selected when leaving the title. So tests call
 * Trial(false), step a few frames before checking, and restore the trial afterwards. The last test
 * covers the message box's two-call answer.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using AHardGameWithoutZombies;
using AHardGameWithoutZombies.Classes;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class SaveTests
    {
        readonly GameFixture game;
        readonly string saveFile;

        public SaveTests(GameFixture game)
        {
            this.game = game;
            saveFile = Path.Combine(game.SaveFolder, "SaveGame", "Save.txt");
        }

        static float BestTime(int level)
        {
            return GameFixture.Field<float>(typeof(Level), "bestTime", LevelManager.Levels[level]);
        }

        void WriteSave(params string[] levelLines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(saveFile));
            string[] lines = new string[31];
            lines[0] = "7";
            for (int i = 0; i < 30; i++)
                lines[i + 1] = i < levelLines.Length ? levelLines[i] : "0 999999 0";
            File.WriteAllLines(saveFile, lines);
        }

        [Fact]
        public void FullGameTitlePressSelectsTheDeviceAndReadsEachLevelsLine()
        {
            WriteSave("1 12.5 3", "1 20.25 1");
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under de-DE the values "12.5" and "20.25" must still be read with a point as the
            // decimal sign.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            GameFixture.Trial(false);
            try
            {
                game.OpenMainMenu();
                game.Step(6);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                GameFixture.Trial(true);
            }

            Assert.Equal(7, Character.NumberDeaths);
            Assert.Equal(12.5f, BestTime(0));
            Assert.Equal(20.25f, BestTime(1));
            Assert.Equal(3, LevelManager.Levels[0].BestStar);
            Assert.Equal(1, LevelManager.Levels[1].BestStar);
            // Level 2's empty line leaves it not completed with a time of 999999. Two completed
            // levels unlock level 2 but not level 3.
            Assert.False(LevelManager.Levels[2].Completed);
            Assert.Equal(999999f, BestTime(2));
            Assert.Same(Config.LevelSpriteSheet3, LevelManager.GetLevelPicture(0));
            Assert.True(LevelManager.IsLevelUnlocked(2));
            Assert.False(LevelManager.IsLevelUnlocked(3));
        }

        [Fact]
        public void FinishedLevelAndDeathsAreWrittenOnTheWayToTheLevelMenuAndReadBack()
        {
            if (File.Exists(saveFile))
                File.Delete(saveFile);
            GameFixture.Trial(false);
            try
            {
                game.OpenMainMenu();
                game.Step(6);
                // No file was found when the device was chosen on leaving the title, so deaths
                // start at 0.
                Assert.Equal(0, Character.NumberDeaths);
                game.Tap("A");
                // One death by Kill, A to restart, then FinishLevel completes level 0 with all
                // three stars and moves on to level 1.
                game.Play(0).Kill();
                game.Tap("A");
                game.FinishLevel();
                // Level 2 is playing; its pause menu leads back to the level menu, saving.
                game.Tap("Start");
                game.Push(0, -1);
                game.Tap("A");
                game.Step(6);

                string[] lines = File.ReadAllLines(saveFile);
                Assert.Equal(31, lines.Length);
                Assert.Equal("1", lines[0]);
                // The best time must appear as the float's invariant-culture text.
                Assert.Equal("1 " + BestTime(0).ToString(CultureInfo.InvariantCulture) + " 3", lines[1]);
                Assert.Equal("0 999999 0", lines[2]);

                // In-memory scores and deaths are cleared first, so reading them back after
                // Save.Load and four frames shows they came from the file.
                LevelManager.Levels[0].SetScores(0, 999999, 0);
                Character.NumberDeaths = 0;
                Save.Load();
                game.Step(4);
                Assert.Equal(1, Character.NumberDeaths);
                Assert.True(LevelManager.Levels[0].Completed);
                Assert.True(LevelManager.IsLevelUnlocked(1));
                Assert.Same(Config.LevelSpriteSheet3, LevelManager.GetLevelPicture(0));
            }
            finally
            {
                GameFixture.Trial(true);
            }
        }

        [Fact]
        public void WithoutASaveFileEveryLevelStartsEmpty()
        {
            if (File.Exists(saveFile))
                File.Delete(saveFile);
            // Stale values are set first so the test shows a device with no file clears them.
            LevelManager.Levels[0].SetScores(1, 3, 2);
            Character.NumberDeaths = 4;
            GameFixture.Trial(false);
            try
            {
                Save.ChooseDevice();
                game.Step(6);
            }
            finally
            {
                GameFixture.Trial(true);
            }

            Assert.False(LevelManager.Levels[0].Completed);
            Assert.Equal(0, LevelManager.Levels[0].BestStar);
            Assert.Equal(999999f, BestTime(0));
            Assert.Equal(0, Character.NumberDeaths);
        }

        [Fact]
        public void TrialWritesNothingWithoutAStorageDevice()
        {
            if (File.Exists(saveFile))
                File.Delete(saveFile);
            // Trial(true) drops the storage device, so leaving for the menu still works but writes
            // no file.
            GameFixture.Trial(true);
            game.OpenMainMenu();
            game.Play(0);

            GameHud.exitToMenu();
            game.Step(6);

            Assert.Equal(GameState.menu, Game1.gameState);
            Assert.False(File.Exists(saveFile));
        }

        [Fact]
        public void TrialXOpensTheMarketplaceInTheMenusAndOnTheExitScreen()
        {
            game.OpenMainMenu();
            // MarketplaceShown keeps counting across tests, so only the increase is checked. X
            // opens it in the trial menu and on the exit screen, but not in the full game.
            int shown = Guide.MarketplaceShown;
            game.Tap("X");
            Assert.Equal(shown + 1, Guide.MarketplaceShown);

            Game1.gameState = GameState.exit;
            game.Tap("X");
            Assert.Equal(shown + 2, Guide.MarketplaceShown);
            Assert.True(Guide.IsTrialMode);
            Game1.gameState = GameState.menu;

            GameFixture.Trial(false);
            try
            {
                game.OpenMainMenu();
                game.Tap("X");
                Assert.Equal(shown + 2, Guide.MarketplaceShown);
            }
            finally
            {
                GameFixture.Trial(true);
            }
        }

        [Fact]
        public void MessageBoxIsAnsweredWithItsFocusButtonOnTheNextCall()
        {
            string[] buttons = { "Yes", "No" };
            // The first call shows the box and returns null. The next call returns the focus
            // button, index 1, and closes the box.
            Assert.Null(SimpleMessageBox.ShowMessageBox("Title", "Text", buttons, 1, MessageBoxIcon.Alert));
            Assert.True(SimpleMessageBox.Showing);
            Assert.Equal(1, SimpleMessageBox.ShowMessageBox("Title", "Text", buttons, 1, MessageBoxIcon.Alert));
            Assert.False(SimpleMessageBox.Showing);
        }
    }
}
