/*
 * Loads the XACT audio engine, sound bank and wave bank from Content\Audio and hands out cues from
 * that bank. Initialize must run before Update, since Update calls engine.Update without a null
 * check.
 */
using AHardGameWithoutZombies.Classes;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AHardGameWithoutZombies.Classes
{
    static class SoundEngine
    {
        private static AudioEngine engine;
        private static SoundBank soundBank;
        private static WaveBank waveBank;

        public static void Initialize()
        {
            engine = new AudioEngine("Content\\Audio\\Sound.xgs");
            soundBank = new SoundBank(engine, "Content\\Audio\\Sound Bank.xsb");
            waveBank = new WaveBank(engine, "Content\\Audio\\Wave Bank.xwb");
        }

        // Returns a reference to the requested sound cue.
        public static Cue GetCue(String name)
        {
            // Before Initialize has created the sound bank, callers get null instead of a cue.
            if (soundBank != null)
                return soundBank.GetCue(name);
            else
                return null;
        }

        // Updates the audio engine.
        public static void Update()
        {
            engine.Update();
        }
    }
}
