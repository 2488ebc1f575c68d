/*
 * Implements a solid block that starts shaking when a character touches it and, after a delay,
 * drops out of the level. The constructor records the angles of its four corners as seen from its
 * centre. OnCollision compares the character's direction against those angles to pick the side
 * that was hit, then pushes the character out and zeroes the matching velocity component. Update
 * runs the fall timer once a touch has activated it, and takes the block out of GameObjects and
 * Nodes once it is below the screen.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace AHardGameWithoutZombies.Classes
{
    class FallSolid : GameNode
    {
        /// <summary>
        /// Shared by all instances; supplies the shake offset in Draw.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Seconds left before falling; counts down only after activation. OnCollision stops
        /// pushing characters out once this reaches zero, so a falling block no longer holds
        /// anything up.
        /// </summary>
        float time;
        float interval;
        bool activated;
        /// <summary>
        /// Angles in radians, one per corner in the order top-left, top-right, bottom-right,
        /// bottom-left, used as sector boundaries in OnCollision.
        /// </summary>
        float[] cornerMarkers;

        public static void CreateFallSolid(SpriteSheet spriteSheet, Vector2 position, float width, float height, bool dangerous)
        {
            // The new instance adds itself to GameObjects in its constructor, so the reference
            // need not be kept; the fall delay passed here is one second.
            new FallSolid(spriteSheet, position, width, height, 1.0f);
        }

        public FallSolid(SpriteSheet spriteSheet, Vector2 position, float width, float height, float time)
		    : base(spriteSheet, position, width, height, false)
	    {
		    interval = time;
		    this.time = interval;
            activated = false;

            Vector2[] vectors = new Vector2[4];
            // Top left
            vectors[0] = new Vector2(Position.X - Origin.X, Position.Y - Origin.Y);
            // Top right
            vectors[1] = new Vector2(Position.X + Origin.X, Position.Y - Origin.Y);
            // Bottom right
            vectors[2] = new Vector2(Position.X + Origin.X, Position.Y + Origin.Y);
            // Bottom left
            vectors[3] = new Vector2(Position.X - Origin.X, Position.Y + Origin.Y);

            cornerMarkers = new float[4];
            for (int n = 0; n < cornerMarkers.Length; n++)
            {
                Vector2 normal = Vector2.Normalize(vectors[n] - Position);
                // Adding PI moves Atan2's range of -PI..PI into 0..2PI. For a square of half-size
                // 1 with Y pointing down, the corners give PI/4, 3PI/4, 5PI/4 and 7PI/4 in that
                // order, the ascending order that OnCollision's range tests rely on.
                cornerMarkers[n] = ((float)Math.Atan2(normal.Y, normal.X) + (float)Math.PI);
            }

		    GameObjects.Add(this);
	    }

        public override void Update(GameTime gameTime)
        {
            if (activated)
            {
                // Counts down in seconds; once it runs out the block moves down 10 units on every
                // Update call.
                time -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (time <= 0.0f)
                {
                    position += new Vector2(0.0f, 10.0f);
                }
            }

            // Once the block is 10 units below the bottom of the screen it drops out of both the
            // object list and the node list.
            if (position.Y > Config.ScreenHeight + 10.0f)
            {
                GameObjects.Remove(this);
                Nodes.Remove(this);
                    
            }
            
            base.Update(gameTime);
        }

        public override void OnCollision(Character character)
        {
            activated = true;

            // Predicts where the character will be after its next move by offsetting its bounds by
            // its velocity; Y is rounded up so a character resting on top with a small downward
            // velocity still counts as touching.
            Rectangle rect = new Rectangle((int)(character.Bounds.X + character.Velocity.X), (int)(character.Bounds.Y + Math.Ceiling(character.Velocity.Y)), character.Bounds.Width, character.Bounds.Height);
		    if (Bounds.Intersects(rect) && time > 0.0f)
		    {
       
                // Direction from the character to the block centre, mapped to 0..2PI the same way
                // as the corner markers. A character directly above gives a vector (0, +), which
                // is PI/2, and adding PI gives 3PI/2. That lies between the bottom-right and
                // bottom-left markers, so it is treated as landing on top.
                Vector2 normal = Vector2.Normalize(Position - character.Position);
                float characterAngle = ((float)Math.Atan2(normal.Y, normal.X) + (float)Math.PI);

			    // Character below the block: stop vertical motion and place it just under the
			    // bottom edge.
			    if (characterAngle >= cornerMarkers[0] && characterAngle <= cornerMarkers[1])
			    {
				    character.Velocity = new Vector2(character.Velocity.X, 0.0f);
                    character.Position = new Vector2(character.Position.X, Position.Y + Height / 2.0f + character.Height / 2.0f);
			    }
			    else if (characterAngle > cornerMarkers[1] && characterAngle < cornerMarkers[2])
			    {
				    // Character on the left: stop horizontal motion and place it flush against the
				    // left edge.
				    character.Velocity = new Vector2(0.0f, character.Velocity.Y);
                    character.Position = new Vector2(Position.X - Width / 2.0f - character.Width / 2.0f, character.Position.Y);
			    }
			    else if (characterAngle >= cornerMarkers[2] && characterAngle < cornerMarkers[3]) 
			    {
				    // Landing on top: snap onto the upper edge and let the character jump again.
				    character.Velocity = new Vector2(character.Velocity.X, 0.0f);
                    character.Position = new Vector2(character.Position.X, Position.Y - Height / 2.0f - character.Height / 2.0f);
                    character.ResetJump();
			    }
			    else
			    {
				    // Every remaining angle, including values near 0 and 2PI, means the character
				    // is on the right.
				    character.Velocity = new Vector2(0.0f, character.Velocity.Y);
                    character.Position = new Vector2(Position.X + Width / 2.0f + character.Width / 2.0f, character.Position.Y);
			    }
		    }

            base.OnCollision(character);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // dangerous is not set in this class; its constructor passes false to the base.
            if (dangerous)
            color = Config.GameNodeDangerousColor;
            else
            color = Config.GameNodeNotDangerousColor;

            Vector2 randomness = Vector2.Zero;
            // While activated, each frame shifts the draw rectangle by -1 or 0 pixels on each
            // axis, since Next's upper bound is exclusive, so the block shakes.
            if (activated)
                randomness = new Vector2(random.Next(-1, 1), random.Next(-1, 1));

            // Bounds are scaled by Node.Zoom into screen space; the shake offset is added after
            // scaling, so it stays one pixel at any zoom.
            Rectangle rect = new Rectangle((int)(Bounds.X * Node.Zoom + randomness.X), (int)(Bounds.Y * Node.Zoom + randomness.Y), (int)(Bounds.Width * Node.Zoom), (int)(Bounds.Height * Node.Zoom));
            sprite.Draw(spriteBatch, rect, SpriteEffects.None, color);
        }
    }
}
