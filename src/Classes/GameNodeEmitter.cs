/*
 * Base for nodes that spawn something on a fixed period. Update counts down a timer, calls the
 * virtual SpawnGameNode each time it expires, then restarts it at interval.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace AHardGameWithoutZombies.Classes
{
    class GameNodeEmitter : GameNode
    {
        Vector2 target;
        protected Vector2 Target { get { return target; } set { target = value; } }

        SpriteSheet spriteSheet;

        float interval;
        /// <summary>
        /// Starts at 0, so the first Update spawns at once; after that it counts down from
        /// interval.
        /// </summary>
        float time;
        float speed;

        protected float Interval { get { return interval; } set { interval = value; } }
        protected float Speed { get { return speed; } set { speed = value; } }
        

        public GameNodeEmitter(SpriteSheet spriteSheet, SpriteSheet spriteSheet2, Vector2 position, float width, float height,  bool dangerous, float interval, float speed) : 
            base(spriteSheet, position, width, height, dangerous)
        {
            this.speed = speed; 
            this.spriteSheet = spriteSheet2;
            this.interval = interval;
        }


        public override void Update(GameTime gameTime)
        {
            time -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            // At most one spawn per frame, and any overshoot is dropped. With interval 2 and a
            // frame that leaves time at -0.5, the next spawn still comes 2 seconds later. An
            // interval of zero or less spawns every frame.
            if (time <= 0.0f)
            {
                SpawnGameNode();
                time = interval;
            }
			
            base.Update(gameTime);
        }

        /// <summary>
        /// Empty here; subclasses override it to create the spawned node.
        /// </summary>
        public virtual void SpawnGameNode()
        {
            
            
        }
    }
}
