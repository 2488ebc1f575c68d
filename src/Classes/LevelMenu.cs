/*
 * A level-select grid built on MainMenu, with 30 cells in 6 rows of 5, where the cell at row r and
 * column c stands for level r * 5 + c. Moving the cursor destroys the level for the old index and
 * creates the one for the new index, so the created level follows the cursor and is previewed
 * beside the grid. A countdown that is reset on every move and drained in Update limits how often
 * the cursor can step. Click starts play only for levels open in the current mode.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class LevelMenu : MainMenu
    {
        /// <summary>
        /// Indexed [row, column]; the sizes 6 and 5 must match the * 5 used to turn a cell into a
        /// level index.
        /// </summary>
        private MainMenuItem[,] levelItems = new MainMenuItem[6, 5];
        /// <summary>
        /// Separate from MainMenu's private CurrentItem, which reads the item list instead of this
        /// grid.
        /// </summary>
        private MainMenuItem CurrentItem
        {
            get { return levelItems[currentRow, currentColumn]; }
        }
        /// <summary>
        /// The cooldown length in seconds, from config; time counts down from it, and row or column
        /// moves are taken only once time reaches zero.
        /// </summary>
        private float interval;
        private float time;
                
        /// <summary>
        /// Selects level 0 and creates it so a preview exists from the start; setting time to
        /// interval makes input right after construction wait one full cooldown.
        /// </summary>
        public LevelMenu(SpriteSheet spriteSheet, Vector2 position, Vector2 positionOutside, float height)
            : base(spriteSheet, position, positionOutside, height)
        {
            AddLevels();            
            currentColumn       = 0;
            currentRow          = 0;
            // The marker sits one pixel above the item and one pixel wider than it, the same
            // framing used on every move.
            marker.Change(CurrentItem.Position + new Vector2(0, -1), CurrentItem.Width + 1);
            LevelManager.CreateLevel(0);
            interval            = Config.LevelMenuPauseTime;
            time                = interval;
        }

        /// <summary>
        /// Hides MainMenu.ResetMenu only for calls made through a LevelMenu reference. Trace from
        /// row 2, column 3: level 13 is destroyed, the cursor returns to 0,0, and ChangeRow(0)
        /// bypasses the cooldown to rebuild level 0 and play the sound.
        /// </summary>
        public void ResetMenu()
        {
            LevelManager.DestroyLevel(currentRow * 5 + currentColumn);            
            currentColumn = 0;
            currentRow    = 0;
            ChangeColumn(0);
            ChangeRow(0);
        }
        
        public override void ChangeRow(int amount)
        {            
            // An amount of 0 skips the cooldown and forces a rebuild of the current level even
            // though the index does not change.
            if (time <= 0 || amount == 0)
            {
                int oldLevel = currentRow * 5 + currentColumn;
                currentRow += amount;
                if (currentRow < 0)
                    currentRow = 0;
                if (currentRow >= levelItems.GetLength(0))
                    currentRow = levelItems.GetLength(0) - 1;
                int newLevel = currentRow * 5 + currentColumn;
                // Pushing against an edge clamps back to the same index, so no level is rebuilt
                // and no sound plays, but the marker and cooldown are still reset.
                if (oldLevel != newLevel || amount == 0)
                {
                    LevelManager.DestroyLevel(oldLevel);
                    LevelManager.CreateLevel(newLevel);
                    cue = SoundEngine.GetCue(Config.MenuSwitchSound);
                    cue.Play();
                }
                marker.Change(CurrentItem.Position + new Vector2(0, -1), CurrentItem.Width + 1);
                time = interval;
            }
        }

        public override void ChangeColumn(int amount)
        {
            // Unlike ChangeRow, a zero amount gets no bypass here, and a clamped move that changes
            // nothing still restarts the cooldown.
            if (time <= 0)
            {
                int oldLevel = currentRow * 5 + currentColumn;
                currentColumn += amount;
                if (currentColumn < 0)
                    currentColumn = 0;
                if (currentColumn >= levelItems.GetLength(1))
                    currentColumn = levelItems.GetLength(1) - 1;
                int newLevel = currentRow * 5 + currentColumn;
                if (!(oldLevel == newLevel))
                {
                    LevelManager.DestroyLevel(oldLevel);
                    LevelManager.CreateLevel(newLevel);
                    cue = SoundEngine.GetCue(Config.MenuSwitchSound);
                    cue.Play();
                }
                marker.Change(CurrentItem.Position + new Vector2(0, -1), CurrentItem.Width + 1);
                time = interval;
            }
        }

        /// <summary>
        /// Locked levels do nothing, not even a sound. Otherwise the menu's created level at this
        /// index is destroyed before GotoLevel is called for it, and Node.Zoom is set back to 1.
        /// </summary>
        public override void Click()
        {
            int level = currentRow * 5 + currentColumn;
            if ((Guide.IsTrialMode && Game1.TrialLevels.Contains(level))
                 || (!Guide.IsTrialMode && LevelManager.IsLevelUnlocked(level)))
            {
                Game1.gameState = GameState.playing;
                LevelManager.DestroyLevel(level);
                LevelManager.GotoLevel(level);
                Node.Zoom = 1.0f;
                cue = SoundEngine.GetCue(Config.MenuClickSound);
                cue.Play();
            }
        }

        public override void Update(GameTime gameTime)
        {
            time -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            base.Update(gameTime);
        }

        public void AddLevels()
        {
            // Each cell's picture is fixed when this runs: locked cells get the locked sprite, and
            // the others get their level picture. Items carry no action, because Click here works
            // from the cursor index and not from the item.
            for (int row = 0; row < levelItems.GetLength(0); ++row)
            {
                for (int column = 0; column < levelItems.GetLength(1); ++column)
                {
                    int level = row * 5 + column % 5;
                    if ((Guide.IsTrialMode && !Game1.TrialLevels.Contains(level)) 
                        || (!Guide.IsTrialMode && !LevelManager.IsLevelUnlocked(level)))
                    {
                        // Cells are 70 pixels apart and laid out from position, which MainMenu
                        // sets to zero, so offset alone places the grid.
                        levelItems[row, column] = new MainMenuItem(position + new Vector2(column * 70, row * 70),
                                                                   Config.LevelSpriteLocked, null);
                    }
                    else
                        levelItems[row, column] = new MainMenuItem(position + new Vector2(column * 70, row * 70),
                                                                LevelManager.GetLevelPicture(level), null);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, int alpha)
        {
            // Nothing is drawn until Activated is set true.
            if (activated)
            {
                marker.Draw(spriteBatch, offset, alpha);
                for (int row = 0; row < levelItems.GetLength(0); ++row)
                {
                    for (int column = 0; column < levelItems.GetLength(1); ++column)
                    {
                        int level = row * 5 + column % 5;
                        levelItems[row, column].Draw(spriteBatch, offset, alpha);
                        // Availability is checked again every frame, so a cell's number and check
                        // mark follow the current state even if its picture was chosen earlier.
                        if (Guide.IsTrialMode)
                        {
                            if (Game1.TrialLevels.Contains(level))
                            {
                                // Half the text size is used as the origin, so the label is
                                // centred on a point 32, 25 pixels into the cell; it is shown
                                // one-based as level + 1 and scaled by 0.75.
                                Vector2 size    = GameHud.Font.MeasureString((level + 1).ToString()) / 2;
                                spriteBatch.DrawString(GameHud.Font, (level + 1).ToString(), levelItems[row, column].Position + offset +
                                                                                                new Vector2(32, 25), Color.Black, 0f,
                                                                                                size, 0.75f, SpriteEffects.None, 0);
                                if (LevelManager.Levels[level].Completed)
                                    spriteBatch.Draw(Config.LevelMenuCheckSpriteSheet.Texture, 
                                                     levelItems[row, column].Position + offset, Color.White);
                            }
                        }
                        else
                        {
                            if (LevelManager.IsLevelUnlocked(level))
                            {
                                Vector2 size = GameHud.Font.MeasureString((level + 1).ToString()) / 2;
                                spriteBatch.DrawString(GameHud.Font, (level + 1).ToString(), levelItems[row, column].Position + offset +
                                                                                                new Vector2(32, 25), Color.Black, 0f,
                                                                                                size, 0.75f, SpriteEffects.None, 0);
                                if (LevelManager.Levels[level].Completed)
                                    spriteBatch.Draw(Config.LevelMenuCheckSpriteSheet.Texture, 
                                                     levelItems[row, column].Position + offset, Color.White);
                            }
                        }
                    }
                }
                // The selected level's preview sits 350 pixels right of the grid; in trial mode a
                // non-trial selection shows the not-available image instead.
                int selectedLevel = currentRow * 5 + currentColumn;
                if (Guide.IsTrialMode && !Game1.TrialLevels.Contains(selectedLevel))
                    {
                        spriteBatch.Draw(Config.LevelNotAvailableMenuCheckSpriteSheet.Texture, new Vector2(offset.X + 350, offset.Y), Color.White);
                    }
                    else
                        LevelManager.DrawMenuLevel(spriteBatch, selectedLevel, new Vector2(offset.X + 350, offset.Y));

                spriteBatch.DrawString(GameHud.Font, "Deaths: " + Character.NumberDeaths, offset + new Vector2(0, -54), Color.White);
                spriteBatch.DrawString(GameHud.Font, "Stars: " + LevelManager.NumberStars.ToString() + @"\90", offset + new Vector2(500, -54), Color.White);

                if (Guide.IsTrialMode)
                {
                    // Shown once the completed count equals the number of trial levels.
                    if (LevelManager.CompletedLevels == Game1.TrialLevels.Count)
                    {
                        spriteBatch.DrawString(GameHud.Font, "You completed all trial levels", offset + new Vector2(0, 410), Color.White);
                        spriteBatch.DrawString(GameHud.Font, "Press X to unlock the whole game", offset + new Vector2(0, 464), Color.White);
                    }
                }
                // Compared against 30, the full grid size, and 90 stars, as the stars label shows.
                if (LevelManager.CompletedLevels == 30)
                {
                    if (LevelManager.NumberStars != 90)
                    {
                        spriteBatch.DrawString(GameHud.Font, "You have completed all levels!", offset + new Vector2(0, 410), Color.White);
                        spriteBatch.DrawString(GameHud.Font, "Now collect all the stars", offset + new Vector2(0, 464), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(GameHud.Font, "You are a true Master", offset + new Vector2(0, 410), Color.White);
                        spriteBatch.DrawString(GameHud.Font, "You can now brag to your friends", offset + new Vector2(0, 464), Color.White);
                    }
                }
            }
        }
    }
}
