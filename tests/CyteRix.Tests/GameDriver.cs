using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyteRix.Tests
{
    /// <summary>
    /// Runs the program's own GameController one update at a time, with the pads set through the
    /// gamepad stand-in.
    /// </summary>
    public sealed class GameDriver : IDisposable
    {
        public readonly GameController Game = new GameController();

        public GameDriver()
        {
            // The same random draws on every run.
            typeof(XNACS1Base).GetField("s_Random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Random(1));
            Game.IsFixedTimeStep = false;
            Game.InactiveSleepTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Draws only when asked: the software renderer here is slow, and the tests read state.
        /// </summary>
        public void Step(int frames = 1, bool draw = false)
        {
            for (int i = 0; i < frames; i++)
            {
                if (!draw)
                {
                    Game.SuppressDraw();
                }
                Game.RunOneFrame();
            }
        }

        public GameController.SCREEN Scene
        {
            get { return Get<GameController.SCREEN>(Game, "m_CurrentScene"); }
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public void Pad(PlayerIndex index, Buttons buttons = 0, Vector2 left = default, Vector2 right = default)
        {
            float leftTrigger = (buttons & Buttons.LeftTrigger) != 0 ? 1 : 0;
            float rightTrigger = (buttons & Buttons.RightTrigger) != 0 ? 1 : 0;
            VirtualGamePads.SetState(index, new GamePadState(left, right, leftTrigger, rightTrigger, buttons));
        }

        /// <summary>
        /// Holds the buttons on pad One for one update, then lets go for one.
        /// </summary>
        public void Press(Buttons buttons, PlayerIndex index = PlayerIndex.One)
        {
            Pad(index, buttons);
            Step();
            Pad(index);
            Step();
        }

        /// <summary>
        /// Holds the left stick on a pad for the given updates, then lets go.
        /// </summary>
        public void Stick(Vector2 left, int frames, PlayerIndex index = PlayerIndex.One)
        {
            Pad(index, 0, left);
            Step(frames);
            Pad(index);
        }

        /// <summary>
        /// From the start of the program to the main menu, ready for a choice.
        /// </summary>
        public void ToMainMenu()
        {
            Step();
            Press(Buttons.Start);
            Step(80);
        }

        /// <summary>
        /// Main menu item 0, 1 or 2 (2, 3 or 4 players), then waits for setup to slide in.
        /// </summary>
        public void ToSetup(int item = 0)
        {
            ToMainMenu();
            SetupFromMainMenu(item);
        }

        public void SetupFromMainMenu(int item = 0)
        {
            Stick(new Vector2(1, 0), 5 * item);
            Press(Buttons.A);
            Step(20);
        }

        /// <summary>
        /// Setup with a confirmed 60 second TIME match, then on to character select.
        /// </summary>
        public void ToCharacterSelect(int item = 0)
        {
            ToSetup(item);
            CharacterSelectFromSetup();
        }

        /// <summary>
        /// Confirms a 60 second TIME match, or with <paramref name="score"/> a SCORE match to 1.
        /// </summary>
        public void CharacterSelectFromSetup(bool score = false)
        {
            Stick(new Vector2(0, -1), score ? 30 : 13);
            Press(Buttons.A);
            Press(Buttons.A);
            Press(Buttons.Start);
            Step(25);
        }

        /// <summary>
        /// Every player locks its default character and the match runs its first update.
        /// </summary>
        public TWT_Game MatchFromCharacterSelect()
        {
            for (int i = 0; i < Game.NumPlayers; i++)
            {
                Press(Buttons.A, (PlayerIndex)i);
            }
            Press(Buttons.Start);
            Assert.Equal(GameController.SCREEN.GAME, Scene);
            return Get<TWT_Game>(Game, "m_Game");
        }

        /// <summary>
        /// From the start to the first update of a match: a 60 second TIME match, or with
        /// <paramref name="score"/> a SCORE match to 1; every player on its default character.
        /// </summary>
        public TWT_Game ToMatch(int item = 0, bool score = false)
        {
            ToSetup(item);
            CharacterSelectFromSetup(score);
            return MatchFromCharacterSelect();
        }

        /// <summary>
        /// Puts the player at rest at a place; with no right stick it looks along +Z.
        /// </summary>
        public static void Place(Player player, Vector3 position)
        {
            player.Position = position;
            player.Velocity = Vector3.Zero;
        }

        /// <summary>
        /// Player two, down to one health, at rest 40 ahead of player one, who fires until it falls.
        /// </summary>
        public void ShootDown(Player one, Player two)
        {
            two.Health = 1;
            Place(one, new Vector3(256, 40, 100));
            Place(two, new Vector3(256, 40, 140));
            Pad(PlayerIndex.One, Buttons.RightTrigger);
            StepUntil(() => two.Died, 10);
            Pad(PlayerIndex.One);
        }

        /// <summary>
        /// The 2D shapes in the order they are drawn.
        /// </summary>
        public static List<XNACS1Primitive> Shapes
        {
            get { return (List<XNACS1Primitive>)typeof(XNACS1Primitive).GetField("s_DrawSet", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        /// <summary>
        /// The 2D shapes whose art name starts with the given prefix.
        /// </summary>
        public static IEnumerable<XNACS1Primitive> Textured(string prefix)
        {
            return Shapes.Where(s => s.Texture != null && s.Texture.StartsWith(prefix));
        }

        public static bool Says(string label)
        {
            return Shapes.Any(s => s.Label == label);
        }

        /// <summary>
        /// Steps until the condition holds, failing after the given number of updates.
        /// </summary>
        public void StepUntil(Func<bool> condition, int limit = 2000)
        {
            for (int i = 0; i < limit && !condition(); i++)
            {
                Step();
            }
            Assert.True(condition());
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
