/*
 * Checks, through one shared game fixture, that starting leaves the game on the title screen with
 * music playing, a 1280 by 720 back buffer, the title sprite sheet and HUD font loaded, and thirty
 * levels registered.
 */
using AHardGameWithoutZombies;
using AHardGameWithoutZombies.Classes;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests in the same named collection one at a time, never in parallel with each
    /// other.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void StartShowsTheTitleWithContentLoadedAndMusicPlaying()
        {
            Assert.Equal(GameState.titleScreen, game.StateAtStart);
            Assert.True(game.MusicPlayingAtStart);
            Assert.Equal(1280, game.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, game.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.Equal(1280, Config.TitleScreenSpriteSheet.Texture.Width);
            Assert.NotNull(GameHud.Font);
            Assert.Equal(30, LevelManager.Levels.Count);
        }
    }
}
