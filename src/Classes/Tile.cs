/*
 * A grid tile that, when built, records the angles of its four corners as seen from its centre.
 * Character.checkCollision compares the angle towards the character with these to choose which
 * face was hit.
 */
using System;
using System.Collections.Generic;
using AHardGameWithoutZombies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    class Tile : GameNode
    {
        public static Tile PlaceTile()
        {
            return null;
        }

        private float[] cornerMarkers;
		public float[] CornerMarkers
		{
            get { return this.cornerMarkers; }
		}
		public Tile(SpriteSheet spriteSheet, Vector2 position, float width, float height)
			: base(spriteSheet, position, width, height, false)
		{
            Vector2[] corners = new Vector2[4];
            corners[0] = new Vector2(this.Position.X - this.Origin.X, this.Position.Y - this.Origin.Y);
            corners[1] = new Vector2(this.Position.X + this.Origin.X, this.Position.Y - this.Origin.Y);
            corners[2] = new Vector2(this.Position.X + this.Origin.X, this.Position.Y + this.Origin.Y);
            corners[3] = new Vector2(this.Position.X - this.Origin.X, this.Position.Y + this.Origin.Y);

			this.cornerMarkers = new float[4];
			for (int i = 0; i < cornerMarkers.Length; i++)
			{
				Vector2 normalize = Vector2.Normalize(corners[i] - this.Position);
				// Adding π maps each angle into (0, 2π]. With y growing downward and equal Origin
				// components, the markers for top-left, top-right, bottom-right and bottom-left
				// are π/4, 3π/4, 5π/4 and 7π/4, ascending as checkCollision's range tests need.
				this.cornerMarkers[i] = (float)Math.Atan2(normalize.Y, normalize.X) + MathHelper.Pi;
			}
            Nodes.Remove(this);
		}
	}
}
