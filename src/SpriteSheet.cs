using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies
{
    /// <summary>
    /// A texture cut into TilesX by TilesY equal frames. Every sheet is kept in one list, so Game1
    /// can load all the textures at once after Config has made the sheets.
    /// </summary>
    class SpriteSheet
    {
        private static List<SpriteSheet> sheets = new List<SpriteSheet>();

        private string path;
        private Texture2D texture;
        private int tilesX;
        private int tilesY;
        private double frameInterval;
        private int frameCount;

        public Texture2D Texture
        {
            get { return this.texture; }
        }
        public int TilesX
        {
            get { return this.tilesX; }
        }
        public int TileWidth
        {
            get { return this.texture.Width / this.tilesX; }
        }
        public int TileHeight
        {
            get { return this.texture.Height / this.tilesY; }
        }
        /// <summary>
        /// Seconds each frame is shown.
        /// </summary>
        public double FrameInterval
        {
            get { return this.frameInterval; }
        }
        public int FrameCount
        {
            get { return this.frameCount; }
        }

        public SpriteSheet(string path, int tilesX, int tilesY, double framesPerSecond, int frameCount)
        {
            this.path = path;
            this.tilesX = tilesX;
            this.tilesY = tilesY;
            this.frameInterval = 1.0 / framesPerSecond;
            this.frameCount = frameCount;
            sheets.Add(this);
        }

        /// <summary>
        /// Loads every sheet's texture from Content/(path).png; "Textures\\Star" is read from
        /// Content/Textures/Star.png.
        /// </summary>
        public static void LoadTextures(GraphicsDevice graphicsDevice)
        {
            foreach (SpriteSheet sheet in sheets)
            {
                using (Stream stream = TitleContainer.OpenStream(Path.Combine("Content", sheet.path.Replace('\\', '/') + ".png")))
                {
                    sheet.texture = Texture2D.FromStream(graphicsDevice, stream);
                }
            }
        }
    }
}
