using AHardGameWithoutZombies.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class GameNode : Node
    {

        private const int ALPHA_THRESHOLD = 48;

        static List<GameNode> gameObjects = new List<GameNode>();

        protected Sprite sprite;
        protected Vector2 velocity;
        protected bool dangerous;
        protected Color color;
        
        public bool Dangerous
        {
            get { return dangerous; }
            set { dangerous = value; }
        }

        public static List<GameNode> GameObjects
        {
            get { return gameObjects; }
        }

        public GameNode(SpriteSheet spriteSheet, Vector2 position, float width, float height, bool dangerous)
            : base(position, width, height, true)
        {
            sprite = new Sprite(spriteSheet);
            this.dangerous = dangerous;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (dangerous)
                color = Config.GameNodeDangerousColor;
            else
                color = Config.GameNodeNotDangerousColor;
            // Bounds are scaled by the shared zoom, so a zoom of 0.5 set for the menu also shrinks
            // gameplay drawing until it is reset.
            Rectangle bounds = new Rectangle((int)(Bounds.X * Node.Zoom), (int)(Bounds.Y * Node.Zoom), (int)(Bounds.Width * Node.Zoom), (int)(Bounds.Height * Node.Zoom));
            sprite.Draw(spriteBatch, bounds, SpriteEffects.None, color);
        }
        public override void DrawOffset(SpriteBatch spriteBatch, Vector2 offset)
        {
            if (dangerous)
                color = Config.GameNodeDangerousColor;
            else
                color = Config.GameNodeNotDangerousColor;
            Rectangle bounds = new Rectangle((int)(Bounds.X * Node.Zoom + offset.X), (int)(Bounds.Y * Node.Zoom + offset.Y), (int)(Bounds.Width * Node.Zoom), (int)(Bounds.Height * Node.Zoom));
            sprite.Draw(spriteBatch, bounds, SpriteEffects.None, color);
        }
        public override void Update(GameTime gameTime)
        {
            // Velocity is added once per Update call, in pixels per frame, not per second.
            position += velocity;
            sprite.Update(gameTime);
        }

        /// <summary>
        /// Get the bounds of the object, subtracting its position. The physics and such is calculated with the center of the object as "anchor point"
        /// </summary>
        public Rectangle BoundsCollision
        {
            get
            {
                // Collision uses the sprite size and origin, not the node's width and height, so
                // it matches the pixels being tested.
                return new Rectangle((int)Position.X - (int)sprite.Origin.X, (int)Position.Y - (int)sprite.Origin.Y, sprite.Width, sprite.Height);
            }
        }
        /// <summary>
        /// Normalizes the bounds of two objects, as we are trying to caclculate the intersecting pixels
        /// </summary>
        public Rectangle NormalizeBounds(Rectangle rect)
        {
            // World rectangle minus the top-left of the sprite gives a local offset, then adding
            // FrameBounds moves it into the current frame; for example Position (100,100), Origin
            // (16,16), frame at (64,0) maps world (90,95) to texel (70,11).
            return new Rectangle(rect.X - (int)Position.X + sprite.FrameBounds.X + (int)sprite.Origin.X, rect.Y - (int)Position.Y + sprite.FrameBounds.Y + (int)sprite.Origin.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Get the intersecting bounds of two objects
        /// </summary>
        public static Rectangle Intersect(Rectangle boundsA, Rectangle boundsB)
        {
            // Calculate edge position
            int left = Math.Max(boundsA.Left, boundsB.Left);
            int top = Math.Max(boundsA.Top, boundsB.Top);
            int right = Math.Min(boundsA.Right, boundsB.Right);
            int bottom = Math.Min(boundsA.Bottom, boundsB.Bottom);

            // Calculate dimensions
            int width = right - left;
            int height = bottom - top;

            // Edge-touching or separate rectangles give zero or negative size and count as no
            // intersection.
            if (width > 0 && height > 0)
                return new Rectangle(left, top, width, height);
            else
                return Rectangle.Empty;
        }

        /// <summary>
        /// Pixel-perfect collision check between two nodes
        /// </summary>
        public static bool CheckCollision(GameNode nodeA, GameNode nodeB)
        {
            // Get intersect
            Rectangle boundsIntersect = Intersect(nodeA.BoundsCollision, nodeB.BoundsCollision);
            // Rectangle.Empty marks "no overlap", so no texture data is read for objects whose
            // boxes do not touch.
            if (boundsIntersect == Rectangle.Empty)
                return false;
            else
            {
                // Both arrays hold the same overlap area, so index i refers to the same screen
                // pixel in each sprite.
                int amount = boundsIntersect.Width * boundsIntersect.Height;
                Color[] map_a = new Color[amount];
                Color[] map_b = new Color[amount];
                // Extract color data from textures
                nodeA.sprite.Texture.GetData(0, nodeA.NormalizeBounds(boundsIntersect), map_a, 0, amount);
                nodeB.sprite.Texture.GetData(0, nodeB.NormalizeBounds(boundsIntersect), map_b, 0, amount);
                // Check for alpha overlapping
                for (int i = 0; i < amount; i++)
                {
                    //Checking the alpha value is different. Try 0 for instant collision.
                    if ((map_a[i].A > ALPHA_THRESHOLD) && (map_b[i].A > ALPHA_THRESHOLD))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// GraphicsDevice is no longer visible in XNA 4.0, until now!
        /// </summary>
        public static GraphicsDevice GraphicsDevice;

    }
}
