using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AHardGameWithoutZombies;
using AHardGameWithoutZombies.Classes;
using Microsoft.Xna.Framework.GamerServices;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The one Game1 of the test run (MonoGame allows one a process), started with RunOneFrame
    /// and played through the virtual pad.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public readonly Game1 Game;
        public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public readonly GameState StateAtStart;
        public readonly bool MusicPlayingAtStart;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
            Game = new Game1();
            Game.RunOneFrame();
            StateAtStart = Game1.gameState;
            MusicPlayingAtStart = Game.music.IsPlaying;
            VirtualGamePad.Attach(true);
        }

        /// <summary>
        /// Runs frames one update each: the time the test spends between frames is not caught up.
        /// </summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Game.ResetElapsedTime();
                Game.RunOneFrame();
            }
        }

        public void Tap(string button)
        {
            VirtualGamePad.SetButton(button, true);
            Step(2);
            VirtualGamePad.SetButton(button, false);
            Step(2);
        }

        public void Push(float x, float y)
        {
            VirtualGamePad.SetStick(x, y);
            Step(2);
            VirtualGamePad.SetStick(0, 0);
            Step(2);
        }

        /// <summary>
        /// Back to the title and through it with Start: the menus are built anew, the main menu
        /// active on its first row.
        /// </summary>
        public void OpenMainMenu()
        {
            Game1.gameState = GameState.titleScreen;
            Tap("Start");
        }

        /// <summary>
        /// Plays a level as LevelMenu.Click starts it, with every pad control released.
        /// </summary>
        internal Character Play(int index)
        {
            VirtualGamePad.SetStick(0, 0);
            VirtualGamePad.SetTrigger(0);
            LevelManager.DestroyLevel(index);
            LevelManager.GotoLevel(index);
            Node.Zoom = 1.0f;
            Game1.gameState = GameState.playing;
            Step();
            return LevelManager.Character;
        }

        /// <summary>
        /// The goal is reached and the stats sequence is skipped with A, step by step.
        /// </summary>
        public void FinishLevel()
        {
            Character character = LevelManager.Character;
            foreach (Star star in GameNode.GameObjects.OfType<Star>().ToList())
            {
                character.Position = star.Position;
                Step(2);
            }
            character.Position = GameNode.GameObjects.OfType<Goal>().Single().Position;
            Step(2);
            Assert.Equal(GameState.statsScreen, Game1.gameState);
            for (int step = 0; step < 5; step++)
                Tap("A");
        }

        /// <summary>
        /// Holds a button for some frames, then releases it for one.
        /// </summary>
        public void Hold(string button, int frames)
        {
            VirtualGamePad.SetButton(button, true);
            Step(frames);
            VirtualGamePad.SetButton(button, false);
            Step();
        }

        /// <summary>
        /// The trial (the Guide's default) or the full game. Back in the trial the storage device
        /// is forgotten, as the trial never selects one, and so is any unfinished save.
        /// </summary>
        public static void Trial(bool trial)
        {
            Guide.SimulateTrialMode = trial;
            if (trial)
            {
                typeof(Save).GetField("device", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                typeof(Save).GetField("savingState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, SavingState.NotSaving);
            }
        }

        public static T Field<T>(Type type, string name, object instance = null)
        {
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).GetValue(instance);
        }

        public static int ActiveMenu
        {
            get { return Field<int>(typeof(MenuSystem), "activeMenu"); }
        }

        public void Dispose()
        {
            Game.Dispose();
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
