using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies
{
    /// <summary>
    /// Draws one frame of a sprite sheet and steps through the frames over time.
    /// </summary>
    class Sprite
    {
        private SpriteSheet sheet;
        private int frame;
        private double frameTimeRemaining;

        public int Width
        {
            get { return this.sheet.TileWidth; }
        }
        public int Height
        {
            get { return this.sheet.TileHeight; }
        }
        public Texture2D Texture
        {
            get { return this.sheet.Texture; }
        }

        public Vector2 Origin;
        public Rectangle FrameBounds
        {
            get
            {
                // Frames are counted row by row across the sheet, as in ParticleSprite.
                int x = (this.frame % this.sheet.TilesX) * this.sheet.TileWidth;
                int y = (this.frame / this.sheet.TilesX) * this.sheet.TileHeight;

                return new Rectangle(x, y, this.sheet.TileWidth, this.sheet.TileHeight);
            }
        }

        public Sprite(SpriteSheet spriteSheet)
        {
            this.sheet = spriteSheet;
            this.frameTimeRemaining = this.sheet.FrameInterval;
            this.Origin = new Vector2(spriteSheet.TileWidth / 2, spriteSheet.TileHeight / 2);
        }

        public void Update(GameTime gameTime)
        {
            this.frameTimeRemaining -= gameTime.ElapsedGameTime.TotalSeconds;
            while (this.frameTimeRemaining <= 0)
            {
                this.frame = (this.frame + 1) % this.sheet.FrameCount;
                this.frameTimeRemaining += this.sheet.FrameInterval;
            }
        }

        public void Draw(SpriteBatch spriteBatch, Rectangle bounds, SpriteEffects effect, Color color)
        {
            spriteBatch.Draw(this.Texture, bounds, this.FrameBounds, color, 0, Vector2.Zero, effect, 0);
        }
        public void Draw(SpriteBatch spriteBatch, Rectangle bounds, float rotation, SpriteEffects effect, Color color)
        {
            // Turns about the top-left corner of the rectangle.
            spriteBatch.Draw(this.Texture, bounds, this.FrameBounds, color, rotation, Vector2.Zero, effect, 0);
        }
        public void Draw(SpriteBatch spriteBatch, Rectangle bounds, Vector2 origin, float rotation, SpriteEffects effect, Color color)
        {
            // Turns about the frame centre, which is placed at the rectangle's corner plus origin.
            Rectangle placed = new Rectangle(bounds.X + (int)origin.X, bounds.Y + (int)origin.Y, bounds.Width, bounds.Height);
            spriteBatch.Draw(this.Texture, placed, this.FrameBounds, color, rotation, this.Origin, effect, 0);
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 topLeft, float rotation, SpriteEffects effect, Color color)
        {
            // Drawn at its own size with the top-left corner at topLeft, turning about its centre.
            spriteBatch.Draw(this.Texture, topLeft + this.Origin, this.FrameBounds, color, rotation, this.Origin, 1.0f, effect, 0);
        }
    }
}
