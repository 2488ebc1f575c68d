/*
 * One menu entry: a sprite at a fixed layout position with an optional callback that Click runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class MainMenuItem
    {
        private Sprite      sprite;
        private Vector2     position;
        private NotifyHandler     action;

        public float Width                      { get { return sprite.Width; } }
        public Vector2 Position                 { get { return position; } }

        public MainMenuItem(Vector2 position, SpriteSheet spriteSheet, NotifyHandler action)
        {
            sprite      = new Sprite(spriteSheet);
            this.position = position;
            this.action = action;
        }

        public void Click()
        {            
            // A null action makes the click do nothing.
            if (action != null) action.Invoke();
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float alpha)
        {
            // Alpha works inversely: 0 draws opaque white, 255 draws fully transparent, and 127.5
            // about halfway; the division is in floating point because alpha is a float.
            Color color = Color.Lerp(Color.White, Color.Transparent, alpha / 255);            

            sprite.Draw(spriteBatch, position + offset, 0f, SpriteEffects.None, color);            
        }
        
    }
}
