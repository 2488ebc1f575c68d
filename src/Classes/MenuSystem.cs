/*
 * Static holder of every menu. Input calls go only to the menu at activeMenu, while every menu is
 * updated and drawn each frame. SwitchMenu repositions the old and new menus and moves activeMenu.
 * A timer counts down from 3.4 seconds and sets the alpha passed to every menu when it is drawn.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    static class MenuSystem
    {
        static List<MainMenu> menus;

        static int activeMenu;

        static float time;
        static float interval;


        static MenuSystem()
        {
            menus = new List<MainMenu>();
            activeMenu = 0;

            // time starts equal to interval, so the fade begins at full alpha.
            interval = 3.4f;
            time = interval;
        }

        public static void AddMenu(MainMenu menu)
        {
            menus.Add(menu);
        }

        public static void ClearMenuSystem()
        {
            menus.Clear();
            activeMenu = 0;
        }

        public static void SwitchMenu(int menuID)
        {
            // Switching to the menu that is already active does nothing.
            if (activeMenu != menuID)
                if (menus.Count >= menuID)
                {
                    // Both menus are repositioned: the one being left and the one being shown.
                    menus[activeMenu].ChangePosition();
                    menus[menuID].ChangePosition();
                    menus[menuID].Activated = false;

                    // After this step the new menu ends up with Activated set to true.
                    activeMenu = menuID;
                    menus[activeMenu].Activated = true;
                }
        }

        public static void UpdateLevelPictures()
        {
            // Only index 1 is checked; a LevelMenu at any other index is not refreshed.
            if (menus.Count > 1)
                if (menus[1] as LevelMenu != null)
                {
                    LevelMenu lm = menus[1] as LevelMenu;
                    lm.AddLevels();
                }
        }

        public static void ChangeRow(int amount)
        {
            menus[activeMenu].ChangeRow(amount);
        }

        public static void ChangeColumn(int amount)
        {
            menus[activeMenu].ChangeColumn(amount);
        }

        public static void Click()
        {
            menus[activeMenu].Click();
        }


        public static void SetLevelDraw()
        {
            menus[activeMenu].ChangeRow(0);
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            // SmoothStep from 255 to 0 by 1 - time/interval: at time 3.4 alpha is 255, at 1.7 it
            // is 127, and at 0 it is 0.
            int alpha = (int)MathHelper.SmoothStep(255, 0, 1 - time / interval);

            foreach (MainMenu menu in menus)
            {
                menu.Draw(spriteBatch, alpha);
            }
        }

        public static void Update(GameTime gameTime)
        {
            time -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Clamped so time/interval stays within 0 to 1.
            if (time <= 0)
                time = 0;

            foreach (MainMenu menu in menus)
            {
                menu.Update(gameTime);
            }
        }
    }
}
