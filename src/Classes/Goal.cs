/*
 * A level-end marker that adds itself to the shared GameObjects list, spins steadily and calls
 * LevelComplete.LevelCompleted whenever Character's item scan finds it overlapping the character's
 * predicted rectangle. Both draw methods scale its bounds by Node.Zoom and tint it yellow.
 */
using AHardGameWithoutZombies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class Goal : GameNode
    {
        private float rotation = 0f;

        public Goal
            (SpriteSheet spriteSheet, Vector2 position, float width, float height) : base(spriteSheet, position, width, height, false)
        {
            GameObjects.Add(this);
        }

        public override void Update(GameTime gameTime)
        {
            // The spin follows elapsed seconds at one radian per second, and the modulo keeps it
            // within one turn.
            rotation += (float)gameTime.ElapsedGameTime.TotalSeconds;
            rotation %= MathHelper.TwoPi;

            base.Update(gameTime);
        }

        public override void OnCollision(Character character)
        {
            LevelComplete.LevelCompleted();
            base.OnCollision(character);
        }

        public override void DrawOffset(SpriteBatch spriteBatch, Vector2 offset)
        {
            // Unlike Draw, the rectangle is moved by offset, then back by half the Origin on each
            // axis.
            Rectangle rectA = new Rectangle((int)(this.Bounds.X * Node.Zoom + offset.X - this.Origin.X / 2), (int)(this.Bounds.Y * Node.Zoom + offset.Y - this.Origin.Y / 2),
                (int)(this.Bounds.Width * Node.Zoom), (int)(this.Bounds.Height * Node.Zoom));
            this.sprite.Draw(spriteBatch, rectA, this.Origin, this.rotation, SpriteEffects.None, Color.Yellow);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Rectangle rectA = new Rectangle((int)(this.Bounds.X * Node.Zoom), (int)(this.Bounds.Y * Node.Zoom),
                (int)(this.Bounds.Width * Node.Zoom), (int)(this.Bounds.Height * Node.Zoom));
            this.sprite.Draw(spriteBatch, rectA, this.Origin, this.rotation, SpriteEffects.None, Color.Yellow);
        }
    }
}
