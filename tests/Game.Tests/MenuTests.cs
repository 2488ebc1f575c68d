/*
 * Checks the title screen and main menu by pad taps and stick pushes on the shared fixture.
 * MenuSystem's private activeMenu and MainMenu's private currentRow are read back by reflection.
 * The test that leaves the trial restores both the trial and the game state in finally.
 */
using AHardGameWithoutZombies;
using AHardGameWithoutZombies.Classes;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void StartOnThePadLeavesTheTitleForTheMainMenu()
        {
            Game1.gameState = GameState.titleScreen;
            // Scores are set before leaving the title so the assertions can show that the trial
            // load wipes them.
            LevelManager.Levels[2].SetScores(1, 20f, 2);

            game.Tap("Start");

            Assert.Equal(GameState.menu, Game1.gameState);
            Assert.Equal(0, GameFixture.ActiveMenu);
            // The trial loads without a storage device: every level starts empty.
            Assert.False(LevelManager.Levels[2].Completed);
            Assert.Equal(0, LevelManager.NumberStars);
        }

        [Fact]
        public void MainMenuRowsOpenTheirMenusAndBReturns()
        {
            game.OpenMainMenu();
            // Rows 0 to 3 open menus 1 to 4 in order. B returns to menu 0, and the push moves the
            // marker one row down for the next pass.
            int[] expected = { 1, 2, 3, 4 };
            for (int row = 0; row < expected.Length; row++)
            {
                game.Tap("A");
                Assert.Equal(expected[row], GameFixture.ActiveMenu);
                game.Tap("B");
                Assert.Equal(0, GameFixture.ActiveMenu);
                game.Push(0, -1);
            }

            // The last row, Exit, leads the trial to the exit screen.
            game.Push(0, -1);
            game.Tap("A");
            Assert.Equal(GameState.exit, Game1.gameState);
        }

        [Fact]
        public void StickUpAndDownMoveTheMarkerWithinTheRows()
        {
            game.OpenMainMenu();
            MainMenu mainMenu = GameFixture.Field<System.Collections.Generic.List<MainMenu>>(typeof(MenuSystem), "menus")[0];

            // Up on row 0 leaves the marker on row 0 instead of wrapping. Two pushes down reach
            // row 2, and one up returns to row 1.
            game.Push(0, 1);
            Assert.Equal(0, GameFixture.Field<int>(typeof(MainMenu), "currentRow", mainMenu));
            game.Push(0, -1);
            game.Push(0, -1);
            Assert.Equal(2, GameFixture.Field<int>(typeof(MainMenu), "currentRow", mainMenu));
            game.Push(0, 1);
            Assert.Equal(1, GameFixture.Field<int>(typeof(MainMenu), "currentRow", mainMenu));
        }

        [Fact]
        public void FullGameMenuHasNoBuyRowAndExitEndsTheGame()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                game.OpenMainMenu();
                // Without the Buy Game row, three rows down is Exit.
                for (int row = 0; row < 3; row++)
                    game.Push(0, -1);
                // Clicked as Player does, without a frame: the end state closes the game.
                MenuSystem.Click();
                Assert.Equal(GameState.end, Game1.gameState);
            }
            finally
            {
                // The state is set back to menu before any further frame runs, so the end state
                // never reaches an update.
                Game1.gameState = GameState.menu;
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
