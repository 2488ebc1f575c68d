/*
 * A static title picture that, once GotoNext is called, slides left by half its texture width over
 * the configured time, easing with SmoothStep.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    static class TitleScreen
    {
        private static Vector2      position;
        private static Vector2      position1 = new Vector2(0, 0);
        private static Vector2      position2;
        private static Sprite       picture;        
        private static bool         activated = false;
        private static float        time;
        private static float        interval;
                
        public static void Initialize(SpriteSheet spriteSheet)
        {
            picture     = new Sprite(spriteSheet);
            position2   = new Vector2(-spriteSheet.Texture.Width / 2, 0);
            interval    = Config.TitleScreenTime;
            time        = interval;
        }

        public static void GotoNext()
        {
            // Starts only from the untouched state: after a slide, time is below interval, so
            // later calls are ignored until Initialize runs again.
            if (!activated && time == interval)
                activated = true;
        }

        public static void Update(GameTime gameTime)
        {
            if (activated)
            {
                time -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The fraction rises from 0 to 1 as time falls; halfway through it is 0.5, which
                // puts the picture a quarter of the texture width to the left.
                position = Vector2.SmoothStep(position1, position2, 1.0f - time / interval);
                if (time <= 0)
                    activated = false;
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            picture.Draw(spriteBatch, position, 0f, SpriteEffects.None, Color.White);
        }
    }
}
