/*
 * Runs the end-of-level stats screen as a static state machine over LevelStats: intro,
 * levelComplete, time, stars, done, then nextLevel. LevelCompleted starts the intro and switches
 * the game into the stats screen. Update advances the stages on timers each frame, and
 * GotoNextStep, called on button presses, skips the current stage. Draw always shows the banner
 * sprite at the current scale, then the counted-up time or the stars for the active stage.
 * Entering nextLevel restores the timers and hands control to LevelManager for the next level.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace AHardGameWithoutZombies.Classes
{
    static class LevelComplete
    {
        private static Sprite sprite;
        private static Sprite starSprite;
        static bool activated;

        static LevelStats stat;
        static float timeIntro;
        static float timeIntroInterval;
        static float timeLevelComplete;
        static float timeLevelCompleteInterval;
        static float timeTime;
        static float timeTimeInterval;
        static float timeStar;
        static float timeStarInterval;
        static float maxStarScale;
        static float starScale;
        /// <summary>
        /// Number of star steps revealed so far. Draw's stars stage shows this many stars and the
        /// done stage one fewer, so it ends at Star.StarCount + 1.
        /// </summary>
        static int starCount = 0;
        static float timeStarWaitInterval;
        static float timeStarWait;

        static float scale;
        static float maxScale;

        /// <summary>
        /// Time displayed during the time stage, counting up from 0 to LevelManager.GetTime.
        /// </summary>
        static float time;

        /// <summary>
        /// Loads both sprites once and puts the machine into inactive with full timers.
        /// </summary>
        static LevelComplete()
        {
            sprite = new Sprite(Config.LevelComplete);
            starSprite = new Sprite(Config.LevelCompleteStar);
            reset();
        }

        /// <summary>
        /// Refills every countdown to its configured interval and returns the banner scale to its
        /// start size; starCount, starScale and the displayed time are left unchanged.
        /// </summary>
        private static void reset()
        {
            stat = LevelStats.inactive;
            timeLevelCompleteInterval = Config.LevelCompleteTimeLevelComplete;
            timeLevelComplete = timeLevelCompleteInterval;
            timeTimeInterval = Config.LevelCompleteTime;
            timeTime = timeTimeInterval;
            timeIntroInterval = Config.LevelCompleteIntro;
            timeIntro = timeIntroInterval;
            maxScale = Config.LevelCompleteStartSize;
            scale = maxScale;

            timeStarInterval = Config.LevelCompleteStarSizeTime;
            timeStar = timeStarInterval;
            timeStarWaitInterval = Config.LevelCompleteStarWait;
            timeStarWait = timeStarWaitInterval;
            maxStarScale = Config.LevelCompleteStarSize;
        }

        /// <summary>
        /// Entry point when a level is finished; from here Player routes A releases on the stats
        /// screen to GotoNextStep.
        /// </summary>
        public static void LevelCompleted()
        {
            stat = LevelStats.intro;
            Game1.gameState = GameState.statsScreen;
        }

        public static void Update(GameTime gameTime)
        {
            switch (stat)
            {
                    case LevelStats.inactive:
                    break;

                    case LevelStats.intro:
                    timeIntro -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // The banner shrinks from maxScale to 1 as the intro runs out. With maxScale 3
                    // and half the intro left, Lerp(3, 1, 0.5) gives 2. The last frame may
                    // overshoot below 1, so the scale is set to exactly 1 on leaving the stage.
                    scale = MathHelper.Lerp(maxScale, 1.0f, 1.0f - timeIntro / timeIntroInterval);
                    if (timeIntro <= 0.0f)
                    {
                        stat = LevelStats.levelComplete;
                        scale = 1.0f;
                    }
                    break;

                    case LevelStats.levelComplete:
                    // Holds the full-size banner alone for the configured time.
                    timeLevelComplete -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timeLevelComplete <= 0.0f)
                        stat = LevelStats.time;
                    break;

                    case LevelStats.time:
                    timeTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // Counts the shown time up in step with the timer. With 60% of the interval
                    // gone and a level time of 40, it shows 24.
                    time = (1.0f - timeTime / timeTimeInterval) * LevelManager.GetTime;
                    if (timeTime <= 0.0f)
                        stat = LevelStats.stars;
                    break;

                    case LevelStats.stars:
                    // No stars to show: go straight to done.
                    if (Star.StarCount == 0)
                    {
                        stat = LevelStats.done;
                        starCount = 0;
                    }
                    else
                    {
                        timeStar -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        // Each new star starts at maxStarScale and shrinks to 1; Max clamps the
                        // timer, so the scale stays at 1 during the wait that follows.
                        starScale = MathHelper.Lerp(maxStarScale, 1.0f, 1.0f - Math.Max(timeStar, 0.0f) / timeStarInterval);
                        if (timeStar <= 0.0f)
                        {
                            timeStarWait -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (timeStarWait <= 0.0f)
                            {
                                // After the shrink and the wait, one more star is revealed and
                                // both timers restart. During the first shrink and wait starCount
                                // is still 0, so no star is drawn yet. With 2 stars, starCount
                                // goes 1, 2, 3, and reaching 3 ends the stage.
                                starCount++;
                                timeStar = timeStarInterval;
                                timeStarWait = timeStarWaitInterval;
                                starScale = maxStarScale;
                                if (starCount > Star.StarCount)
                                    stat = LevelStats.done;
                            }
                        }
                    }
                    break;

                    case LevelStats.done:
                    break;

                    // Reached only through GotoNextStep from done. Play resumes, the timers are
                    // restored, and LevelManager records the completion and loads the next level.
                    case LevelStats.nextLevel:
                    starCount = 0;
                    timeTime = timeTimeInterval;
                    timeLevelComplete = timeLevelCompleteInterval;
                    Game1.gameState = GameState.playing;
                    reset();
                    LevelManager.LevelComplete();
                    LevelManager.GotoNextLevel();
                    break;
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            Vector2 origin = sprite.Origin;
            // Banner centred on the screen: the rectangle starts at the centre and is moved back
            // by half its scaled size.
            Rectangle rect = new Rectangle((int)Config.ScreenWidth / 2, (int)Config.ScreenHeight / 2, (int)(sprite.Width * scale), (int)(sprite.Height * scale));
            rect.X -= rect.Width / 2;
            rect.Y -= rect.Height / 2;
            sprite.Draw(spriteBatch, rect, 0.0f, SpriteEffects.None, Color.White);
            
            switch (stat)
            {
                case LevelStats.inactive:
                break;

                case LevelStats.levelComplete:
                break;

                case LevelStats.stars:
                // Stars sit 111.5 pixels apart, starting 35 right of and 82 below the screen
                // centre. Only the newest one, at index starCount - 1, is drawn at starScale.
                for (int n = 0; n < starCount; n++)
                {
                    if (n == starCount - 1)
                    {
                        Rectangle r = new Rectangle((int)(Config.ScreenWidth / 2.0f + 35.0f + n * 111.5f), (int)(Config.ScreenHeight / 2.0f + 82.0f), (int)(starSprite.Width * starScale), (int)(starSprite.Height * starScale));
                        r.X -= r.Width / 2;
                        r.Y -= r.Height / 2;
                        starSprite.Draw(spriteBatch, r, SpriteEffects.None, Color.White);
                    }
                    else
                    {
                        starSprite.Draw(spriteBatch, new Vector2(Config.ScreenWidth / 2.0f + 35.0f + n * 111.5f, Config.ScreenHeight / 2.0f + 82.0f) - new Vector2(starSprite.Width / 2, starSprite.Height / 2), 0.0f, SpriteEffects.None, Color.White);    
                    }
                }
                // From the stars stage on, the final level time is shown instead of the counted
                // value.
                spriteBatch.DrawString(GameHud.Font, string.Format("{0:f2}" , LevelManager.GetTime), new Vector2(Config.ScreenWidth/2.0f, Config.ScreenHeight/2.0f - 30.0f), Color.White);
                break;

                case LevelStats.time:
                spriteBatch.DrawString(GameHud.Font, string.Format("{0:f2}" , time), new Vector2(Config.ScreenWidth / 2.0f, Config.ScreenHeight / 2.0f - 30.0f), Color.White);
                break;

                case LevelStats.done:
                spriteBatch.DrawString(GameHud.Font, string.Format("{0:f2}", LevelManager.GetTime), new Vector2(Config.ScreenWidth / 2.0f, Config.ScreenHeight / 2.0f - 30.0f), Color.White);
                // Draws one fewer than starCount because starCount finishes at Star.StarCount + 1;
                // with 2 stars it draws indices 0 and 1.
                for (int n = 0; n < starCount - 1; n++)
                {
                    starSprite.Draw(spriteBatch, new Vector2(Config.ScreenWidth / 2.0f + 35.0f + n * 111.5f, Config.ScreenHeight / 2.0f + 82.0f) - new Vector2(starSprite.Width / 2, starSprite.Height / 2), 0.0f, SpriteEffects.None, Color.White);
                }
                break;
            }
        }

                
        /// <summary>
        /// Moves ahead one stage when the player presses on the stats screen. Skipping the stars
        /// stage sets starCount so that done shows every star. In nextLevel nothing changes here,
        /// because Update handles that stage.
        /// </summary>
        public static void GotoNextStep()
        {
            switch (stat)
            {
                    case LevelStats.inactive:
                    stat = LevelStats.levelComplete;
                    break;

                    case LevelStats.intro:
                    stat = LevelStats.levelComplete;
                    scale = 1.0f;
                    break;

                    case LevelStats.levelComplete:
                    stat = LevelStats.time;
                    break;

                    case LevelStats.time:
                    stat = LevelStats.stars;
                    break;

                    case LevelStats.stars:
                    stat = LevelStats.done;
                    starCount = Star.StarCount + 1;
                    break;
                    
                    case LevelStats.done:
                    stat = LevelStats.nextLevel;
                    break;
            }
        }
    }
}
