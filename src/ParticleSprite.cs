/*
 * Draws single frames from a SpriteSheet whose equal-size frames are laid out row by row. The
 * frame is set through Frame or picked by RandomFrame, FrameBounds turns it into a source
 * rectangle, and the Draw overloads stretch that rectangle over the given bounds.
 */
using System;
using AHardGameWithoutZombies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies
{
    class ParticleSprite
    {
        private SpriteSheet sheet;
        private int frame;
        private double frameTimeRemaining; //  Particule Änderung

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
        public int Frame
        {
            get { return this.frame; }
            set { this.frame = value; }
        }

        public event NotifyHandler Loop;
        public Vector2 Origin;
        public Rectangle FrameBounds
        {
            get
            {
                // Frames count left to right, then downward. With 4 tiles across and 32-pixel
                // tiles, frame 6 gives x 64 and y 32.
                int x = (this.frame % this.sheet.TilesX) * this.sheet.TileWidth;
                int y = (this.frame / this.sheet.TilesX) * this.sheet.TileHeight;

                return new Rectangle(x, y, this.sheet.TileWidth, this.sheet.TileHeight);
            }
        }

        public ParticleSprite(SpriteSheet spriteSheet)
        {
            this.sheet = spriteSheet;
            this.frameTimeRemaining = this.sheet.FrameInterval;
            // The frame centre is used as the pivot only by the overload with alpha; the other two
            // rotate about the top-left corner.
            this.Origin = new Vector2(spriteSheet.TileWidth / 2, spriteSheet.TileHeight / 2);
        }

        public void Draw(SpriteBatch spriteBatch, Rectangle bounds, SpriteEffects effect, Color color)
        {
            spriteBatch.Draw(this.Texture, bounds, this.FrameBounds, color, 0, Vector2.Zero, effect, 0);
        }
        public void Draw(SpriteBatch spriteBatch, Rectangle bounds, float rotation, SpriteEffects effect, Color color)
        {
            spriteBatch.Draw(this.Texture, bounds, this.FrameBounds, color, rotation, Vector2.Zero, effect, 0);
        }
        public void Draw(SpriteBatch spriteBatch, Rectangle bounds, float rotation, float alpha, SpriteEffects effect, Color color)
        {
            // alpha is on a 0 to 255 scale. 255 keeps the colour and 127.5 scales every channel to
            // half.
            Color faded = Color.Lerp(Color.Transparent, color, alpha / 255.0f);
            spriteBatch.Draw(this.Texture, bounds, this.FrameBounds, faded, rotation, Origin, effect, 0);
        }

        public void RandomFrame(Random random)
        {
            // The upper bound of Random.Next is exclusive, so the result is a frame from 0 to
            // FrameCount - 1.
            this.frame = random.Next(0, this.sheet.FrameCount);
        }
    }
}
