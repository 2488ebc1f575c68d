/*
 * A collectible star that plays a sound, bursts particles and adds one to Star.StarCount when the
 * character's pixels overlap it. It then removes itself from Node.Nodes and GameNode.GameObjects,
 * so the static update and draw loops no longer reach it. Level.CreateLevel zeroes StarCount
 * before building the stars.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AHardGameWithoutZombies.Classes
{
    class Star : GameNode
    {
        public static int StarCount = 0;

        ParticleEmitter emitter;
        Cue sound;
        
        public static void CreateStar(SpriteSheet spriteSheet, Vector2 position, float width, float height, bool dangerous)
        {
            new Star(spriteSheet, position, width, height);
        }

        /// <summary>
        /// Passes dangerous as false to the base class, so a star is always drawn in the
        /// not-dangerous colour.
        /// </summary>
        public Star(SpriteSheet spriteSheet, Vector2 position, float width, float height)
            : base(spriteSheet, position, width, height, false)
        {
            sound = SoundEngine.GetCue(Config.StarSound);
            // Registered in GameObjects as well as in Node.Nodes (the Node constructor does that),
            // so both lists are cleared on pickup.
            GameObjects.Add(this);
            emitter = new ParticleEmitter(Config.StarParticleSpriteSheet, this.position, this.position, new Vector2(0, -1), new Vector2(0, 1),new Vector2(-1, 0), new Vector2(1, 0), 0.0f, 0.7f, 1f, 1.2f, 0.25f, 0.5f, 0f, 0f, 125f, 0.2f, 0.3f, 0.1f, 0.15f, 0.001f, 0.002f, Color.Yellow,Color.LightYellow);
        }

        public override void OnCollision(Character character)
        {
            if (GameNode.CheckCollision(character, this))
            {
                // A cue still playing from an earlier pickup is replaced with a fresh one, so this
                // pickup gets its own sound.
                if (sound.IsPlaying)
                    sound = SoundEngine.GetCue(Config.StarSound);
                sound.Play();
                emitter.Create(100);
                Star.StarCount += 1;
                // Remove this crap from Nodes, and game objects (quick and ugly solution)
                Node.Nodes.Remove(this);
                GameNode.GameObjects.Remove(this);
                character.WasJumping = true;
                base.OnCollision(character);
            }
            
        }

    }
}
