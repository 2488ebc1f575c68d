using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    /// <summary>
    /// The 30 levels of the 6x5 level menu and the one being played.
    /// </summary>
    static class LevelManager
    {
        static List<Level> levels = new List<Level>();
        static int currentLevel;

        public static List<Level> Levels
        {
            get { return levels; }
        }

        public static Level CurrentLevel
        {
            get { return levels[currentLevel]; }
        }

        public static Character Character
        {
            get { return CurrentLevel.Character; }
        }

        public static int CompletedLevels
        {
            get { return levels.Count(level => level.Completed); }
        }

        public static int NumberStars
        {
            get { return levels.Sum(level => level.BestStar); }
        }

        public static float GetTime
        {
            get { return CurrentLevel.GetTime; }
        }

        /// <summary>
        /// Reads Content/Levels/Level1.txt to Level30.txt. Level i needs i completed levels, and
        /// the last row also 60 stars. Until a save is read no level is completed, with no time
        /// (999999) and no stars.
        /// </summary>
        public static void LoadLevels()
        {
            for (int i = 0; i < 30; i++)
            {
                Level level = new Level("Content/Levels/Level" + (i + 1) + ".txt", i, i, i >= 25 ? 60 : 0);
                level.SetScores(0, 999999, 0);
                levels.Add(level);
            }
        }

        public static bool IsLevelUnlocked(int index)
        {
            return levels[index].Unlocked;
        }

        /// <summary>
        /// The level menu's picture for a level: its best number of stars, 0 to 3.
        /// </summary>
        public static SpriteSheet GetLevelPicture(int index)
        {
            switch (levels[index].BestStar)
            {
                case 1:
                    return Config.LevelSpriteSheet1;
                case 2:
                    return Config.LevelSpriteSheet2;
                case 3:
                    return Config.LevelSpriteSheet3;
                default:
                    return Config.LevelSpriteSheet0;
            }
        }

        public static void CreateLevel(int index)
        {
            levels[index].CreateLevel();
        }

        public static void DestroyLevel(int index)
        {
            levels[index].DestroyLevel();
        }

        public static void DestroyLevel()
        {
            CurrentLevel.DestroyLevel();
        }

        public static void DrawMenuLevel(SpriteBatch spriteBatch, int index, Vector2 offset)
        {
            levels[index].DrawLevelMenu(spriteBatch, offset);
        }

        public static void GotoLevel(int index)
        {
            currentLevel = index;
            CurrentLevel.CreateLevel();
            Character.Born();
        }

        public static void RestartCurrentLevel()
        {
            CurrentLevel.RestartLevel();
            Character.Born();
        }

        public static void StartTimer()
        {
            CurrentLevel.StartTimer();
        }

        public static void StopTimer()
        {
            CurrentLevel.StopTimer();
        }

        /// <summary>
        /// Records the finished level's time and stars.
        /// </summary>
        public static void LevelComplete()
        {
            CurrentLevel.StopTimer();
            CurrentLevel.CheckTime();
        }

        /// <summary>
        /// Plays the next level if there is one that may be played, else goes back to the level
        /// menu.
        /// </summary>
        public static void GotoNextLevel()
        {
            int next = currentLevel + 1;
            DestroyLevel();
            if (next < levels.Count && (Guide.IsTrialMode ? Game1.TrialLevels.Contains(next) : IsLevelUnlocked(next)))
                GotoLevel(next);
            else
                GameHud.exitToMenu();
        }
    }
}
