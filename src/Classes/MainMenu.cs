/*
 * A vertical list menu that slides between a resting and a hidden position. Items are laid out 50
 * pixels apart from a zero position and drawn at offset, which Update eases with SmoothStep while
 * a slide is running; ChangePosition swaps the two positions to start a slide. The marker follows
 * the current row, Click runs that row's action with a sound, and subclasses replace navigation,
 * clicking and drawing through the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class MainMenu
    {
        protected Cue           cue;
        protected MenuMarker    marker;
        protected Vector2       position;
        protected Vector2       positionInside;
        protected Vector2       positionOutside;
        protected Vector2       offset;
        protected bool          activated;
        protected int           currentRow;
        protected int           currentColumn;
        protected float         slideTime;
        protected float         slideDuration;

        private List<MainMenuItem> items = new List<MainMenuItem>();
        /// <summary>
        /// Null when there are no items; ChangeRow and Click check the count or null first.
        /// </summary>
        private MainMenuItem CurrentItem
        {
            get { if (items.Count != 0) return items[currentRow]; else return null; }
        }

        /// <summary>
        /// Write-only; this class's Draw ignores it, while LevelMenu's Draw checks it.
        /// </summary>
        public bool Activated
        {
            set { activated = value; }
        }

        /// <summary>
        /// The position argument becomes the resting position and the starting offset, while
        /// this.position is zeroed so item layout is relative; a slideTime of 0 means no slide runs
        /// until ChangePosition.
        /// </summary>
        public MainMenu(SpriteSheet spriteSheet, Vector2 position, Vector2 positionOutside, float height)
        {
            marker          = new MenuMarker(spriteSheet, position, height);
            this.position   = Vector2.Zero;
            this.positionInside     = position;
            this.positionOutside    = positionOutside;
            activated       = false;
            // slideDuration is in seconds and slideTime is the time remaining in the current slide.
            slideDuration   = 1.5f; slideTime = 0.0f;
            offset = positionInside;
            marker.Update(new GameTime());
        }

        /// <summary>
        /// The new item goes 50 pixels below the previous one; ChangeRow(0) places the marker again
        /// and, since the row is in range, plays the switch sound.
        /// </summary>
        public void AddItem(SpriteSheet spriteSheet, NotifyHandler action)
        {
            items.Add(new MainMenuItem(position + new Vector2(0, 50.0f * items.Count),
                                       spriteSheet, action));
            ChangeRow(0);
        }

        public virtual void Update(GameTime gameTime)
        {
            slideTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (slideTime <= 0) slideTime = 0.0f;
            else
            {
                // slideTime counts down from slideDuration, so their ratio falls from 1 to 0 and the
                // menu ends at positionInside. That is why ChangePosition swaps the two positions first.
                offset = Vector2.SmoothStep(positionInside, positionOutside, slideTime / slideDuration);
            }
            marker.Update(gameTime);
        }

        public virtual void ChangePosition()
        {
            Vector2 temp = positionInside;
            positionInside = positionOutside;
            positionOutside = temp;
            // Restarting the countdown at slideDuration begins a fresh slide toward the newly swapped
            // inside position.
            slideTime = slideDuration;
        }

        /// <summary>
        /// Needs at least one item, as CurrentItem is null on an empty list.
        /// </summary>
        public void ResetMenu()
        {
            currentRow = 0;
            marker.Change(CurrentItem.Position, CurrentItem.Width);
        }
        
        /// <summary>
        /// Clamps instead of wrapping, and the switch sound plays only when no clamping was needed:
        /// with 3 items at row 2, amount +1 gives 3, which is clamped to 2 with no sound.
        /// </summary>
        public virtual void ChangeRow(int amount)
        {
            if (items.Count != 0)
            {
                currentRow += amount;
                if (currentRow < 0)
                    currentRow = 0;
                else
                    if (currentRow >= items.Count)
                        currentRow = items.Count - 1;
                    else
                    {
                        cue = SoundEngine.GetCue(Config.MenuSwitchSound);
                        cue.Play();
                    }
                if (marker != null) marker.Change(CurrentItem.Position, CurrentItem.Width);
            }
        }

        /// <summary>
        /// A list has no columns; LevelMenu overrides this.
        /// </summary>
        public virtual void ChangeColumn(int amount)
        {
        }

        public virtual void Click()
        {
            if (CurrentItem != null)
            {
                CurrentItem.Click();
                cue = SoundEngine.GetCue(Config.MenuClickSound);
                cue.Play();
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch, int alpha)
        {
            marker.Draw(spriteBatch, offset, alpha);
            foreach (MainMenuItem item in items)
            {
                item.Draw(spriteBatch, offset, alpha);
            }
        }

        public void Notify()
        {
        }
    }
}
