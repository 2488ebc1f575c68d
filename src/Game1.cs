/*
 * Runs the game as a state machine on the public static gameState. Each frame, Update first steps
 * sound, input and the save routine, then advances only the systems that belong to the current
 * state, and Draw paints that state's screens inside one sprite batch. LoadContent sets up the
 * static subsystems once. CreateMenu rebuilds the menus, whose order in MenuSystem must match the
 * numbers the menu items pass to SwitchMenu. Code outside the loop, such as the exit item's
 * lambda, changes gameState to move between screens.
 */
using System.Collections.Generic;
using AHardGameWithoutZombies.Classes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies
{
    /// <summary>
    /// The game loop: loads the content, then updates and draws whatever gameState names.
    /// </summary>
    public class Game1 : Game
    {
        public static GameState gameState = GameState.titleScreen;
        public static CharacterState characterState = CharacterState.alive;
        /// <summary>
        /// Levels that can be played in the trial: the first row of the level menu.
        /// </summary>
        public static List<int> TrialLevels = new List<int> { 0, 1, 2, 3, 4 };

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        internal Cue music;

        public Game1()
        {
            // The back buffer takes the screen size from Config, cut to whole pixels, so the level
            // and menu coordinates match the window.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = (int)Config.ScreenWidth;
            graphics.PreferredBackBufferHeight = (int)Config.ScreenHeight;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // In this order: the pause menu that GameHud's static constructor builds measures
            // its sprites and plays a cue, and the levels need the fonts.
            GameNode.GraphicsDevice = GraphicsDevice;
            SoundEngine.Initialize();
            SpriteSheet.LoadTextures(GraphicsDevice);
            GameHud.GameHudLoad(Content);
            TitleScreen.Initialize(Config.TitleScreenSpriteSheet);
            LevelManager.LoadLevels();

            music = SoundEngine.GetCue(Config.PlayingMusic);
            music.Play();
        }

        /// <summary>
        /// Builds the menus on the title press: [0] main menu, [1] level menu, [2] controller,
        /// [3] credits, [4] unlock picture. The hidden ones start outside the screen and slide
        /// in when MenuSystem switches to them.
        /// </summary>
        public static void CreateMenu()
        {
            // Main menu: given its on-screen spot first and a spot one screen width to the left
            // second. Other menus: given a spot one screen width to the right first and their
            // on-screen spot second.
            Vector2 outside = new Vector2(Config.ScreenWidth, 0);
            MenuSystem.ClearMenuSystem();

            MainMenu mainMenu = new MainMenu(Config.ButtonSpriteSheet, new Vector2(540, 300), new Vector2(540, 300) - outside, 32);
            // Each lambda's number must be the index at which that menu is added below.
            mainMenu.AddItem(Config.MenuPlaySpriteSheet, () => MenuSystem.SwitchMenu(1));
            mainMenu.AddItem(Config.MenuControllerSpriteSheet, () => MenuSystem.SwitchMenu(2));
            mainMenu.AddItem(Config.MenuCreditsSpriteSheet, () => MenuSystem.SwitchMenu(3));
            // The buy item appears only in the trial, but the picture menu at index 4 is always
            // added.
            if (Guide.IsTrialMode)
                mainMenu.AddItem(Config.MenuBuyGameSpriteSheet, () => MenuSystem.SwitchMenu(4));
            // The trial leaves through the exit state, which keeps showing the buy picture; the
            // full game goes to end, where the next Update calls Exit.
            mainMenu.AddItem(Config.MenuExitSpriteSheet, () => gameState = Guide.IsTrialMode ? GameState.exit : GameState.end);
            MenuSystem.AddMenu(mainMenu);

            MenuSystem.AddMenu(new LevelMenu(Config.ButtonSpriteSheet, new Vector2(145, 150) + outside, new Vector2(145, 150), 70));
            MenuSystem.AddMenu(new PictureMenu(Config.pictureMenuControllerSpriteSheet, new Vector2(240, 135) + outside, new Vector2(240, 135), 0));
            MenuSystem.AddMenu(new PictureMenu(Config.pictureMenuCreditsSpriteSheet, new Vector2(240, 135) + outside, new Vector2(240, 135), 0));
            MenuSystem.AddMenu(new PictureMenu(Config.pictureBuyGameSpriteSheet, outside, Vector2.Zero, 0));
        }

        public static void ShowMarketPlace(PlayerIndex player)
        {
            Guide.ShowMarketplace(player);
        }

        protected override void Update(GameTime gameTime)
        {
            // These three run every frame whatever the state, so a save or load started from any
            // screen still moves on.
            SoundEngine.Update();
            Player.ProcessInput(gameState);
            Save.Update();

            switch (gameState)
            {
                case GameState.titleScreen:
                    TitleScreen.Update(gameTime);
                    break;
                case GameState.menu:
                    // The title screen keeps updating under the menus because Draw paints it
                    // behind them.
                    TitleScreen.Update(gameTime);
                    MenuSystem.Update(gameTime);
                    break;
                case GameState.playing:
                    // Only in the playing state do nodes, timers and particles advance. In paused
                    // and statsScreen they are not updated, so the level Draw still shows stays
                    // frozen.
                    Node.UpdateAllNodes(gameTime);
                    Timer.UpdateTimers(gameTime);
                    Particle.UpdateParticle(gameTime);
                    break;
                case GameState.paused:
                    GameHud.Update(gameTime);
                    break;
                case GameState.statsScreen:
                    LevelComplete.Update(gameTime);
                    break;
                case GameState.end:
                    Exit();
                    break;
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // One Begin and End pair wraps every state's drawing, so the branches only add draws
            // to it.
            spriteBatch.Begin();

            switch (gameState)
            {
                case GameState.titleScreen:
                    TitleScreen.Draw(spriteBatch);
                    break;
                case GameState.menu:
                    TitleScreen.Draw(spriteBatch);
                    MenuSystem.Draw(spriteBatch);
                    break;
                case GameState.playing:
                    DrawLevel();
                    GameHud.Draw(spriteBatch);
                    break;
                case GameState.paused:
                    DrawLevel();
                    GameHud.Draw(spriteBatch);
                    GameHud.DrawMenu(spriteBatch);
                    break;
                case GameState.statsScreen:
                    DrawLevel();
                    LevelComplete.Draw(spriteBatch);
                    break;
                case GameState.exit:
                    // No Update branch handles exit, so this picture stays until the window is
                    // closed.
                    spriteBatch.Draw(Config.pictureBuyGameSpriteSheet.Texture, Vector2.Zero, Color.White);
                    break;
            }

            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// The default sprite batch draws in call order, so the level goes underneath, then nodes,
        /// then particles on top.
        /// </summary>
        private void DrawLevel()
        {
            LevelManager.CurrentLevel.DrawLevel(spriteBatch);
            Node.DrawAllNodes(spriteBatch);
            Particle.DrawParticles(spriteBatch);
        }
    }
}
