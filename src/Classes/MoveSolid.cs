/*
 * Moving solid platform built on Mover that pushes the character out of its bounds on whichever
 * side the character is on. The constructor records the angles from its center to its four
 * corners. On collision, the angle between the character and the platform is compared with those
 * angles to pick the bottom, left, top or right side. Standing on top zeroes vertical velocity,
 * adds the platform's horizontal motion and resets the jump.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class MoveSolid : Mover
    {

        float[] cornerMarkers;

        public MoveSolid(SpriteSheet spriteSheet,
                        Vector2 position1,
                        Vector2 position2,
                        float width,
                        float height,
                        bool dangerous, float speed)
            : base(spriteSheet, position1, position2, width, height, false, speed)
        {
            // Få en vektor från mitt av röstet mot varje hörn.
            Vector2[] cornerVectors = new Vector2[4];
            // Corners in the order top-left, top-right, bottom-right, bottom-left, using Origin as
            // the offset from Position to each edge.
            cornerVectors[0] = new Vector2(Position.X - Origin.X, Position.Y - Origin.Y);
            cornerVectors[1] = new Vector2(Position.X + Origin.X, Position.Y - Origin.Y);
            cornerVectors[2] = new Vector2(Position.X + Origin.X, Position.Y + Origin.Y);
            cornerVectors[3] = new Vector2(Position.X - Origin.X, Position.Y + Origin.Y);

            cornerMarkers = new float[4];
            for (int i = 0; i < cornerMarkers.Length; i++)
            {
                Vector2 cornerDirection = Vector2.Normalize(cornerVectors[i] - Position);
                // Adding Pi moves Atan2's range to 0..2Pi. For a square block the four markers are
                // Pi/4, 3Pi/4, 5Pi/4 and 7Pi/4, in increasing order.
                cornerMarkers[i] = (float)Math.Atan2(cornerDirection.Y, cornerDirection.X) + MathHelper.Pi;

            }

            GameObjects.Add(this);




        }


        public override void Update(GameTime gameTime)
        {

            base.Update(gameTime);
        }

        public override void OnCollision(Character character)
        {
            // (AKA, collison detection):


            Rectangle characterBoundsNext = new Rectangle((int)(character.Bounds.X + character.Velocity.X),
            (int)(character.Bounds.Y + Math.Ceiling(character.Velocity.Y)), 
                character.Bounds.Width, character.Bounds.Height);

            // Tests where the character will be after this frame's velocity, with the Y step
            // rounded up, so a fall of 0.4 still checks one pixel lower.
            if (Bounds.Intersects(characterBoundsNext))
            {

                //vektoren från objektet  mot karaktären
                Vector2 circleDifference = Vector2.Normalize(Position - character.Position);

                // Kolla hur vinkeln mellan objektet och karaktären

                float characterAngle = (float)Math.Atan2(circleDifference.Y, circleDifference.X) + MathHelper.Pi;
                //Kolla åt vilket håll karaktären ska flytta på sig ifrån kollitionspunkten

                //Ifall vinkeln är någonstans i|v|h|n
                if (characterAngle >= cornerMarkers[0] && characterAngle <= cornerMarkers[1])
                {
                    character.Velocity = new Vector2(character.Velocity.X, 0);
                    // The angle range Pi/4 to 3Pi/4 is hit when the character is below, for
                    // example straight below at Pi/2, so it is placed flush under the block.
                    character.Position = new Vector2(character.Position.X, Position.Y + Height / 2 + character.Height / 2);
                }
                //for åt vänster
                else if (characterAngle > cornerMarkers[1] && characterAngle < cornerMarkers[2])
                {
                    character.Velocity = new Vector2(0, character.Velocity.Y);
                    // Angles between 3Pi/4 and 5Pi/4 mean the character is on the left, for
                    // example Pi, and the +1 leaves one pixel of overlap.
                    character.Position = new Vector2(Position.X - Width / 2 - character.Width / 2 + 1, character.Position.Y);

                
                }
                //up
                else if (characterAngle >= cornerMarkers[2] && characterAngle < cornerMarkers[3])
                {
                    character.Velocity = new Vector2(character.Velocity.X, 0);
                    // Angles from 5Pi/4 up to 7Pi/4 mean the character is above, for example
                    // 3Pi/2, so it is set on top with one pixel of overlap.
                    character.Position = new Vector2(character.Position.X, Position.Y - Height / 2 - character.Height / 2 + 1);
                    //flytta med objektet
                    character.Velocity -= new Vector2(Velocity.X*direction, 0);
                    character.ResetJump();

                }
                //höger
                else
                {
                    character.Velocity = new Vector2(0, character.Velocity.Y);
                    // Any remaining angle, for example 2Pi when the character is straight to the
                    // right, puts the character on the right side.
                    character.Position = new Vector2(Position.X + Width / 2 + character.Width / 2 - 1, character.Position.Y);
                    
                }
            }
            base.OnCollision(character);
        }
    }
}
