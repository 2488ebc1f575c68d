/*
 * A MainMenu that draws one picture at its sliding offset instead of an item list, and keeps the
 * slide it inherits from MainMenu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class PictureMenu : MainMenu
    {
        private Sprite picture;

        public PictureMenu(SpriteSheet spriteSheet, Vector2 position, Vector2 positionOutside, float height)
            : base(spriteSheet, position, positionOutside, height)
        {
            picture = new Sprite(spriteSheet);
        }

        /// <summary>
        /// Hides MainMenu.AddItem only for calls made through a PictureMenu reference; through a
        /// MainMenu reference the base still adds items.
        /// </summary>
        public void AddItem(SpriteSheet spriteSheet, NotifyHandler action)
        {            
        }
        
        public override void Update(GameTime gameTime)
        {            
            base.Update(gameTime);
        }

        public override void ChangePosition()
        {
            base.ChangePosition();
        }

        public override void Draw(SpriteBatch spriteBatch, int alpha)
        {            
            // alpha is not used here, and activation is not checked.
            picture.Draw(spriteBatch, position + offset, 0f, SpriteEffects.None, Color.White);
        }

        public void Notify()
        {
        }
    }
}
