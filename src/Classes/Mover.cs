/*
 * Moves a node back and forth between position1 and position2. time stays within [0, interval],
 * where interval is the distance divided by speed in seconds, and the position is interpolated
 * from it; direction flips at each end. Stopped freezes the motion until Start.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class Mover:GameNode
    {        
        private Vector2     position1;
        private Vector2     position2;
        protected float     speed;
        protected float     interval;
        protected float     time;
        /// <summary>
        /// Because time starts at interval, the first Update pushes time past interval, which flips
        /// direction to 1 so that time then falls and the mover heads from position1 toward
        /// position2.
        /// </summary>
        protected int       direction = -1;
        private bool stopped = false;

        public Vector2 Position1
        {
            get { return position1; }
            set { position1 = value; }
        }

        public Vector2 Position2
        {
            get { return position2; }
            set { position2 = value; }
        }

        public Vector2 MediumPosition
        {
            get { return (position1 + position2) / 2; }            
        }

        public float Speed
        {
            get { return speed; }
            set
            {
                speed = value;
                if (speed < 0) speed = 0;
                // time is left as is, so if the new interval is shorter, the next Update clamps
                // time and reverses.
                interval = (position1 - position2).Length() / speed;
            }
        }

        public Vector2 Velocity
        {
            get
            {
                // Points from position2 toward position1 whatever the current travel direction,
                // with length speed / 60.
                Vector2 v = Position1 - Position2;
                v.Normalize();
                return v * (this.speed / 60);
            }
        }


        public Mover (SpriteSheet spriteSheet, Vector2 position1, Vector2 position2, 
                      float width, float height, bool dangerous, float speed) :
                      base(spriteSheet, position1, width, height, dangerous)
        {
            this.position1  = position1;
            this.position2  = position2;
            this.speed      = speed;            
            this.time       = (position1 - position2).Length() / speed;
            this.interval   = time;
            stopped = false;
        }

        public override void Update(GameTime gameTime)
        {
            if (!stopped)
            {
                this.time -= direction * (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (time <= 0 || time > interval)
                {
                    direction *= -1;
                    if (time <= 0)
                        time = 0;
                    else
                        time = interval;
                }
                // Example: 100 pixels at speed 50 gives an interval of 2; at time 1.5 the fraction
                // is 0.25, so the node is 25 pixels from position1.
                this.position = Vector2.Lerp(position1, position2, 1 - (time / interval));
            }
 	        base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public virtual void Start()
        {
            stopped = false;
        }

        public virtual void Stopped()
        {
            stopped = true;
        }
    }
}
