using Microsoft.Xna.Framework;

namespace AHardGameWithoutZombies.Classes
{
    /// <summary>
    /// A dangerous node that flies in a straight line, speed pixels a frame, and kills the
    /// character it touches. It registers itself and takes itself out once off the screen.
    /// </summary>
    class Arrow : GameNode
    {
        public Arrow(SpriteSheet spriteSheet, Vector2 position, Vector2 direction, float speed, int width, int height)
            : base(spriteSheet, position, width, height, true)
        {
            velocity = Vector2.Normalize(direction) * speed;
            GameObjects.Add(this);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (position.X < 0 || position.X > Config.ScreenWidth || position.Y < 0 || position.Y > Config.ScreenHeight)
            {
                Nodes.Remove(this);
                GameObjects.Remove(this);
            }
        }

        public override void OnCollision(Character character)
        {
            character.Kill();
            base.OnCollision(character);
        }
    }
}
