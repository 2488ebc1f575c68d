/*
 * Collectible key tied to a solid block. Picking it up plays a sound, removes the key from both
 * node lists and removes its block. The static NumKeys counts keys that were created and not yet
 * picked up, and it never goes below zero.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AHardGameWithoutZombies.Classes
{
    class Key : GameNode
    {
        public static int NumKeys = 0;
        SolidBlock solid;
        Cue sound;
        /// <summary>
        /// The key's own size comes from its sprite sheet; width and height size only the block at
        /// position2.
        /// </summary>
        public Key(SpriteSheet spriteSheet, SpriteSheet solid, Vector2 position, Vector2 position2,float width, float height)
            : base(spriteSheet, position,spriteSheet.TileWidth, spriteSheet.TileHeight,false)
        {
            GameObjects.Add(this);
            this.solid = new SolidBlock(solid, position2, width, height);
            sound = SoundEngine.GetCue(Config.KeySound);
            NumKeys++;
        }

        public override void OnCollision(Character character)
        {
            // A cue that is still playing is replaced with a fresh one so the sound can start
            // again.
            if (sound.IsPlaying)
                sound = SoundEngine.GetCue(Config.KeySound);

            sound.Play();
            Node.Nodes.Remove(this);
            GameObjects.Remove(this);
            solid.Remove();
            NumKeys--;
            if (NumKeys <= 0)
                NumKeys = 0;

            base.OnCollision(character);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
