using Microsoft.Xna.Framework;

namespace AHardGameWithoutZombies.Classes
{
    static class Config
    {
        //Config för programmet.
        public static void Initialize()
        {
        }

        /// <summary>
        /// Screen size in pixels; GameHud centres the pause menu and the death text on half these
        /// values.
        /// </summary>
        public static float ScreenWidth = 1280;
        public static float ScreenHeight = 720;

        /// <summary>
        /// Stick deflection below this is treated as no input.
        /// </summary>
        public static float thumbsticksSense = 0.1f;
        public static bool TrialMode = false;

        //Soundcues för spelet
        public static string PlayingMusic = "destination";
        public static string MenuSwitchSound = "switch";
        public static string MenuBackSound = "back";
        public static string MenuClickSound = "click";
        public static string MenuDeadSound = "dead";
        public static string MenuJump1Sound = "jump1";
        public static string MenuJump2Sound = "jump2";
        public static string KeySound = "key";
        public static string StarSound = "star1";

        //Spic spchet statiskt variablar
        public static SpriteSheet CharacterSpriteSheet = new SpriteSheet("Textures\\Character3", 1, 1, 1.0, 1);
        public static SpriteSheet CharacterWalkSpriteSheet = new SpriteSheet("Textures\\Character3Walk", 4, 1, 24.0, 4);
        public static SpriteSheet CharacterJumpSpriteSheet = new SpriteSheet("Textures\\Character3Jump", 1, 1, 1.0, 1);

        //Variabler som styr hur vikrningen ska vara på karaktären
        public static float PlayerMaxVelocityY = 10f;
        public static float CharacterSpeed = 3.0f;
        public static float CharacterSprintSpeed = 1.5f;
        public static float CharacterGravity = 0.6f;
        public static float CharacterJumpControlPower = 0.01f;
        public static float CharacterJumpPower = 4.4f;
        public static float CharacterMaxJumpTime = 0.15f;
        public static float CharacterMaxDoubleJumpTime = 0.15f;
        /// <summary>
        /// Maximum character tilt in radians, a quarter of pi (45 degrees).
        /// </summary>
        public static float CharacterMaxRotation = MathHelper.PiOver4;
        public static float CharacterVerticalSpeed = 5f;
        public static float CharacterRotationTime = 0.5f;
        /// <summary>
        /// Value for the jump particle effect.
        /// </summary>
        public static float CharacterJumpParticle = 10f;

        //Tiden som titelskärmen ska visas
        public static float TitleScreenTime = 1.5f;

        //Titelskärmens bild
        public static SpriteSheet TitleScreenSpriteSheet = new SpriteSheet("Textures\\solnoria", 1, 1, 1.0, 1);

        public static Color GameNodeNotDangerousColor = Color.White;
        public static Color GameNodeDangerousColor = Color.Red;

        //Partikeln för när man hoppar och rör vid väggen
        public static SpriteSheet ParticleSmoke = new SpriteSheet("Textures\\Smoke", 3, 1, 1.0, 3);

     
        //Spritesheets för menyn (spelets alla knappar)
        public static SpriteSheet MenuPlaySpriteSheet = new SpriteSheet("Textures\\PlayMenu", 1, 1, 1.0, 1);
        public static SpriteSheet MenuExitSpriteSheet = new SpriteSheet("Textures\\ExitMenu", 1, 1, 1.0, 1);
        public static SpriteSheet MenuControllerSpriteSheet = new SpriteSheet("Textures\\ControllerMenu", 1, 1, 1.0, 1);
        public static SpriteSheet MenuResumeSpriteSheet = new SpriteSheet("Textures\\MenuResume", 1, 1, 1.0, 1);
        public static SpriteSheet MenuLevelMenuSpriteSheet = new SpriteSheet("Textures\\LevelMenu", 1, 1, 1.0, 1);
        public static SpriteSheet MenuBuyGameSpriteSheet = new SpriteSheet("Textures\\BuyGame", 1, 1, 1.0, 1);
        public static SpriteSheet MenuCreditsSpriteSheet = new SpriteSheet("Textures\\Credits", 1, 1, 1.0, 1);

        //Tiden det ska vänta i menyn innan man kan göra ett till val
        public static float MenuInterval = 0.14f;

        //Tiden det ska vara innan i menyn där det ska vara paus 
        //efter att en har valt nivå för att inte göra att spelet börjar i ögonblicket man väljer nivå
        public static float LevelMenuPauseTime = 0.1f;

        //Spritesheets för bilderna till menyn
        public static SpriteSheet LevelMenuCheckSpriteSheet = new SpriteSheet("Textures\\Check2", 1, 1, 1.0, 1);
        public static SpriteSheet LevelNotAvailableMenuCheckSpriteSheet = new SpriteSheet("Textures\\Notavailable", 1, 1, 1.0, 1);
        public static SpriteSheet pictureMenuControllerSpriteSheet = new SpriteSheet("Textures\\Controller", 1, 1, 1.0, 1);
        public static SpriteSheet pictureMenuCreditsSpriteSheet = new SpriteSheet("Textures\\CreditsScreen", 1, 1, 1.0, 1);
        public static SpriteSheet pictureBuyGameSpriteSheet = new SpriteSheet("Textures\\UNLOCK", 1, 1, 1.0, 1);

