/*
 * A solid block that stops characters at its edges. On collision it predicts the character's next
 * bounds from its velocity. If those bounds overlap the block, it picks a side by comparing the
 * direction from block to character with the angles of the four corners. It then zeroes the
 * matching velocity component and moves the character against that side. A smoke emitter is kept
 * covering the block's area, and the block registers itself in GameObjects when built.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class SolidBlock : GameNode
    {
        private ParticleEmitter emitter;
        private bool            save = false;
        private float[]         cornerMarkers;

        /// <summary>
        /// The new block registers itself, so the result need not be kept; the block is always
        /// non-dangerous.
        /// </summary>
        public static void CreateSolidBlock(SpriteSheet spriteSheet, Vector2 position, float width, float height, bool dangerous)
        {            
            new SolidBlock(spriteSheet, position, width, height);
        }

        public bool SaveActivated
        {
            get { return save; }
            set { save = value; }
        }        

        public SolidBlock(SpriteSheet spriteSheet, Vector2 position, float width, float height)
            : base(spriteSheet, position, width, height, false)
        {
            emitter = new ParticleEmitter(Config.ParticleSmoke,
                                          this.position - this.Origin, this.position + this.Origin,
                                          new Vector2(0, -1), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(1, 0),
                                          0, 4, 1, 2, 0.1f, 0.3f, 0.1f, 0.2f, 255, 0.8f, 1.5f, 0.4f, 0.7f, 0f, 2f,
                                          Color.White, Color.Black);
            // Corners run top-left, top-right, bottom-right, bottom-left in screen coordinates,
            // where Y grows downward.
            Vector2[] corners = new Vector2[4];
            corners[0] = new Vector2(Position.X - Origin.X, Position.Y - Origin.Y);
            corners[1] = new Vector2(Position.X + Origin.X, Position.Y - Origin.Y);
            corners[2] = new Vector2(Position.X + Origin.X, Position.Y + Origin.Y);
            corners[3] = new Vector2(Position.X - Origin.X, Position.Y + Origin.Y);
            cornerMarkers = new float[4];
            for (int i = 0; i < cornerMarkers.Length; ++i)
            {
                Vector2 diff = Vector2.Normalize(corners[i] - Position);
                // The angle of each corner from the centre, plus π; for a square the markers are
                // π/4, 3π/4, 5π/4 and 7π/4.
                cornerMarkers[i] = (float)(Math.Atan2(diff.Y, diff.X)) + (float)Math.PI;
            }
            GameObjects.Add(this);
        }

        public void Remove()
        {
            Nodes.Remove(this);
            GameObjects.Remove(this);
        }

        public override void OnCollision(Character character)
        {
            // Next-frame bounds: velocity is added first, with the Y part rounded up.
            Rectangle newRect = new Rectangle((int)(character.Bounds.X + character.Velocity.X),
                                              (int)(character.Bounds.Y 
                                                    + System.Math.Ceiling(character.Velocity.Y)),
                                               character.Bounds.Width, character.Bounds.Height);
            if (Bounds.Intersects(newRect))
            {                
                Vector2 diff = Vector2.Normalize(Position - character.Position);
                // This gives the direction from centre to character, from 0 to 2π. A character
                // straight above a square block (smaller Y) gives 3π/2, between 5π/4 and 7π/4, so
                // it is placed on top. One straight to the right gives 2π, outside every range, so
                // the last branch applies.
                float angleDif = (float)(Math.Atan2(diff.Y, diff.X)) + (float)Math.PI;
                // The ranges in order are below, left and on top, and anything else is treated as
                // the right side.
                if (angleDif >= cornerMarkers[0] && angleDif <= cornerMarkers[1])
                {
                    character.Velocity = new Vector2(character.Velocity.X, 0);
                    character.Position = new Vector2(character.Position.X, Position.Y + Height / 2 + character.Height / 2);
                }
                else if (angleDif > cornerMarkers[1] && angleDif < cornerMarkers[2])
                {
                    character.Velocity = new Vector2(0, character.Velocity.Y);
                    character.Position = new Vector2(Position.X - Width / 2 - character.Width / 2 + 1, character.Position.Y);
                }
                else if (angleDif >= cornerMarkers[2] && angleDif < cornerMarkers[3])
                {
                    // Landing on top also resets the jump; the top, left and right placements
                    // leave the character one pixel into the block.
                    character.Velocity = new Vector2(character.Velocity.X, 0);
                    character.Position = new Vector2(character.Position.X, Position.Y - Height / 2 - character.Height / 2 + 1);
                    character.ResetJump();
                }
                else
                {
                    character.Velocity = new Vector2(0, character.Velocity.Y);
                    character.Position = new Vector2(Position.X + Width / 2 + character.Width / 2 - 1, character.Position.Y);
                }
            }
            base.OnCollision(character);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            emitter.PositionTopLeft = this.position - Origin;
            emitter.PositionBottomRight = this.position + Origin;
        }
    }
}
