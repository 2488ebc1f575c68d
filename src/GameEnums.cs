/*
 * Shared enums and one delegate type covering game and character state, sprite-sheet mode,
 * level-complete phases, save steps and tile kinds. The HUD reads and sets the GameState and
 * CharacterState values through Game1's static fields.
 */
namespace AHardGameWithoutZombies
{
    public enum CharacterState
    {
        alive,
        dead
    }

    public enum GameState
    {
        titleScreen,
        playing,
        paused,
        statsScreen,
        menu,
        exit,
        end
    }

    /// <summary>
    /// Fits parameterless void methods such as the HUD's resume and exitToMenu.
    /// </summary>
    public delegate void NotifyHandler();

    enum SpriteSheetMode
    {
        Normal,
        NoDamageTexture
    }
}

namespace AHardGameWithoutZombies.Classes
{
    enum LevelStats
    {
        inactive,
        intro,
        levelComplete,
        time,
        stars,
        done,
        nextLevel
    }

    enum SaveLoad
    {
        Load,
        Save
    }

    enum SavingState
    {
        NotSaving,
        ReadyToSelectStorageDevice,
        SelectingStorageDevice,
        ReadyToOpenStorageContainer,
        OpeningStorageContainer,
        ReadyToSave
    }

    enum TileTypes
    {
        Solid,
        Dangerous
    }
}
