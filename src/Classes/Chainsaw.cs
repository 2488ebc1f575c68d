/*
 * A spinning hazard that adds itself to the shared GameObjects list when built, turns a little on
 * every update and can kill the character. When Character's item scan reports that their
 * rectangles overlap, OnCollision narrows this to a round hit: the centres must be closer than
 * half of each width added together.
 */
using AHardGameWithoutZombies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class Chainsaw : GameNode
    {
        private float rotation;

        /// <summary>
        /// The constructor adds the saw to GameObjects, so nothing here keeps it.
        /// </summary>
        public static void CreateChainsaw(SpriteSheet spriteSheet, Vector2 position, float width, float height, bool dangerous)
        {
            new Chainsaw(spriteSheet, position, width, height, dangerous);
        }

        public Chainsaw(SpriteSheet spriteSheet, Vector2 position, float width, float height, bool dangerous)
            : base(spriteSheet, position, width, height, dangerous)
        {
            GameNode.GameObjects.Add(this);
        }

        public override void Update(GameTime gameTime)
        {
            // The step is per call rather than scaled by elapsed time, and the modulo keeps the
            // angle within one full turn.
            this.rotation += 0.02f;
            this.rotation %= 6.283184f;
            base.Update(gameTime);
        }

        public override void OnCollision(Character character)
        {
            if ((this.position - character.Position).Length() < this.Width / 2 + character.Width / 2)
                character.Kill();

            base.OnCollision(character);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            this.sprite.Draw(spriteBatch, this.position, this.rotation, SpriteEffects.None, Color.Red);
        }
    }
}
