using AHardGameWithoutZombies.Classes;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AHardGameWithoutZombies.Classes
{
    /// <summary>
    /// Base for everything in the world; all instances share one static list and one static zoom
    /// factor.
    /// </summary>
    class Node
    {
        // Static because we only need this for the menus
        static Vector2 offset = Vector2.Zero;

        /// <summary>
        /// Static because gameplay level are zoomed, epic!
        /// </summary>
        static float zoom = 1.0f;

        static List<Node> nodes = new List<Node>();

        // Protected = Derived class can also use this
        protected Vector2 position;
        private float width;
        private float height;
        private bool removable;

        #region Getters and Setters
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public float Width
        {
            get { return width; }
            set { width = value; }
        }
        public float Height
        {
            get { return height; }
            set { height = value; }
        }
        public bool Removable 
        {
            get { return removable; }
            set { removable = value; }
        }
        public Rectangle Bounds
        {
            get
            {
                // Position is the centre, so the rectangle starts half a width and height up-left;
                // for example a node at (100,60) with size 40x20 gives (80,50,40,20).
                return new Rectangle((int)(Position.X - width / 2), (int)(Position.Y - height / 2), (int)width, (int)height);
            }
        }
        public Vector2 Origin
        {
            get { return new Vector2(width / 2, height / 2); }
        }
        public static float Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }
        public static List<Node> Nodes
        {
            get { return nodes; }
        }
        #endregion
        
        public Node(Vector2 position, float width, float height, bool removable)
        {
            this.position = position;
            this.width = width;
            this.height = height;
            this.removable = removable;
            // Every node registers itself in the shared list on construction; removal is only
            // through DeleteAllNodes or direct removal from Nodes.
            nodes.Add(this);
        }
        public virtual void Update(GameTime gameTime)
        {
        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }
        // Draws with an offset, used in the menus
        public virtual void DrawOffset(SpriteBatch spriteBatch, Vector2 offset)
        {
        }
        public virtual void OnCollision(Character character)
        {
        }

        /// <summary>
        /// Update all nodes in the game, which creates the game world
        /// </summary>
        /// <param name="gameTime"></param>
        public static void UpdateAllNodes(GameTime gameTime)
        {
            Node lastNode = null;
            // Updated backwards, as nodes may remove themselves
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                // An Update call can remove several nodes at once; this clamps i back into range
                // so nodes[i] never goes past the end.
                if (i > nodes.Count - 1)
                    i = nodes.Count - 1;
                Node node = nodes[i];

                // After a removal the clamped index can land on the node just updated again, so a
                // repeated reference is skipped instead of updated twice in one frame.
                if (node != lastNode)
                    nodes[i].Update(gameTime);
                lastNode = node;
            }
        }

        /// <summary>
        /// Draw 'em all
        /// </summary>
        /// <param name="spriteBatch"></param>
        public static void DrawAllNodes(SpriteBatch spriteBatch)
        {
            // Draw order follows list order, so nodes added later are drawn on top.
            foreach (Node node in nodes)
            {
                node.Draw(spriteBatch);
            }
        }
        /// <summary>
        /// Used for the menu
        /// </summary>
        /// <param name="spriteBatch"></param>
        public static void DrawAllNodesOffset(SpriteBatch spriteBatch, Vector2 offset)
        {
            foreach (Node node in nodes)
            {
                node.DrawOffset(spriteBatch, offset);
            }
        }

        public static void DeleteAllNodes()
        {
            // Runs backwards, as nodes are removed on the way.
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                Node node = nodes[i];
                // Only removable nodes are dropped, so non-removable nodes stay in the list across
                // level restarts.
                if (node.removable)
                    nodes.Remove(node);
            }
        }
    }
}
