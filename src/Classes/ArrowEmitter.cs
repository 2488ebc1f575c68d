/*
 * Arrow-firing emitter. Each spawn creates an Arrow at the emitter's position that travels along
 * Target at the emitter's Speed, then hands over to the base spawn step. Both sprite sheets go to
 * the base, and the second one is also kept here for the arrows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace AHardGameWithoutZombies.Classes
{
    class ArrowEmitter : GameNodeEmitter
    {

        Vector2 target1;
        Vector2 target2;

        SpriteSheet spriteSheet2;

        public ArrowEmitter(SpriteSheet spriteSheet1,
                             SpriteSheet spriteSheet2,
                             Vector2 position,
                             Vector2 direction,
                             float width,
                             float height,
                             bool dangerous,
                             float interval,
                             float speed)
            : base(spriteSheet1, spriteSheet2, position, width, height, dangerous, interval, speed)
        {

            // Kept locally so SpawnGameNode can give it to every new Arrow.
            this.spriteSheet2 = spriteSheet2;
            target1 = new Vector2(1, 0);
            target2 = new Vector2(-1, 0);
            Target = direction;

            // Registered in GameObjects only after Target is set, like the other node types here.
            GameObjects.Add(this);

        }

        public override void Update(GameTime gameTime)
        {
            

            base.Update(gameTime);
        }

        public override void SpawnGameNode()
        {
            // The new Arrow is not kept by the emitter, and its size is fixed at 16 by 16 whatever
            // width and height the emitter has.
            new Arrow(spriteSheet2, position, Target, Speed, 16, 16);
            base.SpawnGameNode();
        }

    }
}
