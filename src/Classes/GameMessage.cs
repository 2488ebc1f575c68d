/*
 * Invisible trigger zone that shows text above the character while the character touches it.
 * OnCollision sets the visible flag and places the text. Each Update grows the scale toward 1 and
 * clears the flag, so the text stays up only while collisions keep arriving and otherwise shrinks
 * back to 0.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class GameMessage : GameNode
    {
        string message;
        float scale;
        Color color;

        bool isVisible;

        SpriteFont font;
        Vector2 fontPosition;
        Vector2 origin;

        public String Message
        {
            get { return message; }
            set { message = value; }
        }


        public GameMessage(SpriteSheet spriteSheet, Vector2 position, float width, float height, string message, SpriteFont font)
            : base(spriteSheet, position, width, height,false)
        {
            // Underscores become spaces, so a message can be stored as one token without spaces.
            this.message = message.Replace('_',' ');
            this.font = font;
            this.isVisible = false;

            // The origin is measured once, on the converted text; setting Message later leaves it
            // centered on the old size.
            origin = this.font.MeasureString(this.message) / 2;
            GameObjects.Add(this);
        }


        public override void Update(GameTime gameTime)
        {
            if (isVisible)
            {
                // Grows by 0.1 per update, so from 0 it reaches full size after 10 updates of
                // contact.
                scale += 0.1f;
                if (scale > 1.0f)
                    scale = 1.0f;
                isVisible = false;
            }
            else
            {
                scale -= 0.1f;
                if (scale <= 0.0f)
                {
                    scale = 0f;
                }
            }
            base.Update(gameTime);
        }

        public override void OnCollision(Character character)
        {
            isVisible = true;
            fontPosition = character.Position;
            // Lifted above the character's center by half the character's height plus a quarter of
            // the text height.
            fontPosition -= new Vector2(0, origin.Y / 2 + character.Height/2);
            base.OnCollision(character);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

                spriteBatch.DrawString(font, message, fontPosition, Color.LightGreen, 0, origin,scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Left empty, so drawing with an offset shows nothing for this node.
        /// </summary>
        public override void DrawOffset(SpriteBatch spriteBatch, Vector2 offset)
        {
        }




    }
}
