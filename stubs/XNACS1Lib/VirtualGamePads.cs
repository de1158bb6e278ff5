// Gamepad stand-in: these machines have no gamepads. When SDL finds no joystick at start, four
// SDL virtual game controllers are attached; MonoGame then reports them as pads One to Four. The
// keyboard drives one of them at a time (F1..F4 choose it), and a test may set a pad's state.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace XNACS1Lib
{
    public static class VirtualGamePads
    {
        const string SDL = "libSDL2-2.0.so.0";
        const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;
        const int NUM_AXES = 6;

        // SDL's virtual controller order: A B X Y Back Guide Start LeftStick RightStick LB RB
        // DPadUp DPadDown DPadLeft DPadRight.
        static readonly Buttons[] BUTTONS =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };

        static readonly Keys[] BUTTON_KEYS =
        {
            Keys.Space, Keys.B, Keys.X, Keys.Y, Keys.Escape, Keys.None, Keys.Enter,
            Keys.None, Keys.None, Keys.Q, Keys.E,
            Keys.I, Keys.K, Keys.J, Keys.L
        };

        [DllImport(SDL)] static extern int SDL_NumJoysticks();
        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern void SDL_JoystickUpdate();

        static IntPtr[] s_Pads = new IntPtr[0];
        static int s_KeyboardPad;
        static KeyboardState s_LastKeys;

        /// <summary>
        /// Called once SDL is up (after the Game constructor); does nothing where real pads are found.
        /// </summary>
        internal static void Attach()
        {
            s_Pads = new IntPtr[0];
            s_KeyboardPad = 0;
            s_LastKeys = new KeyboardState();
            if (SDL_NumJoysticks() != 0)
            {
                return;
            }
            s_Pads = new IntPtr[4];
            for (int i = 0; i < s_Pads.Length; i++)
            {
                s_Pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, NUM_AXES, BUTTONS.Length, 0));
            }
        }

        /// <summary>
        /// Sets what pad <paramref name="index"/> reports from now on.
        /// </summary>
        public static void SetState(PlayerIndex index, GamePadState state)
        {
            IntPtr pad = s_Pads[(int)index];
            short[] axes =
            {
                Axis(state.ThumbSticks.Left.X), Axis(-state.ThumbSticks.Left.Y),
                Axis(state.ThumbSticks.Right.X), Axis(-state.ThumbSticks.Right.Y),
                Trigger(state.Triggers.Left), Trigger(state.Triggers.Right)
            };
            for (int i = 0; i < axes.Length; i++)
            {
                SDL_JoystickSetVirtualAxis(pad, i, axes[i]);
            }
            for (int i = 0; i < BUTTONS.Length; i++)
            {
                SDL_JoystickSetVirtualButton(pad, i, (byte)(state.IsButtonDown(BUTTONS[i]) ? 1 : 0));
            }
            SDL_JoystickUpdate();
        }

        static short Axis(float value)
        {
            return (short)Math.Round(MathHelper.Clamp(value, -1, 1) * 32767);
        }

        /// <summary>
        /// SDL reads a virtual controller's trigger over the axis' whole range: released is -32768.
        /// </summary>
        static short Trigger(float value)
        {
            return (short)Math.Round(-32768 + MathHelper.Clamp(value, 0, 1) * 65535);
        }

        /// <summary>
        /// Puts the keyboard's state on the pad it drives, whenever the keyboard changes.
        /// </summary>
        internal static void UpdateFromKeyboard(KeyboardState keys)
        {
            if (s_Pads.Length == 0 || keys.Equals(s_LastKeys))
            {
                return;
            }
            s_LastKeys = keys;
            Keys[] choose = { Keys.F1, Keys.F2, Keys.F3, Keys.F4 };
            for (int i = 0; i < choose.Length; i++)
            {
                if (keys.IsKeyDown(choose[i]) && i != s_KeyboardPad)
                {
                    SetState((PlayerIndex)s_KeyboardPad, new GamePadState());
                    s_KeyboardPad = i;
                }
            }

            Buttons buttons = 0;
            for (int i = 0; i < BUTTONS.Length; i++)
            {
                if (BUTTON_KEYS[i] != Keys.None && keys.IsKeyDown(BUTTON_KEYS[i]))
                {
                    buttons |= BUTTONS[i];
                }
            }
            Vector2 left = Stick(keys, Keys.A, Keys.D, Keys.S, Keys.W);
            Vector2 right = Stick(keys, Keys.Left, Keys.Right, Keys.Down, Keys.Up);
            float leftTrigger = keys.IsKeyDown(Keys.Z) ? 1 : 0;
            float rightTrigger = keys.IsKeyDown(Keys.C) ? 1 : 0;
            SetState((PlayerIndex)s_KeyboardPad, new GamePadState(left, right, leftTrigger, rightTrigger, buttons));
        }

        static Vector2 Stick(KeyboardState keys, Keys left, Keys right, Keys down, Keys up)
        {
            return new Vector2((keys.IsKeyDown(right) ? 1 : 0) - (keys.IsKeyDown(left) ? 1 : 0),
                (keys.IsKeyDown(up) ? 1 : 0) - (keys.IsKeyDown(down) ? 1 : 0));
        }
    }
}
