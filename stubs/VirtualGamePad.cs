// Stand-in for the Xbox 360 controller: when none is plugged in, the game attaches an SDL virtual
// game controller as pad One and feeds it from the keyboard each frame. The tests set its state,
// or attach more pads, directly.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Input
{
    public class VirtualGamePad
    {
        const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)] static extern int SDL_NumJoysticks();
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickInstanceID(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);
        [DllImport(Sdl)] static extern Guid SDL_JoystickGetDeviceGUID(int deviceIndex);
        [DllImport(Sdl)] static extern void SDL_JoystickGetGUIDString(Guid guid, byte[] text, int size);
        [DllImport(Sdl)] static extern int SDL_GameControllerAddMapping(string mapping);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern void SDL_JoystickUpdate();

        /// <summary>
        /// SDL's game controller button order, as the mapping below numbers them.
        /// </summary>
        static readonly Buttons[] ButtonOrder =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };

        /// <summary>
        /// The keyboard-fed pad the start attached, or null when a real controller is there.
        /// </summary>
        public static VirtualGamePad One;

        /// <summary>
        /// While set, Update feeds pad One from the keyboard; a test clears it to set the state itself.
        /// </summary>
        public static bool FromKeyboard = true;

        IntPtr joystick;

        /// <summary>
        /// Attaches pad One when no controller is connected. Call once the game's window exists.
        /// </summary>
        public static void AttachIfNoneConnected()
        {
            if (SDL_NumJoysticks() == 0)
                One = Attach();
        }

        /// <summary>
        /// Attaches another virtual controller; the game sees it once SDL's events are handled.
        /// </summary>
        public static VirtualGamePad Attach()
        {
            int index = SDL_JoystickAttachVirtual(2, 6, ButtonOrder.Length, 0);
            byte[] guid = new byte[33];
            SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(index), guid, guid.Length);
            SDL_GameControllerAddMapping(System.Text.Encoding.ASCII.GetString(guid, 0, 32) +
                ",Virtual pad,a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8," +
                "leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13,dpright:b14," +
                "leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:a4,righttrigger:a5,");
            VirtualGamePad pad = new VirtualGamePad();
            pad.joystick = SDL_JoystickOpen(index);
            return pad;
        }

        /// <summary>
        /// Unplugs the pad; the game sees it gone once SDL's events are handled.
        /// </summary>
        public void Detach()
        {
            int id = SDL_JoystickInstanceID(joystick);
            for (int i = 0; i < SDL_NumJoysticks(); i++)
            {
                if (SDL_JoystickGetDeviceInstanceID(i) == id)
                {
                    SDL_JoystickDetachVirtual(i);
                    break;
                }
            }
        }

        public static void Update(KeyboardState keys)
        {
            if (One != null && FromKeyboard)
                One.Feed(keys);
        }

        /// <summary>
        /// W A S D the left stick, I J K L the right stick (aim and fire), Z A, X B, C X, V Y,
        /// Escape Back, P Start, Q and E the shoulders.
        /// </summary>
        public void Feed(KeyboardState keys)
        {
            Buttons buttons = 0;
            if (keys.IsKeyDown(Keys.Z)) buttons |= Buttons.A;
            if (keys.IsKeyDown(Keys.X)) buttons |= Buttons.B;
            if (keys.IsKeyDown(Keys.C)) buttons |= Buttons.X;
            if (keys.IsKeyDown(Keys.V)) buttons |= Buttons.Y;
            if (keys.IsKeyDown(Keys.Escape)) buttons |= Buttons.Back;
            if (keys.IsKeyDown(Keys.P)) buttons |= Buttons.Start;
            if (keys.IsKeyDown(Keys.Q)) buttons |= Buttons.LeftShoulder;
            if (keys.IsKeyDown(Keys.E)) buttons |= Buttons.RightShoulder;
            SetState(buttons, Stick(keys, Keys.A, Keys.D, Keys.W, Keys.S), Stick(keys, Keys.J, Keys.L, Keys.I, Keys.K));
        }

        static Vector2 Stick(KeyboardState keys, Keys left, Keys right, Keys up, Keys down)
        {
            Vector2 stick = Vector2.Zero;
            if (keys.IsKeyDown(left)) stick.X -= 1;
            if (keys.IsKeyDown(right)) stick.X += 1;
            if (keys.IsKeyDown(up)) stick.Y += 1;
            if (keys.IsKeyDown(down)) stick.Y -= 1;
            return stick;
        }

        /// <summary>
        /// Sets the pressed buttons and both sticks (up is +Y, as GamePadState reports it).
        /// </summary>
        public void SetState(Buttons buttons, Vector2 leftStick, Vector2 rightStick)
        {
            for (int i = 0; i < ButtonOrder.Length; i++)
                SDL_JoystickSetVirtualButton(joystick, i, (byte)((buttons & ButtonOrder[i]) != 0 ? 1 : 0));
            SDL_JoystickSetVirtualAxis(joystick, 0, Axis(leftStick.X));
            SDL_JoystickSetVirtualAxis(joystick, 1, Axis(-leftStick.Y));
            SDL_JoystickSetVirtualAxis(joystick, 2, Axis(rightStick.X));
            SDL_JoystickSetVirtualAxis(joystick, 3, Axis(-rightStick.Y));
            SDL_JoystickUpdate();
        }

        static short Axis(float value)
        {
            return (short)(MathHelper.Clamp(value, -1, 1) * short.MaxValue);
        }
    }
}
