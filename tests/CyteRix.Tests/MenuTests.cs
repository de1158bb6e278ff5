/*
 * Tests of the menus from the splash through main menu, setup and character select, feeding stick
 * moves and button presses through GameDriver and reading the scene and the settings kept on
 * driver.Game. Cursor moves are made with Stick and a count; the large counts check that pickers
 * stop at their last item. The character select screen's private fields are read by name through
 * GameDriver.Get.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CyteRix.Tests
{
    public class MenuTests
    {
        static readonly Vector2 RIGHT = new Vector2(1, 0);
        static readonly Vector2 LEFT = new Vector2(-1, 0);
        static readonly Vector2 DOWN = new Vector2(0, -1);

        [Fact]
        public void SplashPlaysOnItsOwnIntoTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                // The first step already shows the splash, and with no input it moves on to the
                // main menu within 3000 steps.
                driver.Step();
                Assert.Equal(GameController.SCREEN.SPLASH0, driver.Scene);
                driver.StepUntil(() => driver.Scene == GameController.SCREEN.MAIN_MENU, 3000);
            }
        }

        [Fact]
        public void StartSkipsTheSplashAndBackOnTheMainMenuQuits()
        {
            using (GameDriver driver = new GameDriver())
            {
                bool exited = false;
                // Exiting is recorded by an event handler, so quitting can be checked without
                // ending the test run.
                driver.Game.Exiting += (sender, args) => exited = true;
                driver.Step(3);
                driver.Press(Buttons.Start);
                Assert.Equal(GameController.SCREEN.MAIN_MENU, driver.Scene);
                // Two drawn steps on the main menu must not quit; only Back does.
                driver.Step(2, draw: true);
                Assert.False(exited);
                driver.Press(Buttons.Back);
                Assert.True(exited);
            }
        }

        [Fact]
        public void MainMenuItemChoosesThePlayerCountForSetup()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                // Five steps right land on the item for three players, and A carries that count
                // into setup.
                driver.Stick(RIGHT, 5);
                driver.Press(Buttons.A);
                Assert.Equal(GameController.SCREEN.SETUP, driver.Scene);
                Assert.Equal(3, driver.Game.NumPlayers);
            }
        }

        [Fact]
        public void MainMenuCursorStopsAtTheLastItem()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                // Forty steps right stop at the last item, so five steps left come back to three
                // players; Start confirms like A.
                driver.Stick(RIGHT, 40);
                driver.Stick(LEFT, 5);
                driver.Press(Buttons.Start);
                Assert.Equal(3, driver.Game.NumPlayers);
            }
        }

        [Fact]
        public void SetupChoosesMapAndTimeForCharacterSelect()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToSetup();
                driver.Press(Buttons.A);
                driver.Stick(DOWN, 14);
                // B leaves the open picker while the setup screen stays up.
                driver.Press(Buttons.B);
                Assert.Equal(GameController.SCREEN.SETUP, driver.Scene);
                driver.Stick(DOWN, 13);
                driver.Press(Buttons.A);
                // Four steps right on the time picker give 90 seconds; A confirms it before Start
                // moves on.
                driver.Stick(RIGHT, 4);
                driver.Step(2, draw: true);
                driver.Press(Buttons.A);
                driver.Press(Buttons.Start);

                Assert.Equal(GameController.SCREEN.CHARACTERSELECT, driver.Scene);
                Assert.Equal("Map2", driver.Game.CurrentMap.MapName);
                Assert.Equal(SetupScreen.GAMETYPE.TIME, driver.Game.GameType);
                Assert.Equal(90, driver.Game.Time);
            }
        }

        [Fact]
        public void SetupPickersStopAtTheirEnds()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToSetup();
                driver.Press(Buttons.A);
                // Sixty steps down stop on the last map, Map6, and 200 steps right stop at 600
                // seconds.
                driver.Stick(DOWN, 60);
                driver.Press(Buttons.A);
                driver.Stick(DOWN, 13);
                driver.Press(Buttons.A);
                driver.Stick(RIGHT, 200);
                driver.Press(Buttons.A);
                driver.Press(Buttons.Start);
                Assert.Equal("Map6", driver.Game.CurrentMap.MapName);
                Assert.Equal(600, driver.Game.Time);
            }
        }

        [Fact]
        public void ScorePickerStepsPastTenByFives()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToSetup();
                driver.Stick(DOWN, 30);
                driver.Press(Buttons.A);
                // The score picker counts past ten by fives, so the value settles on 20.
                driver.Stick(RIGHT, 44);
                driver.Press(Buttons.A);
                driver.Press(Buttons.Start);
                Assert.Equal(SetupScreen.GAMETYPE.SCORE, driver.Game.GameType);
                Assert.Equal(20, driver.Game.Score);
            }
        }

        [Fact]
        public void StartInSetupWaitsForAConfirmedGameType()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToSetup();
                // Start does nothing with no game type, and one A after moving down does not yet
                // confirm one.
                driver.Press(Buttons.Start);
                Assert.Equal(GameController.SCREEN.SETUP, driver.Scene);
                driver.Stick(DOWN, 13);
                driver.Press(Buttons.A);
                driver.Press(Buttons.Start);
                Assert.Equal(GameController.SCREEN.SETUP, driver.Scene);
            }
        }

        [Fact]
        public void ClickedCountsOnlyThePress()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                // Holding A for 30 steps counts as one press: it opens setup, so the single B
                // after release brings back the main menu.
                driver.Pad(PlayerIndex.One, Buttons.A);
                driver.Step(30);
                driver.Pad(PlayerIndex.One);
                driver.Step();
                driver.Press(Buttons.B);
                Assert.Equal(GameController.SCREEN.MAIN_MENU, driver.Scene);
            }
        }

        [Fact]
        public void BackAndBOnARowLeaveSetupForTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToSetup();
                // Back and then B each take setup back to the main menu.
                driver.Press(Buttons.Back);
                Assert.Equal(GameController.SCREEN.MAIN_MENU, driver.Scene);
                driver.Step(80);
                driver.Press(Buttons.A);
                driver.Step(20);
                driver.Press(Buttons.B);
                Assert.Equal(GameController.SCREEN.MAIN_MENU, driver.Scene);
            }
        }

        [Fact]
        public void EveryPlayerLocksACharacterBeforeTheMatchStarts()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToCharacterSelect();
                Assert.Equal(GameController.SCREEN.CHARACTERSELECT, driver.Scene);
                driver.Stick(RIGHT, 6);
                // Player 1 locks with A, but Start waits while player 2 has not.
                driver.Press(Buttons.A);
                driver.Press(Buttons.Start);
                Assert.Equal(GameController.SCREEN.CHARACTERSELECT, driver.Scene);

                driver.Stick(LEFT, 1, PlayerIndex.Two);
                // Player 2 moves one left, inverts its look with Y and locks, giving the models
                // Aardvark and Squirrel and the Inverted values 1 and -1.
                driver.Press(Buttons.Y, PlayerIndex.Two);
                driver.Press(Buttons.A, PlayerIndex.Two);
                driver.Step(draw: true);
                driver.Press(Buttons.Start);

                Assert.Equal(GameController.SCREEN.GAME, driver.Scene);
                Assert.Equal("Aardvark", driver.Game.PlayerModels[0]);
                Assert.Equal("Squirrel", driver.Game.PlayerModels[1]);
                Assert.Equal(new[] { 1, -1 }, driver.Game.Inverted);
            }
        }

        [Fact]
        public void BUnlocksAndWithNobodyLockedGoesBackToSetup()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToCharacterSelect();
                // B first unlocks player 1; a second B, with nobody locked, returns to setup.
                driver.Press(Buttons.A);
                driver.Press(Buttons.B);
                Assert.Equal(GameController.SCREEN.CHARACTERSELECT, driver.Scene);
                driver.Press(Buttons.B);
                Assert.Equal(GameController.SCREEN.SETUP, driver.Scene);
            }
        }

        [Fact]
        public void ButtonSequencePlaysItsCueOnce()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToCharacterSelect();
                CharacterSelectScreen screen = GameDriver.Get<CharacterSelectScreen>(driver.Game, "m_CharacterSelect");
                Buttons[] sequence =
                {
                    Buttons.DPadUp, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadDown, Buttons.DPadLeft,
                    Buttons.DPadRight, Buttons.DPadLeft, Buttons.DPadRight, Buttons.LeftShoulder
                };
                foreach (Buttons button in sequence)
                {
                    driver.Press(button);
                }
                // The full sequence sets m_PlaySpecial and the next press clears it, so the cue
                // plays once.
                Assert.True(GameDriver.Get<bool>(screen, "m_PlaySpecial"));
                driver.Press(Buttons.RightShoulder);
                Assert.False(GameDriver.Get<bool>(screen, "m_PlaySpecial"));
            }
        }
    }
}