        //spritesheets för vilket resultat man fick efter man klarat en bana
        public static SpriteSheet LevelComplete = new SpriteSheet("Textures\\LevelComplete", 1, 1, 1.0, 1);
        public static SpriteSheet LevelCompleteStar = new SpriteSheet("Textures\\StarLevelComplete", 1, 1, 1.0, 1);

        //tider hur lång tid intro ska visas, level complete ska visas
        public static float LevelCompleteTimeLevelComplete = 1.0f;
        public static float LevelCompleteTime = 1.0f;
        public static float LevelCompleteIntro = 1.0f;
        public static float LevelCompleteStartSize = 7.0f;
        public static float LevelCompleteStarSize = 100.0f;
        public static float LevelCompleteStarSizeTime = 0.6f;
        public static float LevelCompleteStarWait = 0.2f;

        //Storleken och inställnningarna för banorna
        public static int LevelTileWidth = 40;
        public static int LevelTileHeight = 23;
        /// <summary>
        /// Level text tokens, split on LevelSeparator: 0 empty, 1 solid tile, 2 to 5 spikes in four
        /// orientations matching the R, D and L sheets.
        /// </summary>
        public static string LevelTileMarker = "1";
        public static string LevelTileSpikeMarker = "2";
        public static string LevelTileSpikeMarkerR = "3";
        public static string LevelTileSpikeMarkerD = "4";
        public static string LevelTileSpikeMarkerL = "5";
        public static char LevelSeparator = ' ';
        public static string LevelEmptyMarker = "0";

        //Spritesheets för banorna
        public static SpriteSheet LevelSpriteSheet0 = new SpriteSheet("Textures\\LevelMarker0", 1, 1, 1.0, 1);
        public static SpriteSheet LevelSpriteSheet1 = new SpriteSheet("Textures\\LevelMarker1", 1, 1, 1.0, 1);
        public static SpriteSheet LevelSpriteSheet2 = new SpriteSheet("Textures\\LevelMarker2", 1, 1, 1.0, 1);
        public static SpriteSheet LevelSpriteSheet3 = new SpriteSheet("Textures\\LevelMarker3", 1, 1, 1.0, 1);
        public static SpriteSheet LevelSpriteLocked = new SpriteSheet("Textures\\LevelLocked", 1, 1, 1.0, 1);

        //Spritesheet för spelmeddelandena
        public static SpriteSheet GameMessageSpriteSheet = new SpriteSheet("Textures\\GameMessage", 1, 1, 1.0, 1);

        //Storleken på banobjekten och deras spritesheets
        public static float TileWidth = 32f;
        public static float TileHeight = 32f;

        public static SpriteSheet TileSpriteSheet = new SpriteSheet("Textures\\TIle2", 1, 1, 1.0, 1);
        public static SpriteSheet TileSpikeSpriteSheet = new SpriteSheet("Textures\\TileSpike2", 1, 1, 1.0, 1);
        public static SpriteSheet TileSpikeSpriteSheetL = new SpriteSheet("Textures\\TileSpike2L", 1, 1, 1.0, 1);
        public static SpriteSheet TileSpikeSpriteSheetD = new SpriteSheet("Textures\\TileSpike2D", 1, 1, 1.0, 1);
        public static SpriteSheet TileSpikeSpriteSheetR = new SpriteSheet("Textures\\TileSpike2R", 1, 1, 1.0, 1);

        //Tiden som ska vänta till det första tilesen ska försvinna när banan ska avslutas
        public static float TileDoneTime = 1.0f;

        //Storlek och spritesheets för olika spelobjekt
        public static SpriteSheet ChainsawSpriteSheet = new SpriteSheet("Textures\\Chainsaw", 1, 1, 1.0, 1);
        public static float ChainsawWidth = 32;
        public static float ChainsawHeight = 32;
        public static SpriteSheet StarSpriteSheet = new SpriteSheet("Textures\\Star", 1, 1, 1.0, 1);
        public static SpriteSheet StarParticleSpriteSheet = new SpriteSheet("Textures\\Particle", 1, 1, 1.0, 1);

        //Variabler som styr sågklingan objekten
        public static float ChainsawMoveOffset = 100;
        public static float ChainsawMoveSpeed = 50;
        public static SpriteSheet KeySpriteSheet = new SpriteSheet("Textures\\Key", 1, 1, 1.0, 1);

        //Storlek och färg för spelmeddelanden
        public static Color TextColor = Color.Blue;
        public static SpriteSheet GoalSpriteSheet = new SpriteSheet("Textures\\Goal2", 1, 1, 1.0, 1);

        //Spritesheet och variabler för knapparna i menyn och färg
        public static SpriteSheet ButtonSpriteSheet = new SpriteSheet("Textures\\Button", 2, 1, 24.0, 2);
        public static Color ButtonUpColor = Color.Gray;
        public static Color ButtonDownColor = Color.DarkGray;
        
        

    }
}
