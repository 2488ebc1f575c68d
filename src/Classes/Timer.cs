using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    /// <summary>
    /// Every Timer adds itself to a static list when built, and UpdateTimers advances them all.
    /// This class never removes one.
    /// </summary>
    class Timer
    {
        private static List<Timer> timers = new List<Timer>();
        private float time;
        private bool activated;

        public Timer()
        {
            this.time = 0;
            this.activated = false;

            timers.Add(this);
        }

        /// <summary>
        /// Setzt die Zeit auf 0
        /// </summary>
        public void Zero()
        {
            this.time = 0;
        }

        /// <summary>
        /// Faengt an zu stoppen
        /// </summary>
        public void Start()
        {
            this.activated = true;
        }

        /// <summary>
        /// Stoppt
        /// </summary>
        public void Stop()
        {
            this.activated = false;
        }

        /// <summary>
        /// Aktualisiert sich
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // Zero does not stop the timer and Stop does not reset it. A restart from 0 needs both
            // Zero and Start.
            if (this.activated)
                this.time += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        /// <summary>
        /// Gibt die aktuelle Zeit zurueck
        /// </summary>
        /// <returns></returns>
        public float GetTime()
        {
            return this.time;
        }

        /// <summary>
        /// Zeit wird an position gezeichnet
        /// </summary>
        /// <param name="position"></param>
        /// <param name="spriteBatch"></param>
        public void Draw(Vector2 position, SpriteBatch spriteBatch)
        {
            // Draws the raw float seconds without formatting, for example 12.34567.
            spriteBatch.DrawString(GameHud.Font, this.time.ToString(), position, Color.Red);
        }

        /// <summary>
        /// Updatet alle Zeiten
        /// </summary>
        /// <param name="gameTime"></param>
        public static void UpdateTimers(GameTime gameTime)
        {
            // Runs backwards over the shared list.
            for (int i = timers.Count - 1; i >= 0; i--)
            {
                timers[i].Update(gameTime);
            }
        }
    }
}
