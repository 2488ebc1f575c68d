using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    /// <summary>
    /// The highlight behind the current menu item: as wide as the item, as high as the menu.
    /// </summary>
    class MenuMarker
    {
        private Sprite sprite;
        private Vector2 position;
        private float width;
        private float height;

        public MenuMarker(SpriteSheet spriteSheet, Vector2 position, float height)
        {
            this.sprite = new Sprite(spriteSheet);
            this.position = position;
            this.height = height;
        }

        public void Change(Vector2 position, float width)
        {
            this.position = position;
            this.width = width;
        }

        public void Update(GameTime gameTime)
        {
            this.sprite.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 offset, int alpha)
        {
            // Fades like MainMenuItem: alpha 0 is opaque and 255 transparent.
            Color color = Color.Lerp(Config.ButtonUpColor, Color.Transparent, alpha / 255.0f);
            Rectangle bounds = new Rectangle((int)(this.position.X + offset.X), (int)(this.position.Y + offset.Y), (int)this.width, (int)this.height);
            this.sprite.Draw(spriteBatch, bounds, SpriteEffects.None, color);
        }
    }
}
