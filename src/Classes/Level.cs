/*
 * Reads one level file into a grid of tile codes and a list of item blueprints, then turns them
 * into tiles and live game objects on demand. The constructor opens the file and parses it once.
 * CreateLevel builds Tile objects into tilePlacement and constructs the items. DestroyLevel drops
 * removable nodes, nulls the tiles and clears GameNode.GameObjects, and RestartLevel runs the two
 * in that order. Timer tracks an attempt, CheckTime folds it and Star.StarCount into the best
 * scores, and SaveScore and SetScores write and restore those scores. DrawLevelMenu shows either a
 * lock notice or a half-scale preview with the best scores.
 */
using AHardGameWithoutZombies;
using AHardGameWithoutZombies.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Globalization;

namespace AHardGameWithoutZombies.Classes
{
    /// <summary>
    /// One parsed item line from the level file. LoadLevel fills only the fields its type uses and
    /// leaves the rest at their defaults, and CreateLevel picks a constructor by type.
    /// </summary>
    class Blueprint
    {
        /// <summary>
        /// Stays null for an unrecognised type name, and CreateLevel's default case then skips the
        /// blueprint.
        /// </summary>
        public String type;
        public Vector2 position;
        /// <summary>
        /// Second point for the items that take one (ChainsawMove, MoveSolid, ArrowEmitter, Key);
        /// other types leave it at Vector2.Zero.
        /// </summary>
        public Vector2 position2;
        public float width;
        public float height;
        public float speed;
        // Seconds
        public float time;
        public bool dangerous;
        public String message;
    }

    class Level
    {
        private bool completed;
        StorageDevice device;
        /// <summary>
        /// Tile codes per cell, indexed [row, column]. LoadLevel fills it and RemoveTile rewrites
        /// it, and CreateLevel rebuilds tilePlacement from it on every attempt.
        /// </summary>
        int[,] tileMap;
        /// <summary>
        /// Tile objects per cell, null where no tile is placed; DestroyLevel nulls every cell.
        /// </summary>
        Tile[,] tilePlacement;
        List<Blueprint> blueprints;
        /// <summary>
        /// Open only from the constructor until the end of LoadLevel, which disposes it, so
        /// LoadLevel can run only once per Level.
        /// </summary>
        StreamReader reader;
        Character character;
        Timer timer;
        /// <summary>
        /// Lowest completion time; CheckTime replaces it only with a smaller time.
        /// </summary>
        float time;
        float bestTime;
        /// <summary>
        /// Highest Star.StarCount reached on a finished attempt.
        /// </summary>
        int bestStar;
        String path;
        // Levels that needs to be completed to unlock this level
        int levelsRequired;
        // Number of stars to unlock this level
        int starsToUnlock;
        int numberGameItems;
        // Just the index in LevelManager.Levels
        int index;

        /// <summary>
        /// Exposes the placed Tile objects, not the integer codes held in tileMap.
        /// </summary>
        public Tile[,] TileMap
        {
            get { return tilePlacement; }
        }
        public bool Unlocked
        {
            get 
            {
                // Both thresholds must be met. With levelsRequired 3 and starsToUnlock 5, a player
                // with 3 completed levels and 4 stars still sees the level locked.
                return LevelManager.CompletedLevels >= levelsRequired && LevelManager.NumberStars >= starsToUnlock;
            }
        }
        public int StarsToUnlock
        {
            get { return starsToUnlock; }
        }
        public int BestStar
        {
            get { return bestStar; }
        }
        public int Index
        {
            get { return index; }
        }
        /// <summary>
        /// Live reading of the current attempt's timer, unlike the stored bestTime.
        /// </summary>
        public float GetTime
        {
            get { return timer.GetTime(); }
        }
        public int GetStars
        {
            get { return bestStar; }
        }
        public bool Completed
        {
            get { return completed; }
        }
        public Character Character
        {
            get { return character; }
            set { character = value; }
        }

