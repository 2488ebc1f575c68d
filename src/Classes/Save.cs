using System;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework.Storage;

namespace AHardGameWithoutZombies.Classes
{
    /// <summary>
    /// Progress on the storage device: the death count on the first line, then one line a level
    /// as Level.SaveScore writes it. The device is selected and its container opened one step a
    /// frame, from Game1's Update, in the order of SavingState.
    /// </summary>
    static class Save
    {
        const string ContainerName = "SaveGame";
        const string FileName = "Save.txt";

        static StorageDevice device;
        static SavingState savingState = SavingState.NotSaving;
        static SaveLoad saveLoad;
        static IAsyncResult result;
        static StorageContainer container;

        static bool HasDevice
        {
            get { return device != null && device.IsConnected; }
        }

        /// <summary>
        /// Selects the storage device of the controlling pad, opens the container and loads.
        /// </summary>
        public static void ChooseDevice()
        {
            saveLoad = SaveLoad.Load;
            savingState = SavingState.ReadyToSelectStorageDevice;
        }

        /// <summary>
        /// Reads the save from the device; with no device (the trial) every level starts empty.
        /// </summary>
        public static void Load()
        {
            if (HasDevice)
                Start(SaveLoad.Load);
            else
                ReadScores(null);
        }

        /// <summary>
        /// Writes the save to the device; with no device nothing is written.
        /// </summary>
        public static void SaveFile()
        {
            if (HasDevice)
                Start(SaveLoad.Save);
        }

        static void Start(SaveLoad action)
        {
            saveLoad = action;
            savingState = SavingState.ReadyToOpenStorageContainer;
        }

        public static void Update()
        {
            switch (savingState)
            {
                case SavingState.ReadyToSelectStorageDevice:
                    result = StorageDevice.BeginShowSelector(Player.controllingPlayer, null, null);
                    savingState = SavingState.SelectingStorageDevice;
                    break;
                case SavingState.SelectingStorageDevice:
                    if (result.IsCompleted)
                    {
                        device = StorageDevice.EndShowSelector(result);
                        savingState = SavingState.NotSaving;
                        Load();
                    }
                    break;
                case SavingState.ReadyToOpenStorageContainer:
                    result = device.BeginOpenContainer(ContainerName, null, null);
                    savingState = SavingState.OpeningStorageContainer;
                    break;
                case SavingState.OpeningStorageContainer:
                    if (result.IsCompleted)
                    {
                        container = device.EndOpenContainer(result);
                        savingState = SavingState.ReadyToSave;
                    }
                    break;
                case SavingState.ReadyToSave:
                    using (container)
                    {
                        if (saveLoad == SaveLoad.Save)
                            WriteScores();
                        else if (container.FileExists(FileName))
                            using (StreamReader reader = new StreamReader(container.OpenFile(FileName, FileMode.Open)))
                                ReadScores(reader);
                        else
                            ReadScores(null);
                    }
                    savingState = SavingState.NotSaving;
                    break;
            }
        }

        static void WriteScores()
        {
            using (StreamWriter writer = new StreamWriter(container.OpenFile(FileName, FileMode.Create)))
            {
                writer.WriteLine(Character.NumberDeaths);
                foreach (Level level in LevelManager.Levels)
                    level.SaveScore(writer);
            }
        }

        /// <summary>
        /// Hands each level its line; without a save (a null reader) every level is not
        /// completed, with no time (999999) and no stars.
        /// </summary>
        static void ReadScores(StreamReader reader)
        {
            Character.NumberDeaths = reader == null ? 0 : int.Parse(reader.ReadLine());
            foreach (Level level in LevelManager.Levels)
            {
                string line = reader == null ? null : reader.ReadLine();
                if (line == null)
                {
                    level.SetScores(0, 999999, 0);
                    continue;
                }
                string[] parts = line.Split(' ');
                level.SetScores(int.Parse(parts[0]), float.Parse(parts[1], CultureInfo.InvariantCulture), int.Parse(parts[2]));
            }
            MenuSystem.UpdateLevelPictures();
        }
    }
}
