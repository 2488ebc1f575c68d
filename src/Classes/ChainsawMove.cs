/*
 * A spinning, red-tinted hazard that travels a Mover's back-and-forth path, registers itself for
 * collision handling, and kills any character whose centre comes close enough.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class ChainsawMove : Mover
    {
        private float rotation;

        public ChainsawMove(SpriteSheet spriteSheet, Vector2 position1, Vector2 position2,
                           float width, float height, bool dangerous, float speed)
            : base(spriteSheet, position1, position2, width, height, dangerous, speed)
        {
            GameObjects.Add(this);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch, this.Bounds, this.Origin, rotation, SpriteEffects.None, Color.Red);
        }

        public override void OnCollision(Character character)
        {
            // A circle test on centres: widths 40 and 20 kill when the centres are under 30 apart,
            // and the base collision handling runs either way.
            if ((position - character.Position).Length() < (Width / 2 + character.Width / 2))
                character.Kill();
            base.OnCollision(character);
        }

        public override void Update(GameTime gameTime)
        {
            // The spin advances a fixed 0.2 radians per update, not per second, and the modulo
            // keeps the angle below 2π.
            rotation += 0.2f;
            rotation %= 2 * (float)Math.PI;
            base.Update(gameTime);
        }
    }
}
