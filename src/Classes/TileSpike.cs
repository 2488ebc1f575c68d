/*
 * A red tile that kills the character only when GameNode.CheckCollision confirms contact;
 * Character.checkCollision hands spikes straight here without pushing, so they never act as
 * ground.
 */
using AHardGameWithoutZombies;
using Microsoft.Xna.Framework;

namespace AHardGameWithoutZombies.Classes
{
    class TileSpike : Tile
    {
        public TileSpike(SpriteSheet spriteSheet, Vector2 position, float width, float height) : base(spriteSheet, position, width, height)
        {
            this.color = Color.Red;
        }

        public override void OnCollision(Character character)
        {
            if (GameNode.CheckCollision(this, character))
            {
                character.Kill();
            }
            
            base.OnCollision(character);
        }
    }
}
