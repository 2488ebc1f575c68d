/*
 * Short-lived sprite particles kept in one static list. Each constructor picks its position,
 * direction, speed, life, scale, spin, fade times, deceleration and tint at random within the
 * given ranges, then adds itself to the list. UpdateParticle walks the list backwards so particles
 * can remove themselves during the loop, and DrawParticles draws every particle still present.
 * Alpha fades in, holds, then fades out once remaining life drops to the fade-out interval.
 * Movement, growth and spin are applied per update and are not scaled by elapsed time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class Particle
    {
        /// <summary>
        /// One shared Random, so particles made in the same frame still get different values.
        /// </summary>
        private static Random random = new Random();
        private static List<Particle> particles = new List<Particle>();

            public static int numParticles
            {
                get { return particles.Count; }
            }

        float life; //sekunder
        Vector2 velocity;
        float deceleration;
        float alpha;
        float maxAlpha;
        Vector2 position;
        float scale;
        float scaleSpeed;
        float rotation;
        float rotationSpeed;
        float fadeOutTime;
        float fadeOutInterval;
        float fadeInTime;
        float fadeInInterval;

        ParticleSprite sprite;

        Color color;

        public Particle(
              SpriteSheet spriteSheet,
              Vector2 positionTopLeft,
              Vector2 positionBottomRight,
              Vector2 directionVertMin,
              Vector2 directionVertMax,
              Vector2 directionUpMin,
              Vector2 directionUpMax,
              float speedMin,
              float speedMax,
              float minLife,
              float maxLife,
              float minScale,
              float maxScale,
              float scaleAmount,
              float rotationSpeed,
              float maxAlpha,
              float fadeInMin,
              float fadeInMax,
              float fadeOutMin,
              float fadeOutMax,
              float decelerationMin,
              float decelerationMax,
              Color colorOne,
              Color colorTwo)
        {

            // A uniform point inside the rectangle between the two corners.
            position = new Vector2(positionTopLeft.X + 
                ((float)random.NextDouble() * (positionBottomRight.X - positionTopLeft.X)), positionTopLeft.Y + ((float)random.NextDouble() * (positionBottomRight.Y - positionTopLeft.Y)));

            float randomSpeed = speedMin + (float)(random.NextDouble() * (speedMax - speedMin));
            Vector2 randVert = Vector2.Lerp(directionVertMin, directionVertMax, (float)random.NextDouble());
            Vector2 randUp = Vector2.Lerp(directionUpMin, directionUpMax, (float)random.NextDouble());

            // Only the direction of this sum is used: it is normalized, and randomSpeed supplies
            // the length.
            Vector2 direction = randVert + randUp;

          
            velocity = direction;
            velocity.Normalize();
            velocity *= randomSpeed;
           
            sprite = new ParticleSprite(spriteSheet);
            sprite.RandomFrame(random);


            life = minLife + (float)random.NextDouble() * (maxLife - minLife);

            scale = minScale + (float)random.NextDouble() * (maxScale - minScale);
            // Growth per update, assuming about 60 updates a second over the particle's life. For
            // example, scale 1, scaleAmount 0 and life 2 give 1/120 per update, reaching about 2
            // by the end.
            scaleSpeed = (scale + (scaleAmount * (float)random.NextDouble())) / (life * 60);

            rotation = (float)random.NextDouble() * (2 * (float)Math.PI);
            // A random spin between 0 and rotationSpeed radians, applied on every update.
            this.rotationSpeed = (float)random.NextDouble() * rotationSpeed;

            this.maxAlpha = maxAlpha;

            fadeInInterval = fadeInMin + (float)random.NextDouble() * (fadeInMax - fadeInMin);
            fadeOutInterval = fadeOutMin + (float)random.NextDouble() * (fadeOutMax - fadeOutMin);

            deceleration = decelerationMin + (float)random.NextDouble() * (decelerationMax - decelerationMin);

            color = Color.Lerp(colorOne, colorTwo, (float)random.NextDouble());

            particles.Add(this);
        }

        public void Update(GameTime gameTime)
        {

            // Alpha rises linearly: with fadeInInterval 0.5, alpha is half of maxAlpha after 0.25
            // seconds.
            if (fadeInTime < fadeInInterval)
            {
                fadeInTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                alpha = MathHelper.Lerp(0, maxAlpha, fadeInTime / fadeInInterval);

            }
            else if (life <= fadeOutInterval)
            {
                // Fade-out starts only after fade-in has finished and remaining life is no more
                // than fadeOutInterval; it runs on its own fadeOutTime clock.
                fadeOutTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                alpha = MathHelper.Lerp(maxAlpha, 0, fadeOutTime / fadeOutInterval);

                // A particle can be removed here and again below in the same update; List.Remove
                // then simply returns false.
                if (fadeOutTime > fadeOutInterval)
                    particles.Remove(this);
            }

            position += velocity;
            // Deceleration 0.1 keeps 90% of the velocity each update, about 35% after 10 updates.
            velocity *= (1f - deceleration);

            scale += scaleSpeed;
            rotation += rotationSpeed;

            life -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (life <= 0)
                particles.Remove(this);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Position is the rectangle's corner, and the size is the sprite scaled and truncated
            // to whole pixels.
            sprite.Draw(
             spriteBatch,
             new Rectangle((int)position.X, (int)position.Y, (int)(sprite.Width * scale), (int)(sprite.Height * scale)),
             rotation,
             alpha,
             SpriteEffects.None,
             color);
        }

        public static void DrawParticles(SpriteBatch spriteBatch)
        {
            // Draw leaves the list unchanged, so a foreach is enough here.
            foreach (Particle p in particles)
            {
                p.Draw(spriteBatch);
            }
        }

        public static void UpdateParticle(GameTime gameTime)
        {
            // Walking backwards means a particle removing itself does not make the loop skip the
            // next one.
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                particles[i].Update(gameTime);
            }
        }
    }
}
