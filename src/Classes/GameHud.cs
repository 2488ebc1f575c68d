/*
 * Static in-game HUD: it holds the two fonts, a pause menu, and a restart prompt drawn while the
 * character is dead. The static constructor builds the pause menu before first use. GameHudLoad
 * must run before Draw, because the fonts stay null until it loads them. exitToMenu runs a fixed
 * sequence of steps before switching the game state back to menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace AHardGameWithoutZombies.Classes
{
    static class GameHud
    {
        static SpriteFont font;
        static SpriteFont fontSmall;
        static MainMenu pauseMenu;

        public static SpriteFont Font
        {
            get { return font; }
        }

        public static SpriteFont FontSmall
        {
            get { return fontSmall; }
        }

        public static MainMenu PauseMenu
        {
            get { return pauseMenu; }
        }

        static GameHud()
        {
            // With the Config defaults the menu is centered at (640, 360) on a 1280 by 720 screen.
            pauseMenu = new MainMenu(Config.ButtonSpriteSheet, new Vector2(Config.ScreenWidth / 2, Config.ScreenHeight / 2), Vector2.Zero, 32);
            // Item order sets which callback each entry runs: the first resumes, the second exits
            // to the level menu.
            pauseMenu.AddItem(Config.MenuResumeSpriteSheet, resume);
            pauseMenu.AddItem(Config.MenuLevelMenuSpriteSheet, exitToMenu);
        }

        public static void GameHudLoad(ContentManager content)
        {
            font = content.Load<SpriteFont>("Textures/RM_Squarial");
            fontSmall = content.Load<SpriteFont>("Textures/FontSmall");
        }

        public static void Update(GameTime gameTime)
        {
            if (pauseMenu != null)
                pauseMenu.Update(gameTime);
        }

        public static void DrawMenu(SpriteBatch spriteBatch)
        {
            if (pauseMenu != null)
                pauseMenu.Draw(spriteBatch, 0);
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.characterState == CharacterState.dead)
            {
                // Half the measured text size is used as the origin, so the string is centered on
                // the screen middle.
                Vector2 fontOrigin = fontSmall.MeasureString("Press A or Back to restart") / 2;
                spriteBatch.DrawString(fontSmall, "Press A or Back to restart", new Vector2(Config.ScreenWidth / 2, Config.ScreenHeight / 2), Color.Red, 0, fontOrigin, 1.0f, SpriteEffects.None, 0);
            }
        }

        private static void resume()
        {
            // Only the state changes and the level is left as it was, so play continues from where
            // it paused.
            Game1.gameState = GameState.playing;
        }

        public static void exitToMenu()
        {
            // Saving comes first, then the level menu pictures are refreshed, the level is
            // destroyed, and the active menu's row is reapplied before the state flips to menu.
            Save.SaveFile();
            MenuSystem.UpdateLevelPictures();
            LevelManager.DestroyLevel();
            MenuSystem.SetLevelDraw();
            Game1.gameState = GameState.menu;
        }
    }
}
