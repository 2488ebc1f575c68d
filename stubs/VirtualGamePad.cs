// Stand-in for the Xbox 360 pad: an SDL virtual game controller in the same SDL that MonoGame
// loads, so the game's GamePad.GetState reads it. With VIRTUAL_GAMEPAD=1 in the environment it
// attaches itself once SDL is up and takes commands from standard input, one a line:
// "press B", "release B", "tap B" (B: A B X Y Back Start LeftShoulder RightShoulder DPadUp
// DPadDown DPadLeft DPadRight), "stick X Y" (left stick, -1 to 1, Y up), "trigger V" (left
// trigger, 0 to 1), "wait S" (seconds); "#" starts a comment.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;

namespace Stubs
{
    public static class VirtualGamePad
    {
        private const string Sdl = "libSDL2-2.0.so.0";
        private const int JoystickTypeGameController = 1;
        private const uint InitGameController = 0x2000;
        // SDL's game controller order: the index of a name is its button number.
        private static readonly string[] buttonNames = { "A", "B", "X", "Y", "Back", "Guide", "Start", "LeftStick", "RightStick",
                                                         "LeftShoulder", "RightShoulder", "DPadUp", "DPadDown", "DPadLeft", "DPadRight" };
        private const int AxisLeftX = 0, AxisLeftY = 1, AxisLeftTrigger = 4, AxisRightTrigger = 5;

        [DllImport(Sdl)] private static extern uint SDL_WasInit(uint flags);
        [DllImport(Sdl)] private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] private static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] private static extern void SDL_JoystickUpdate();

        private static IntPtr joystick;

        [ModuleInitializer]
        internal static void Initialize()
        {
            if (Environment.GetEnvironmentVariable("VIRTUAL_GAMEPAD") == "1")
                new Thread(ReadCommands) { IsBackground = true }.Start();
        }

        private static void ReadCommands()
        {
            while (SDL_WasInit(InitGameController) == 0)
                Thread.Sleep(100);
            Attach(false);
            string line;
            while ((line = Console.ReadLine()) != null)
                Execute(line);
        }

        /// <summary>
        /// Plugs the pad in. The game's SDL event loop (Game.Run) adds it to MonoGame's pads;
        /// addToGame hands it over directly, for frames stepped with RunOneFrame, which handles
        /// no events.
        /// </summary>
        public static void Attach(bool addToGame)
        {
            int index = SDL_JoystickAttachVirtual(JoystickTypeGameController, 6, buttonNames.Length, 0);
            joystick = SDL_JoystickOpen(index);
            // A trigger axis at rest is at its lowest value; 0 would read as half pulled.
            SDL_JoystickSetVirtualAxis(joystick, AxisRightTrigger, short.MinValue);
            SetTrigger(0);
            if (addToGame)
                typeof(GamePad).GetMethod("AddDevice", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { index });
        }

        public static void SetButton(string name, bool pressed)
        {
            int button = Array.FindIndex(buttonNames, n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (button < 0)
                throw new ArgumentException("Unknown button: " + name);
            SDL_JoystickSetVirtualButton(joystick, button, (byte)(pressed ? 1 : 0));
            SDL_JoystickUpdate();
        }

        /// <summary>
        /// The left stick, each axis from -1 to 1 with Y up as in XNA (SDL's Y points down).
        /// </summary>
        public static void SetStick(float x, float y)
        {
            SDL_JoystickSetVirtualAxis(joystick, AxisLeftX, ToAxis(x));
            SDL_JoystickSetVirtualAxis(joystick, AxisLeftY, ToAxis(-y));
            SDL_JoystickUpdate();
        }

        /// <summary>
        /// The left trigger from 0 (released) to 1 (fully pulled).
        /// </summary>
        public static void SetTrigger(float value)
        {
            SDL_JoystickSetVirtualAxis(joystick, AxisLeftTrigger, (short)(short.MinValue + Math.Clamp(value, 0f, 1f) * ushort.MaxValue));
            SDL_JoystickUpdate();
        }

        private static short ToAxis(float value)
        {
            return (short)(Math.Clamp(value, -1f, 1f) * short.MaxValue);
        }

        private static void Execute(string line)
        {
            string[] parts = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;
            try
            {
                switch (parts[0].ToLowerInvariant())
                {
                    case "press": SetButton(parts[1], true); break;
                    case "release": SetButton(parts[1], false); break;
                    case "tap":
                        SetButton(parts[1], true);
                        Thread.Sleep(100);
                        SetButton(parts[1], false);
                        break;
                    case "stick": SetStick(Parse(parts[1]), Parse(parts[2])); break;
                    case "trigger": SetTrigger(Parse(parts[1])); break;
                    case "wait": Thread.Sleep((int)(Parse(parts[1]) * 1000)); break;
                    default: throw new ArgumentException("Unknown command: " + parts[0]);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.Error.WriteLine("VirtualGamePad: " + e.Message + " in \"" + line + "\"");
            }
        }

        private static float Parse(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