        /// <summary>
        /// Parsing happens here, but no game objects exist until CreateLevel runs.
        /// TitleContainer.OpenStream resolves path inside the title's content, and a missing file
        /// makes construction throw.
        /// </summary>
        public Level(String path, int index, int levelsRequired, int starsRequired)
        {
            this.index = index;
            this.levelsRequired = levelsRequired;
            this.starsToUnlock = starsRequired;
            this.path = path;
            Stream stream = TitleContainer.OpenStream(path);
            this.reader = new StreamReader(stream);
            // Both grids are sized [height, width], so the first index is the row (y) and the
            // second is the column (x).
            this.tileMap = new int[Config.LevelTileHeight, Config.LevelTileWidth];
            this.tilePlacement = new Tile[Config.LevelTileHeight, Config.LevelTileWidth];
            this.blueprints = new List<Blueprint>();
            this.timer = new Timer();
            // This is really ugly ahya... put in these massive methods;)
            LoadLevel();
        }

        public void StartTimer()
        {
            // Starting only from zero keeps repeated calls during play from restarting a running
            // timer; CreateLevel zeroes and stops it for each attempt.
            if (timer.GetTime() <= 0.0f)
                timer.Start();
        }
        public void StopTimer()
        {
            timer.Stop();
        }
        /// <summary>
        /// Resets the key and star counters and the timer before any object is built, so the new
        /// objects start this attempt from zero. Objects from an earlier attempt are not removed
        /// here; DestroyLevel has to run first, as RestartLevel does.
        /// </summary>
        public void CreateLevel()
        {
            LoadScore();
            Key.NumKeys = 0;
            Star.StarCount = 0;
            timer.Zero();
            timer.Stop();
            int i, j;
            
            #region Tiles
            // Each tile is centred in its cell. With a tile width of 32, column 2 spans x 64 to 96
            // and is placed at x = 80. Codes outside 1 to 5 leave the cell as it is, so the values
            // LoadLevel stores from the Config markers must be 1 to 5 for tiles to appear.
            for (i = 0; i < Config.LevelTileHeight; i++)
            {
                for (j = 0; j < Config.LevelTileWidth; j++)
                {
                    switch (tileMap[i,j])
                    {
                        case 1:
                            Tile tile = new Tile(Config.TileSpriteSheet, new Vector2(j * Config.TileWidth, i * Config.TileHeight) + new Vector2(Config.TileWidth / 2f, Config.TileHeight / 2f), Config.TileWidth, Config.TileHeight);
                            tilePlacement[i, j] = tile;
                            break;
                        case 2:
                            TileSpike tileSpikeUp = new TileSpike(Config.TileSpikeSpriteSheet, new Vector2(j * Config.TileWidth, i * Config.TileHeight) + new Vector2(Config.TileWidth / 2f, Config.TileHeight / 2f), Config.TileWidth, Config.TileHeight);
                            tilePlacement[i, j] = tileSpikeUp;
                            break;
                        case 3:
                            TileSpike tileSpikeRight = new TileSpike(Config.TileSpikeSpriteSheetR, new Vector2(j * Config.TileWidth, i * Config.TileHeight) + new Vector2(Config.TileWidth / 2f, Config.TileHeight / 2f), Config.TileWidth, Config.TileHeight);
                            tilePlacement[i, j] = tileSpikeRight;
                            break;
                        case 4:
                            TileSpike tileSpikeDown = new TileSpike(Config.TileSpikeSpriteSheetD, new Vector2(j * Config.TileWidth, i * Config.TileHeight) + new Vector2(Config.TileWidth / 2f, Config.TileHeight / 2f), Config.TileWidth, Config.TileHeight);
                            tilePlacement[i, j] = tileSpikeDown;
                            break;
                        case 5:
                            TileSpike tileSpikeLeft = new TileSpike(Config.TileSpikeSpriteSheetL, new Vector2(j * Config.TileWidth, i * Config.TileHeight) + new Vector2(Config.TileWidth / 2f, Config.TileHeight / 2f), Config.TileWidth, Config.TileHeight);
                            tilePlacement[i, j] = tileSpikeLeft;
                            break;
                    }
                }
            }
            #endregion
            #region GameItems
            // Objects register themselves in Node.Nodes in their constructors, so nothing here
            // keeps them.
            foreach (Blueprint b in blueprints)
            {
                switch (b.type)
                {
                    case "Chainsaw":
                        new Chainsaw(Config.ChainsawSpriteSheet, b.position, b.width, b.height, b.dangerous);
                        break;
                    case "ChainsawMove":
                        new ChainsawMove(Config.ChainsawSpriteSheet, b.position, b.position2, b.width, b.height, b.dangerous, b.speed);
                        break;
                    // Only the character is kept on the Level. If the file has several Character
                    // lines the last one wins, and with none the field keeps its earlier value.
                    case "Character":
                        this.character = new Character(Config.CharacterSpriteSheet, b.position, b.width, b.height);
                        break;
                    case "Spike":
                        
                        break;
                    case "ArrowEmitter":
                        new ArrowEmitter(Config.ButtonSpriteSheet, Config.ChainsawSpriteSheet, b.position, b.position2, b.width, b.height, b.dangerous, b.time, b.speed);
                        break;
                    case "Goal":
                        new Goal(Config.GoalSpriteSheet, b.position, b.width, b.height);
                        break;
                    case "GameMessage":
                        new GameMessage(Config.GameMessageSpriteSheet, b.position, b.width, b.height, b.message, GameHud.FontSmall);
                        break;
                    case "MoveSolid":
                        new MoveSolid(Config.ButtonSpriteSheet, b.position, b.position2, b.width, b.height, b.dangerous, b.speed);
                        break;
                    case "FallSolid":
                        new FallSolid(Config.ButtonSpriteSheet, b.position, b.width, b.height, b.time);
                        break;
                    case "SolidBlock":
                        new SolidBlock(Config.ButtonSpriteSheet, b.position, b.width, b.height);
                        break;
                    case "Key":
                        new Key(Config.KeySpriteSheet, Config.ButtonSpriteSheet, b.position, b.position2, b.width, b.height);
                        break;
                    case "Star":
                        new Star(Config.StarSpriteSheet, b.position, b.width, b.height);
                        break;
                    case "Trigger":
                        
                        break;
                    default:
                        break;
                }
                

            }
            #endregion
        }
        /// <summary>
        /// Node.DeleteAllNodes drops only nodes flagged removable, so nodes created with removable
        /// false survive a restart. tileMap is left untouched, which lets CreateLevel rebuild the
        /// same layout.
        /// </summary>
        public void DestroyLevel()
        {
            // Just remove everything on this level, and then recreate it
            Node.DeleteAllNodes();
            for (int i = 0; i < Config.LevelTileHeight; i++)
            {
                for (int j = 0; j < Config.LevelTileWidth; j++)
                {
                    tilePlacement[i, j] = null;
                }
            }
            // GameObjects is a static list separate from Node.Nodes and must be emptied too, or
            // items from the last attempt would stay in it.
            GameNode.GameObjects.Clear();
        }
        /// <summary>
        /// Folds the finished attempt into the best scores and marks the level completed. With
        /// bestTime 12.5 and a run of 10.2 seconds, bestTime becomes 10.2, while a run of 14 leaves
        /// it at 12.5. Stars are kept only when Star.StarCount exceeds bestStar, independent of the
        /// time.
        /// </summary>
        public void CheckTime()
        {
            time = timer.GetTime();
            if (time < bestTime)
                bestTime = time;
            if (Star.StarCount > bestStar)
                bestStar = Star.StarCount;
            completed = true;
        }
        /// <summary>
        /// Get the scores from the full list of levels
        /// </summary>
        public void SetScores(int completed, float time, int star)
        {
            // Only 1 counts as completed; 0 or any other value clears the flag, matching the "1 "
            // or "0 " prefix that SaveScore writes.
            if (completed == 1)
                this.completed = true;
            else
                this.completed = false;
            bestStar = star;
            bestTime = time;
        }
        /// <summary>
        /// Takes column x and row y, the reverse of the arrays' [row, column] order, and ignores
        /// coordinates outside the grid. Writing the empty marker into tileMap as well as nulling
        /// the Tile makes the next CreateLevel, including one from RestartLevel, rebuild the cell
        /// from that marker instead of from the loaded tile code.
        /// </summary>
        public void RemoveTile(int x, int y)
        {
            if (x < 0 || x >= Config.LevelTileWidth)
                return;
            if (y < 0 || y >= Config.LevelTileHeight)
                return;
            tileMap[y, x] = int.Parse(Config.LevelEmptyMarker);
            tilePlacement[y, x] = null;
        }
        public void RestartLevel()
        {
            DestroyLevel();
            CreateLevel();
        }
        /// <summary>
        /// Draws only the tiles; items are drawn through Node.DrawAllNodes.
        /// </summary>
        public void DrawLevel(SpriteBatch spriteBatch)
        {
            foreach (Tile tile in tilePlacement)
            {
                if (tile != null)
                    tile.Draw(spriteBatch);
            }
        }
        /// <summary>
        /// Picks one of three views. In trial mode, a level outside Game1.TrialLevels shows the
        /// not-available image. A locked level, or in trial mode the last trial level while locked,
        /// shows how many levels and stars are still missing. Any other case draws a half-scale
        /// preview with the best time and star icons below it.
        /// </summary>
        public void DrawLevelMenu(SpriteBatch spriteBatch, Vector2 offset)
        {
            // Draw ze tiles, then draw from node vector list - sweet
            if (Guide.IsTrialMode && !Game1.TrialLevels.Contains(index))
            {
                spriteBatch.Draw(Config.LevelNotAvailableMenuCheckSpriteSheet.Texture, new Vector2(offset.X + 350, offset.Y), Color.White);
            }
            else if ((!Guide.IsTrialMode && !this.Unlocked) || (Guide.IsTrialMode && this.index == Game1.TrialLevels[Game1.TrialLevels.Count - 1] && !this.Unlocked))
            {
                int levels = levelsRequired - LevelManager.CompletedLevels;
                int adder = 0;
                if (levels > 0)
                {
                    spriteBatch.DrawString(GameHud.Font, levels.ToString() + " more levels to unlock", new Vector2(offset.X, offset.Y), Color.White);
                    adder = 60;
                }
                if (starsToUnlock - LevelManager.NumberStars > 0)
                    spriteBatch.DrawString(GameHud.Font, (starsToUnlock - LevelManager.NumberStars).ToString() + " more stars to unlock", new Vector2(offset.X, offset.Y + adder), Color.White);
            }
            else
            {
                // Node.Zoom is a static that every node's drawing reads, so this shrinks the
                // preview, and the value stays at 0.5 after the method returns.
                Node.Zoom = 0.5f;
                foreach (Tile tile in tilePlacement)
                {
                    if (tile != null)
                        tile.DrawOffset(spriteBatch, offset);
                }
                Node.DrawAllNodesOffset(spriteBatch, offset);

                // Highscores
                if (bestTime != 999999)
                    spriteBatch.DrawString(GameHud.Font, "Best time: " + String.Format("{0:f2}", bestTime), offset + new Vector2(0, 370), Color.White);
                else
                    spriteBatch.DrawString(GameHud.Font, "Best time: " + "-", offset + new Vector2(0, 370), Color.White);
                // Star icons start 460 pixels right of the offset and 380 down, 35 apart, so three
                // stars land at x offsets 460, 495 and 530.
                for (int i = 0; i < bestStar; i++)
                {
                    spriteBatch.Draw(Config.StarSpriteSheet.Texture, offset + new Vector2(20*23, 0) +  new Vector2(i * 35, 380), Color.White);
                }
            }
        }
        public void LoadScore()
        {
        }
        /// <summary>
        /// Writes one line with the completed flag, the best time and the best star count, such as
        /// "1 10.2 3", in the same order SetScores takes them. The time uses the invariant culture,
        /// so its decimal point is a dot in any locale.
        /// </summary>
        public void SaveScore(StreamWriter writer)
        {
            // Used when new highscore is found
            if (completed)
                writer.Write("1 ");
            else
                writer.Write("0 ");
            writer.WriteLine(bestTime.ToString(CultureInfo.InvariantCulture) + " " + bestStar.ToString());
        }
        /// <summary>
        /// The file opens with LevelTileHeight lines of tile codes split by LevelSeparator, each
        /// with at least LevelTileWidth fields, then a line with the item count, then one line per
        /// item. A short file makes ReadLine return null and Split throw, and a non-integer where
        /// int.Parse is used throws FormatException.
        /// </summary>
        private void LoadLevel()
        {
            LoadScore();
            // Main info
            for (int i = 0; i < Config.LevelTileHeight; i++)
            {
                String[] lineParts = this.reader.ReadLine().Split(Config.LevelSeparator);
                for (int j = 0; j < Config.LevelTileWidth; j++)
                {
                    // Codes 0 to 5 are mapped through the Config markers; any other code leaves
                    // the cell at the array default of 0.
                    switch (int.Parse(lineParts[j]))
                    {
                        case 0:
                            tileMap[i, j] = int.Parse(Config.LevelEmptyMarker);
                            break;
                        case 1:
                            tileMap[i, j] = int.Parse(Config.LevelTileMarker);
                            break;
                        case 2:
                            tileMap[i, j] = int.Parse(Config.LevelTileSpikeMarker);
                            break;
                        case 3:
                            tileMap[i, j] = int.Parse(Config.LevelTileSpikeMarkerR);
                            break;
                        case 4:
                            tileMap[i, j] = int.Parse(Config.LevelTileSpikeMarkerD);
                            break;
                        case 5:
                            tileMap[i, j] = int.Parse(Config.LevelTileSpikeMarkerL);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Exactly this many item lines are read; any lines after them are ignored.
            numberGameItems = int.Parse(reader.ReadLine());

            blueprints.Clear();
            for (int i = 0; i < numberGameItems; i++)
            {
                String[] lineParts = this.reader.ReadLine().Split(Config.LevelSeparator);
                Blueprint b = new Blueprint();
                // After the type come x, y, width and height, then for most types the dangerous
                // flag at index 5 and type-specific values from index 6. Fields read with
                // int.Parse reject decimals, so a value like "1.5" there throws.
                switch (lineParts[0])
                {
                    case "Chainsaw":
                        b.type = "Chainsaw";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        b.dangerous = bool.Parse(lineParts[5]);
                        break;
                    case "ChainsawMove":
                        b.type = "ChainsawMove";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        b.dangerous = bool.Parse(lineParts[5]);
                        b.position2 = new Vector2(int.Parse(lineParts[6]), int.Parse(lineParts[7]));
                        b.speed = int.Parse(lineParts[8]);
                        break;
                    case "Spike":
                        b.type = "Spike";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        b.dangerous = bool.Parse(lineParts[5]);
                        b.position2 = new Vector2(int.Parse(lineParts[6]), int.Parse(lineParts[7]));
                        b.speed = int.Parse(lineParts[8]);
                        b.time = int.Parse(lineParts[9]);
                        break;
                    case "Character":
                        b.type = "Character";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        break;
                    case "ArrowEmitter":
                        b.type = "ArrowEmitter";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        b.dangerous = bool.Parse(lineParts[5]);
                        b.position2 = new Vector2(int.Parse(lineParts[6]), int.Parse(lineParts[7]));
                        b.speed = float.Parse(lineParts[8].Replace(',', '.'), CultureInfo.InvariantCulture);
                        // Commas are turned into dots and parsed invariantly, so "1,5" and "1.5"
                        // both mean one and a half whatever the locale.
                        b.time = float.Parse(lineParts[9].Replace(',', '.'), CultureInfo.InvariantCulture);
                        break;
                    case "MoveSolid":
                        b.type = "MoveSolid";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        b.dangerous = bool.Parse(lineParts[5]);
                        b.position2 = new Vector2(int.Parse(lineParts[6]), int.Parse(lineParts[7]));
                        b.speed = int.Parse(lineParts[8]);
                        break;
                    case "GameMessage":
                        b.type = "GameMessage";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        // The message is taken from the seventh field and the sixth is not read;
                        // since the line is split on LevelSeparator, a message cannot contain that
                        // separator.
                        b.message = lineParts[6];
                        break;
                    case "FallSolid":
                        b.type = "FallSolid";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        // Like GameMessage, FallSolid does not read the sixth field and takes its
                        // delay from the seventh.
                        b.time = float.Parse(lineParts[6].Replace(',', '.'), CultureInfo.InvariantCulture);
                        break;
                    case "Goal":
                        b.type = "Goal";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        break;
                    case "SolidBlock":
                        b.type = "SolidBlock";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        break;
                    case "Key":
                        b.type = "Key";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        // These coordinates are parsed invariantly, as the time fields above.
                        b.position2 = new Vector2(float.Parse(lineParts[6].Replace(',', '.'), CultureInfo.InvariantCulture), float.Parse(lineParts[7].Replace(',', '.'), CultureInfo.InvariantCulture));
                        break;
                    case "Star":
                        b.type = "Star";
                        b.position = new Vector2(int.Parse(lineParts[1]), int.Parse(lineParts[2]));
                        b.width = int.Parse(lineParts[3]);
                        b.height = int.Parse(lineParts[4]);
                        break;
                    case "Trigger":
                        
                        break;
                    default:
                        break;
                }
                // Every line becomes a blueprint, including an unrecognised one whose type stays
                // null.
                blueprints.Add(b);
            }
            reader.Dispose();
            reader.Close();
        }
    }
}
