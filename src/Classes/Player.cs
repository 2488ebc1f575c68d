/*
 * Reads the controlling gamepad once per call and turns it into actions for the current GameState.
 * While playing this means movement, jumps, restarts and pausing; in menus, row and column moves;
 * on the stats screen, stage skips; on the title screen, choosing the controlling pad. Most
 * actions fire on a press or release edge, found by comparing with lastGamepadState, which is
 * stored at the end of every call, so ProcessInput is meant to run once per frame. State changes
 * are made by writing Game1.gameState, and the returned value is the one passed in.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace AHardGameWithoutZombies.Classes
{
    static class Player
    {
        static GamePadState gamePadState;
        static GamePadState lastGamepadState;

        static SpriteSheet gameNodeSpriteSheet;
        static SpriteSheet tileSpriteSheet;
        /// <summary>
        /// Pad read by ProcessInput; picked on the title screen and otherwise PlayerIndex.One.
        /// </summary>
        public static PlayerIndex controllingPlayer;

        public static SpriteSheet GameNodeSpriteSheet {set { gameNodeSpriteSheet = value; }}
        public static SpriteSheet TileSpriteSheet {set { tileSpriteSheet = value; }}

        public static bool HadDecidedControllingPlayer;
        /// <summary>
        /// Gates all gameplay input. It is cleared in the menu, pause and stats states and when
        /// restarting after death. It is set again only once A and Start are both up, so a press
        /// that left another screen cannot also act in play.
        /// </summary>
        static bool buttonReleased;

        public static void Initialize()
        {

        }

        public static GameState ProcessInput(GameState gameState)
        {
            // Read before the switch; the title screen case may pick another pad and read again.
            gamePadState = GamePad.GetState(controllingPlayer);

            switch (gameState)
            {
                case GameState.playing:
			        if (LevelManager.Character != null)
			        {
				        if (buttonReleased)
				        {
					        // Holding the left trigger adds sprint in proportion to how far it is
					        // pulled: trigger 0.5 gives CharacterSpeed plus half of
					        // CharacterSprintSpeed.
					        float speed = Config.CharacterSpeed;
					        if (gamePadState.Triggers.Left != 0)
						        speed = Config.CharacterSpeed + Config.CharacterSprintSpeed * gamePadState.Triggers.Left;
					
					        if (gamePadState.Buttons.Back == ButtonState.Pressed && lastGamepadState.Buttons.Back == ButtonState.Released)
						        LevelManager.RestartCurrentLevel();
           
					        if (Game1.characterState == CharacterState.alive)
					        {
						        // Past the dead zone thumbsticksSense, movement scales with stick
						        // deflection; the sign sets the direction and Abs the magnitude.
						        if (gamePadState.ThumbSticks.Left.X < -Config.thumbsticksSense)
							        LevelManager.Character.Move(new Vector2(-speed * Math.Abs(gamePadState.ThumbSticks.Left.X), 0.0f));
						        else if (gamePadState.ThumbSticks.Left.X > Config.thumbsticksSense)
							        LevelManager.Character.Move(new Vector2(speed * Math.Abs(gamePadState.ThumbSticks.Left.X), 0.0f));
						
						        // Jump is called on every frame a jump button is held, not only on
						        // the press.
						        if (gamePadState.IsButtonDown(Buttons.DPadUp) || gamePadState.IsButtonDown(Buttons.DPadDown) || gamePadState.IsButtonDown(Buttons.RightShoulder) || gamePadState.IsButtonDown(Buttons.LeftShoulder))
							        LevelManager.Character.Jump();
					        }
					        else if (Game1.characterState == CharacterState.dead)
					        {
						        // Restart after death; clearing buttonReleased makes later frames
						        // ignore gameplay input until A and Start are let go.
						        if (gamePadState.IsButtonDown(Buttons.A))
						        {
							        buttonReleased = false;
							        LevelManager.RestartCurrentLevel();
						        }
					        }
					          
					        // Pause triggers when Start is released, not when it is pressed.
					        if (gamePadState.Buttons.Start == ButtonState.Released && lastGamepadState.Buttons.Start == ButtonState.Pressed)
					        {
						        Game1.gameState = GameState.paused;
                                GameHud.PauseMenu.ResetMenu();
					        }
				        }
			        }
			        // Checked even when buttonReleased is already true or there is no character.
			        if (gamePadState.Buttons.A == ButtonState.Released && gamePadState.Buttons.Start == ButtonState.Released)
				        buttonReleased = true;
			        break;

                case GameState.titleScreen:
                    // Falls back to pad One every frame, then takes the first pad from One to Four
                    // that holds Start.
                    controllingPlayer = PlayerIndex.One;
                    for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
                    {
                        if (GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                        {
                            controllingPlayer = index;
                            HadDecidedControllingPlayer = true;
                            break;
                        }
                    }
                    gamePadState = GamePad.GetState(controllingPlayer);
    		        if (gamePadState.Buttons.Start == ButtonState.Pressed && lastGamepadState.Buttons.Start == ButtonState.Released)
			        {
				        TitleScreen.GotoNext();
				        Game1.gameState = GameState.menu;
				        Game1.CreateMenu();
				        // Outside trial mode a storage device is chosen; in trial mode Save.Load
				        // is called directly.
				        if (!Guide.IsTrialMode)
					        Save.ChooseDevice();
				        else
					        Save.Load();
			        }
			        break;

                case GameState.paused:
                    buttonReleased = false;
                    if (gamePadState.Buttons.Start == ButtonState.Released && lastGamepadState.Buttons.Start == ButtonState.Pressed)
                        Game1.gameState = GameState.playing;
                    // Menu moves need the stick past twice the dead zone and fire only on the
                    // frame it crosses that line, so holding the stick moves one row. Positive Y
                    // is up, hence -1.
                    if (gamePadState.ThumbSticks.Left.Y >= Config.thumbsticksSense * 2.0f && lastGamepadState.ThumbSticks.Left.Y < Config.thumbsticksSense * 2.0f)
                        GameHud.PauseMenu.ChangeRow(-1);
                    if (gamePadState.ThumbSticks.Left.Y <= -Config.thumbsticksSense * 2.0f && lastGamepadState.ThumbSticks.Left.Y > -Config.thumbsticksSense * 2.0f)
                        GameHud.PauseMenu.ChangeRow(1);
                    // The pause menu acts on A release; the main menu below acts on A press.
                    if (gamePadState.Buttons.A == ButtonState.Released && lastGamepadState.Buttons.A == ButtonState.Pressed)
                        GameHud.PauseMenu.Click();
                    break;

                case GameState.menu:
    		        buttonReleased = false;
    		        if (gamePadState.ThumbSticks.Left.Y >= Config.thumbsticksSense * 2.0f && lastGamepadState.ThumbSticks.Left.Y < Config.thumbsticksSense * 2.0f)
    			        MenuSystem.ChangeRow(-1);
    		        if (gamePadState.ThumbSticks.Left.Y <= -Config.thumbsticksSense * 2.0f && lastGamepadState.ThumbSticks.Left.Y > -Config.thumbsticksSense * 2.0f)
    			        MenuSystem.ChangeRow(1);
    		        if (gamePadState.ThumbSticks.Left.X >= Config.thumbsticksSense * 2.0f && lastGamepadState.ThumbSticks.Left.X < Config.thumbsticksSense * 2.0f)
    			        MenuSystem.ChangeColumn(1);
    		        if (gamePadState.ThumbSticks.Left.X <= -Config.thumbsticksSense * 2.0f && lastGamepadState.ThumbSticks.Left.X > -Config.thumbsticksSense * 2.0f)
    			        MenuSystem.ChangeColumn(-1);
    		        if (gamePadState.Buttons.A == ButtonState.Pressed && lastGamepadState.Buttons.A == ButtonState.Released)
    			        MenuSystem.Click();
    		        // B switches to menu 0.
    		        if (gamePadState.Buttons.B == ButtonState.Pressed && lastGamepadState.Buttons.B == ButtonState.Released)
    			        MenuSystem.SwitchMenu(0);
    		        
                    if (Guide.IsTrialMode)
    		        {
    			        if (gamePadState.Buttons.X == ButtonState.Pressed && lastGamepadState.Buttons.X == ButtonState.Released)
    				        Game1.ShowMarketPlace(controllingPlayer);
    		        }
                    break;

                case GameState.statsScreen:
    		        buttonReleased = false;
    		        // Each A release advances the stats screen by one stage.
    		        if (gamePadState.Buttons.A == ButtonState.Released && lastGamepadState.Buttons.A == ButtonState.Pressed)
    		        {
                        LevelComplete.GotoNextStep();
    		        }
                    break;

                case GameState.exit:

    		        // X opens the marketplace for the controlling pad; Start switches to the end
    		        // state.
    		        if (gamePadState.Buttons.X == ButtonState.Pressed && lastGamepadState.Buttons.X == ButtonState.Released)
    			        Game1.ShowMarketPlace(controllingPlayer);
    		        if (gamePadState.Buttons.Start == ButtonState.Pressed && lastGamepadState.Buttons.Start == ButtonState.Released)
    		        {
    			        Game1.gameState = GameState.end;
    		        }

                    break;
            }

            // Stored for edge detection on the next call, whichever state was handled.
            lastGamepadState = gamePadState;
		    return gameState;
        }
    }
}
