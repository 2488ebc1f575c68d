/*
 * Holds one particle configuration and spawns bursts from it. The constructor stores a spawn
 * rectangle, four direction vectors, min/max pairs for speed, life, scale, fade-in, fade-out and
 * deceleration, and two colours; Create hands all of them unchanged to each new Particle. The
 * rectangle can be moved as a whole through Position or reshaped through its corner setters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class ParticleEmitter
    {
        private SpriteSheet spriteSheet;

        /// <summary>
        /// Corners of the spawn area; Position keeps their difference, while the two corner setters
        /// change it.
        /// </summary>
        private Vector2 positionTopLeft;
        private Vector2 positionBottomRight;

        /// <summary>
        /// Four direction vectors passed to each Particle as given, for example (0,-1), (0,1),
        /// (-1,0) and (1,0) from SolidBlock.
        /// </summary>
        private Vector2 directionVertMin;
        private Vector2 directionVertMax;
        private Vector2 directionUpMin;
        private Vector2 directionUpMax;

        /// <summary>
        /// Each min/max pair below is stored as given and passed on in the same order.
        /// </summary>
        private float speedMin;
        private float speedMax;

        private float minLife;
        private float maxLife;

        private float minScale;
        private float maxScale;

        /// <summary>
        /// Single values, not ranges, shared by every particle this emitter creates.
        /// </summary>
        private float scaleAmount;
        private float rotationSpeed;
        private float maxAlpha;
        private float fadeInMin;
        private float fadeInMax;
        private float fadeOutMin;
        private float fadeOutMax;
        private float decelerationMin;
        private float decelerationMax;

        private Color colorOne;
        private Color colorTwo;

        public Vector2 Position
        {
            get { return positionTopLeft; }
            set
            {
                // Shifts both corners by the same amount: corners (0,0) and (20,10), set to (5,5),
                // become (5,5) and (25,15).
                Vector2 diff = positionBottomRight - positionTopLeft;
                positionTopLeft = value;
                positionBottomRight = value + diff;
            }
        }

        public Vector2 PositionTopLeft
        {
            get { return positionTopLeft; }
            set { positionTopLeft = value; }
        }

        public Vector2 PositionBottomRight
        {
            get { return positionBottomRight; }
            set { positionBottomRight = value; }
        }

        /// <summary>
        /// Copies every argument into a field with no validation; the rectangle's corners are taken
        /// as given, without reordering.
        /// </summary>
        public ParticleEmitter(SpriteSheet spriteSheet, Vector2 positionTopLeft, Vector2 positionBottomRight,
                               Vector2 directionVertMin, Vector2 directionVertMax, Vector2 directionUpMin, 
                               Vector2 directionUpMax, float speedMin, float speedMax, float minLife, float maxLife,
                               float minScale, float maxScale, float scaleAmount, float rotationSpeed, float maxAlpha, 
                               float fadeInMin, float fadeInMax, float fadeOutMin, float fadeOutMax, 
                               float decelerationMin, float decelerationMax,
                               Color colorOne, Color colorTwo)
        {
            this.positionTopLeft = positionTopLeft;
            this.positionBottomRight = positionBottomRight;
            this.spriteSheet = spriteSheet;
            this.directionVertMin = directionVertMin;
            this.directionVertMax = directionVertMax;
            this.directionUpMin = directionUpMin;
            this.directionUpMax = directionUpMax;
            this.speedMin = speedMin;
            this.speedMax = speedMax;
            this.minLife = minLife;
            this.maxLife = maxLife;
            this.minScale = minScale;
            this.maxScale = maxScale;
            this.scaleAmount = scaleAmount;
            this.rotationSpeed = rotationSpeed;
            this.maxAlpha = maxAlpha;
            this.fadeInMin = fadeInMin;
            this.fadeInMax = fadeInMax;
            this.fadeOutMax = fadeOutMax;
            this.fadeOutMin = fadeOutMin;
            this.decelerationMin = decelerationMin;
            this.decelerationMax = decelerationMax;
            this.colorOne = colorOne;
            this.colorTwo = colorTwo;
        }

        public void Create(int num)
        {
            // A num of zero or less creates nothing, and the emitter keeps no reference to the
            // particles it creates.
            for (int i = 0; i < num; ++i)
            {
                new Particle(spriteSheet, positionTopLeft, positionBottomRight,
                             directionVertMin, directionVertMax, directionUpMin, directionUpMax,
                             speedMin, speedMax, minLife, maxLife, minScale, maxScale,
                             scaleAmount, rotationSpeed, maxAlpha, fadeInMin, fadeInMax,
                             fadeOutMin, fadeOutMax, decelerationMin, decelerationMax,
                             colorOne, colorTwo);
            }
        }
    }
}
