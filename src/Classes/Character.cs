/*
 * The player character. In the playing state each Update takes one of three branches: the
 * grow-then-advance sequence after the level is finished, normal play, or the falling, spinning
 * body after death. Normal play runs the animation choice, doJump, game-object collisions, tile
 * collisions against LevelManager.CurrentLevel, then gravity and the base update. Move and Jump
 * only record input, and Update clears both horizontal velocity and the jump flag, so they must be
 * called again every frame while input is held.
 */
using System;
using System.Linq;
using AHardGameWithoutZombies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AHardGameWithoutZombies.Classes
{
    class Character : GameNode
    {
        /// <summary>
        /// Counts deaths over all characters and levels. Kill adds one per death because of its
        /// dead guard, and NumberDeaths lets outside code read or reset it.
        /// </summary>
        private static int numberDeaths;

        // SOUND
        private Cue jump1;
        private Cue jump2;
        private Cue deadSound;

        private Sprite walkAnimation;
        private Sprite standAnimation;
        private Sprite jumpAnimation;

        private bool isOnGround;
        private bool landed;
        /// <summary>
        /// Set when a double jump ends, by timeout or by release, and cleared only by ResetJump, so
        /// one double jump is allowed per stay in the air.
        /// </summary>
        private bool hadDoubleJumped;
        private bool isHooked;

        /// <summary>
        /// isJumping is set by Jump and cleared at the end of doJump. wasJumping holds the previous
        /// frame's value, so a rise only starts on the frame the button goes down.
        /// </summary>
        private bool isJumping;
        private bool wasJumping;
        private bool isDoubleJumping;
        private bool wasDoubleJumping;

        /// <summary>
        /// Cleared before the game-object pass. If an object's OnCollision calls ResetJump, the
        /// tile pass that follows keeps isOnGround true instead of clearing it.
        /// </summary>
        private bool collisionSolid;
        private bool dead;
        private bool levelComplete;
        private SpriteEffects effect;

        private float doubleJumpTime;
        private float maxDoubleJumpTime;
        private float jumpTime;
        private float maxJumpTime;

        private bool buttonReleased;

        private float rotationTime;
        private float rotationMaxTime;
        private float rotation;
        private float maxRotation;

        private float verticalSpeed;

        // Size effect
        private float scale;
        /// <summary>
        /// After LevelComplete the drawn size grows from startScale to scaleSize over scaleMaxTime
        /// seconds. With the constructor's 1, 20 and 2, half a second in gives 1 + 19 times 0.25 =
        /// 5.75.
        /// </summary>
        private float startScale;
        private float scaleSize;
        private float scaleTime;
        private float scaleMaxTime;

        private float stop;
        private float stopTime;

        // Partikel Emitter
        private ParticleEmitter emitterSprint;
        private ParticleEmitter emitterBlood;
        private ParticleEmitter jumpLand;

        public static int NumberDeaths
        {
            get { return Character.numberDeaths; }
            set { Character.numberDeaths = value; }
        }
        public bool IsOnGround
        {
            set { this.isOnGround = value; }
        }
        public bool WasJumping
        {
            set { this.wasJumping = value; }
        }
        public Vector2 Velocity
        {
            get { return this.velocity; }
            set { this.velocity = value; }
        }

        public static void Initialize()
        {
        }

        /// <summary>
        /// Adds the character to GameObjects, so its own item scan meets it and skips it by
        /// reference. The emitter positions set here are overwritten before each Create.
        /// </summary>
        public Character(SpriteSheet spriteSheet, Vector2 position, float width, float height)
            : base(spriteSheet, position, width, height, false)
        {
            // Particle Emitter
            this.emitterSprint = new ParticleEmitter(Config.ParticleSmoke, new Vector2(200, 200), new Vector2(200, 200), new Vector2(0, -1), new Vector2(0, -1),
                            Vector2.Zero, Vector2.Zero, 0.2f, 0.7f, 0.4f, 0.6f, 0.05f, 0.1f, 0.04f, 0.2f, 255f, 0.1f, 0.1f, 0.2f, 0.3f, 0.001f, 0.002f, Color.Black, Color.White);
            this.jumpLand = new ParticleEmitter(Config.ParticleSmoke, new Vector2(200, 200), new Vector2(200, 200), new Vector2(1, 0), new Vector2(-1, 0),
                            Vector2.Zero, Vector2.Zero, 2f, 2f, 0.3f, 0.4f, 0.04f, 0.05f, 0.1f, 0.2f, 255f, 0.1f, 0.1f, 0.2f, 0.3f, 0.001f, 0.002f, Color.Black, Color.White);

            this.emitterBlood = new ParticleEmitter(Config.ParticleSmoke, this.position, this.position, new Vector2(0, -1), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(1, 0),
                            0, 2, 1, 2, 0.05f, 0.1f, 0.05f, 0.03f, 255, 0.3f, 0.5f, 0.2f, 0.3f, 0.09f, 0.1f, Color.Red, Color.DarkRed);

            // LOAD
            this.standAnimation = new Sprite(Config.CharacterSpriteSheet);
            this.walkAnimation = new Sprite(Config.CharacterWalkSpriteSheet);
            this.jumpAnimation = new Sprite(Config.CharacterJumpSpriteSheet);
            this.maxJumpTime = Config.CharacterMaxJumpTime;
            this.maxDoubleJumpTime = Config.CharacterMaxDoubleJumpTime;

            this.maxRotation = Config.CharacterMaxRotation;
            this.rotationMaxTime = Config.CharacterRotationTime;
            this.rotationTime = this.rotationMaxTime;

            // Size effect
            this.scale = 1;
            this.startScale = 1;
            this.scaleMaxTime = 2;
            this.scaleTime = this.scaleMaxTime;
            this.scaleSize = 20;

            this.stopTime = 0.4f;
            this.stop = this.stopTime;

            this.collisionSolid = false;
            this.levelComplete = false;

            Character.GameObjects.Add(this);

            // SOUND
            this.jump1 = SoundEngine.GetCue(Config.MenuJump1Sound);
            this.jump2 = SoundEngine.GetCue(Config.MenuJump2Sound);
            this.deadSound = SoundEngine.GetCue(Config.MenuDeadSound);
        }

        public void Kill()
        {
            // The guard makes repeated hits, such as several spikes in one frame, count as one
            // death and spray blood once.
            if (!this.dead)
            {
                if (this.deadSound.IsPlaying) this.deadSound = SoundEngine.GetCue(Config.MenuDeadSound);

                this.deadSound.Play();
                Character.numberDeaths++;
                Game1.characterState = CharacterState.dead;
                LevelManager.StopTimer();
                this.dead = true;
                this.verticalSpeed = -Config.CharacterVerticalSpeed;
                this.emitterBlood.Position = this.position;
                this.emitterBlood.Create(100);
            }
        }
        public void Born()
        {
            Game1.characterState = CharacterState.alive;
            this.dead = false;
        }

        public override void Update(GameTime gameTime)
        {
            if (Game1.gameState == GameState.playing)
            {
                // The level timer is started on frames with horizontal movement or upward
                // velocity, so it does not start while the character just stands.
                if (this.velocity.X != 0 || this.velocity.Y < 0)
                    LevelManager.StartTimer();

                // Particle Emitter
                this.emitterSprint.Position = this.position + new Vector2(0, this.Height / 2);

                // Finished is checked before dead, so once the goal is reached a later kill does
                // not change the branch taken.
                if (this.levelComplete)
                {
                    this.scaleTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (this.scaleTime < 0) this.scaleTime = 0;
                    this.scale = MathHelper.Lerp(this.startScale, this.scaleSize, 1 - this.scaleTime / this.scaleMaxTime);

                    if (this.scaleTime <= 0)
                    {
                        // The wait only counts down once growth is done. While stopTime is below
                        // zero, every update calls GotoNextLevel.
                        this.stopTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (this.stopTime < 0)
                            LevelManager.GotoNextLevel();
                    }
                }

                else if (!this.dead)
                {

                    // Movement
                    if (this.velocity.X != 0)
                    {
                        // Any horizontal speed shows walking. Smoke is added only on the ground,
                        // at a speed of at least CharacterSprintSpeed plus CharacterSpeed less a
                        // 0.2 tolerance.
                        this.sprite = this.walkAnimation;
                        // Particle Emitter
                        if (this.isOnGround && Math.Abs(this.velocity.X) >= Config.CharacterSprintSpeed + Config.CharacterSpeed - 0.2f)
                            this.emitterSprint.Create(30);
                    }
                    else
                        this.sprite = this.standAnimation;
                    if (!this.isOnGround)
                        this.sprite = this.jumpAnimation;


                    // Jumping
                    this.doJump(gameTime);

                    // Game objects are tested before tiles, so a handler's ResetJump can keep the
                    // character grounded. Both passes predict from this frame's velocity, before
                    // gravity is added.
                    this.collisionSolid = false;
                    this.CheckGameItemCollision();
                    this.checkCollision();

                    // Adding gravity after the tile pass leaves a standing character a small
                    // downward speed. Math.Ceiling in the predictions turns it into at least one
                    // pixel, so the floor tile keeps intersecting and the landing repeats each
                    // frame.
                    this.velocity += new Vector2(0, Config.CharacterGravity / 1.5f);

                    base.Update(gameTime);
                }

                else if (this.dead)
                {
                    // The body moves by verticalSpeed alone, with no tile pass, so it falls
                    // through the level.
                    this.verticalSpeed += Config.CharacterGravity;
                    this.position += new Vector2(0, this.verticalSpeed);

                    if (this.rotationTime > 0)
                    {
                        this.rotationTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        this.rotation = -MathHelper.Lerp(0, this.maxRotation,
                            1 - this.rotationTime / this.rotationMaxTime);
                    }
                }
                // Horizontal velocity is wiped after every playing update, so movement lasts only
                // while Move keeps being called.
                this.velocity.X = 0;

                if (this.velocity.Y >= Config.PlayerMaxVelocityY)
                    this.velocity.Y = Config.PlayerMaxVelocityY;
            }
        }

        private void CheckGameItemCollision()
        {
            Rectangle futureBounds = new Rectangle((int)(this.Bounds.X + this.Velocity.X),
                (int)(this.Bounds.Y + System.Math.Ceiling(Velocity.Y)), this.Bounds.Width, this.Bounds.Height);

            for (int i = GameNode.GameObjects.Count - 1; i >= 0; i--)
            {
                // If handlers have shrunk the list past i, i is pulled back to the last valid
                // index instead of running out of range.
                if (i > GameObjects.Count - 1)
                    i = GameObjects.Count - 1;

                GameNode gn = GameObjects[i];
                if (futureBounds.Intersects(gn.Bounds) && gn != this)
                {
                    gn.OnCollision(this);
                }
            }
        }

        public void LevelComplete()
        {
            this.levelComplete = true;

            LevelManager.StopTimer();
            LevelManager.LevelComplete();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Position and size follow Node.Zoom, and the size also follows scale, so at the end
            // of the growth the sprite is drawn twenty times as large.
            Rectangle zoomedBounds = new Rectangle((int)(this.Bounds.X * Node.Zoom),
                            (int)(this.Bounds.Y * Node.Zoom), (int)(this.Bounds.Width * Node.Zoom * this.scale), (int)(this.Bounds.Height * Node.Zoom * this.scale));

            this.sprite.Draw(spriteBatch, zoomedBounds,
                this.rotation, this.effect, Color.White);
        }

        public void Move(Vector2 velocity)
        {
            this.velocity = new Vector2(velocity.X, this.velocity.Y);
            // A positive X faces right unflipped; a zero or negative X flips the sprite.
            if (velocity.X > 0)
                this.effect = SpriteEffects.None;
            else
                this.effect = SpriteEffects.FlipHorizontally;
        }

        public void Jump()
        {
            this.isJumping = true;
        }

        /// <summary>
        /// Runs a variable-height jump plus one double jump. A rise starts on the frame the button
        /// goes down, on the ground for the first and in the air for the second, and lasts while
        /// the button stays held, up to its max time. Upward speed is CharacterJumpPower times
        /// elapsed over max, raised to CharacterJumpControlPower; halfway through a rise the factor
        /// is 0.5 raised to that power.
        /// </summary>
        private void doJump(GameTime gameTime)
        {
            if (this.isJumping)
            {
                // No hook!
                if ((!this.wasJumping && this.isOnGround) || this.jumpTime > 0f)
                {
                    this.landed = false;
                    this.jumpTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // On the take-off frame isOnGround is still true, so the sound starts from the
                    // next held frame. A finished cue is replaced with a fresh one and played
                    // again.
                    if (!this.isOnGround)
                    {
                        if (!this.jump1.IsPlaying || jump1.IsStopped)
                        {
                            this.jump1 = SoundEngine.GetCue(Config.MenuJump1Sound);
                            this.jump1.Play();
                        }
                    }
                }

                // Reaching maxJumpTime resets jumpTime to zero, which ends the rise. It cannot
                // restart until a new press on the ground.
                if (0f < this.jumpTime && this.jumpTime < this.maxJumpTime)
                {
                    this.velocity.Y = -(Config.CharacterJumpPower *
                        (float)Math.Pow(this.jumpTime / this.maxJumpTime, Config.CharacterJumpControlPower));
                }
                else
                {
                    // Timed out of jump, stop!
                    this.jumpTime = 0f;
                }

                // Double Jump only after normal jump
                if ((!this.hadDoubleJumped && !this.wasJumping && !this.isOnGround && this.jumpTime == 0f) || this.doubleJumpTime > 0f)
                {
                    // A second rise needs a fresh press while airborne and the double jump unused,
                    // so walking off a ledge also allows one. Once started, a doubleJumpTime above
                    // zero keeps it going while held.
                    this.doubleJumpTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (!this.hadDoubleJumped)
                    {
                        if (!this.jump2.IsPlaying || jump2.IsStopped)
                        {
                            this.jump2 = SoundEngine.GetCue(Config.MenuJump2Sound);
                            this.jump2.Play();
                        }
                    }
                }

                // The second rise uses the same curve from zero, so its upward speed starts low
                // again rather than carrying on from the first jump.
                if (0f < this.doubleJumpTime && this.doubleJumpTime < this.maxDoubleJumpTime)
                {
                    this.velocity.Y = -(Config.CharacterJumpPower *
                        (float)Math.Pow(this.doubleJumpTime / this.maxDoubleJumpTime, Config.CharacterJumpControlPower));
                }
                else
                {
                    // Timed out of jump, stop!
                    if (this.doubleJumpTime > 0)
                        this.hadDoubleJumped = true;

                    this.doubleJumpTime = 0f;
                }
            }
            else
            {
                // Jump button released, stop!
                this.jumpTime = 0f;

                if (this.doubleJumpTime > 0)
                    this.hadDoubleJumped = true;

                this.doubleJumpTime = 0f;
            }

            // Saving this frame's press before clearing it gives the next call its press-edge
            // test.
            this.wasJumping = this.isJumping;
            this.wasDoubleJumping = this.isDoubleJumping;
            this.isDoubleJumping = false;
            this.isJumping = false;
        }
        /// <summary>
        /// Called on each landing to restore the grounded state and the double jump. collisionSolid
        /// stops a tile pass later in the same update from clearing isOnGround.
        /// </summary>
        public void ResetJump()
        {
            this.isOnGround = true;
            this.hadDoubleJumped = false;
            this.collisionSolid = true;
        }

        /// <summary>
        /// Pushes the character out of the tiles around its predicted position. For each
        /// intersecting tile, the angle from the tile's centre to the character picks a face:
        /// between CornerMarkers 0 and 1 the top, 1 and 2 the right, 2 and 3 the bottom, otherwise
        /// the left. A face only pushes when the neighbouring cell on that side is empty, so faces
        /// shared by two tiles never push.
        /// </summary>
        private void checkCollision()
        {
            if (!this.collisionSolid)
                this.isOnGround = false;

            Level level = LevelManager.CurrentLevel;
            Tile[,] tilemap = level.TileMap;


            // Tiles the character might collide with
            int tileX = (int)((this.Position.X + this.velocity.X) / Config.TileWidth);
            int tileY = (int)((this.Position.Y + this.velocity.Y) / Config.TileHeight);

            float gravity = 0;
            if (this.velocity.Y == 0)
                gravity = Config.CharacterGravity / 1.5f;

            Rectangle futureBounds = new Rectangle((int)(this.Bounds.X + this.velocity.X),
                (int)(this.Bounds.Y + System.Math.Ceiling(this.velocity.Y)), this.Bounds.Width, this.Bounds.Height);

            // The clamps keep the 4 by 4 window, rows tileY - 2 to tileY + 1 and likewise for
            // columns, inside the array, whose first index is the row. With 20 rows and tileY at
            // 25, tileY becomes 17 and rows 15 to 18 are checked.
            if (tileX <= 1)
                tileX = 2;

            if (tileY <= 1)
                tileY = 2;

            if (tileX >= level.TileMap.GetLength(1) - 1)
                tileX = level.TileMap.GetLength(1) - 3;

            if (tileY >= level.TileMap.GetLength(0) - 1)
                tileY = level.TileMap.GetLength(0) - 3;


            for (int i = tileY - 2; i < tileY + 2; i++)
                for (int j = tileX - 2; j< tileX + 2; j++)
                {
                    Tile t = tilemap[i, j];
                    if (t == null)
                        continue;

                    if (futureBounds.Intersects(t.Bounds))
                    {
                        // Spikes get OnCollision but never push, so they cannot be stood on.
                        if (t as TileSpike != null)
                        {
                            t.OnCollision(this);
                            continue;
                        }

                        // Adding π moves the angle into (0, 2π], the range of the corner markers.
                        // With y growing downward, above is π/2, right is π, below is 3π/2 and
                        // left is 2π. Equal centres give a NaN angle, which fails every test and
                        // ends in the left branch.
                        Vector2 normalize = Vector2.Normalize(this.position - t.Position);
                        float angle = (float)Math.Atan2(normalize.Y, normalize.X) + MathHelper.Pi;
                        if (angle >= t.CornerMarkers[0] && angle <= t.CornerMarkers[1])
                        {
                            if (tilemap[Math.Max(i - 1, 0), j] == null)
                            {
                                float landingSpeed = this.velocity.Y;
                                this.velocity.Y = 0;
                                this.position.Y = t.Position.Y - t.Height / 2 - this.Height / 2;

                                if (landingSpeed >= Config.CharacterJumpParticle)
                                {
                                    // Particles
                                    jumpLand.Position = position + new Vector2(0, Height / 2);
                                    jumpLand.Create(100);
                                }

                                this.ResetJump();
                            }
                        }
                        else if (angle > t.CornerMarkers[1] && angle < t.CornerMarkers[2])
                        {
                            // The character is pushed out to the right only if the cell to its
                            // right is empty; the next two branches do the same for the bottom and
                            // the left.
                            if (tilemap[i, Math.Min(j + 1, tilemap.GetLength(1) - 1)] == null)
                            {
                                this.velocity.X = 0;
                                this.position.X = t.Position.X + t.Width / 2 + this.Width / 2;
                            }
                        }
                        else if (angle >= t.CornerMarkers[2] && angle < t.CornerMarkers[3])
                        {
                            if (tilemap[Math.Min(i + 1, tilemap.GetLength(0) - 1), j] == null)
                            {
                                this.velocity.Y = 0;
                                this.position.Y = t.Position.Y + t.Height / 2 + this.Height / 2;
                            }
                        }
                        else
                        {
                            if (tilemap[i, Math.Max(j - 1, 0)] == null)
                            {
                                this.velocity.X = 0;
                                this.position.X = t.Position.X - t.Width / 2 - this.Width / 2;
                            }
                        }

                        t.OnCollision(this);
                    }
                }
        }
    }
}
