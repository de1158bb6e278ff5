/*
 * Tests of the pause menu and the end-of-match table, each starting a two-player match through
 * GameDriver. Pause opens the pause menu with Start and then steps 20 times; ToEndScreen builds on
 * it, scoring one kill and choosing quit, so four of the five tests begin at an end table with one
 * kill for player 1. Rows of the end screen are picked by holding the stick down for different
 * counts, and each choice must remove the EndMatchScreen shapes and lead on to a new match.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

namespace CyteRix.Tests
{
    public class PauseAndEndTests
    {
        static readonly Vector2 DOWN = new Vector2(0, -1);

        static void Pause(GameDriver driver)
        {
            driver.Press(Buttons.Start);
            Assert.Equal(GameController.SCREEN.PAUSE_MENU, driver.Scene);
            driver.Step(20);
        }

        /// <summary>
        /// A 60 second match of two, quit from the pause menu after a kill by player 1.
        /// </summary>
        static TWT_Game ToEndScreen(GameDriver driver)
        {
            TWT_Game game = driver.ToMatch();
            Player one = game.Players[0], two = game.Players[1];
            driver.ShootDown(one, two);
            Pause(driver);
            // Ten steps down reach the quit row of the pause menu.
            driver.Stick(DOWN, 10);
            driver.Press(Buttons.A);
            Assert.Equal(GameController.SCREEN.END_GAME_STATS, driver.Scene);
            driver.Step(20);
            return game;
        }

        [Fact]
        public void ContinueResumesTheSameMatch()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                // Thirty steps of flight give the player speed so the pause can be seen to hold it
                // still.
                driver.Stick(new Vector2(0, 1), 30);
                XNACS1Primitive timer = GameDriver.Shapes.Single(s => s.Texture == "HUD/Timer");
                Pause(driver);
                Vector3 position = game.Players[0].Position;
                string time = timer.Label;
                // The pause screen turns off 3D drawing and lists players with their scores.
                Assert.False(XNACS1Base.World.Drawing3D);
                Assert.True(GameDriver.Says("Player 1") && GameDriver.Says("Player 2") && GameDriver.Says("Scores"));
                driver.Step(40, draw: true);
                // Forty drawn steps while paused leave the player and the timer untouched.
                Assert.Equal(position, game.Players[0].Position);
                driver.Pad(PlayerIndex.One, Buttons.A);
                driver.Step();
                driver.Pad(PlayerIndex.One);

                Assert.Equal(GameController.SCREEN.GAME, driver.Scene);
                Assert.True(XNACS1Base.World.Drawing3D);
                // Continue returns to the same match object, not a new one, with 3D drawing back
                // and no end-screen shapes.
                Assert.Same(game, GameDriver.Get<TWT_Game>(driver.Game, "m_Game"));
                Assert.Equal(time, timer.Label);
                Assert.Empty(GameDriver.Textured("EndMatchScreen/"));
                driver.Step();
                // One step after resuming, the player moves again on its kept speed.
                Assert.NotEqual(position, game.Players[0].Position);
            }
        }

        [Fact]
        public void QuitShowsTheEndTableAndLeavesNoMatchShapes()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToEndScreen(driver);
                var labels = GameDriver.Shapes.Select(s => s.Label).ToList();
                Assert.Equal(new[] { "Player 1", "1", "0", "Player 2", "0", "1" }, labels.Skip(labels.IndexOf("Player 1")).Take(6));
                // Quitting removes every HUD shape, and the end table offers no Continue.
                Assert.Empty(GameDriver.Textured("HUD/"));
                Assert.Empty(GameDriver.Textured("EndMatchScreen/Continue"));
            }
        }

        [Fact]
        public void RematchStartsANewMatchWithTheSameSettings()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = ToEndScreen(driver);
                // A on the first row is a rematch: two players, scores back to 0, the same
                // character for player 2 and the timer reset to 1:00.
                driver.Press(Buttons.A);
                Assert.Equal(GameController.SCREEN.GAME, driver.Scene);
                Assert.Equal(2, game.Players.Count);
                Assert.All(game.Players, p => Assert.Equal(0, p.Scores));
                Assert.Equal("PenguinModel", game.Players[1].PlayerModel.Model);
                Assert.Equal("1:00", GameDriver.Shapes.Single(s => s.Texture == "HUD/Timer").Label);
                Assert.Empty(GameDriver.Textured("EndMatchScreen/"));
            }
        }

        [Fact]
        public void CharacterSelectChoiceLeadsToANewMatch()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToEndScreen(driver);
                // Six steps down reach the character select row, 11 the setup row and 20 the main
                // menu row.
                driver.Stick(DOWN, 6);
                driver.Press(Buttons.A);
                Assert.Equal(GameController.SCREEN.CHARACTERSELECT, driver.Scene);
                Assert.Empty(GameDriver.Textured("EndMatchScreen/"));
                driver.Step(25);
                driver.MatchFromCharacterSelect();
            }
        }

        [Fact]
        public void SetupChoiceLeadsToANewMatch()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToEndScreen(driver);
                driver.Stick(DOWN, 11);
                driver.Press(Buttons.A);
                Assert.Equal(GameController.SCREEN.SETUP, driver.Scene);
                Assert.Empty(GameDriver.Textured("EndMatchScreen/"));
                driver.Step(20);
                driver.CharacterSelectFromSetup(score: true);
                driver.MatchFromCharacterSelect();
                Assert.Equal(SetupScreen.GAMETYPE.SCORE, driver.Game.GameType);
            }
        }

        [Fact]
        public void MainMenuChoiceLeadsToANewMatch()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToEndScreen(driver);
                driver.Stick(DOWN, 20);
                driver.Press(Buttons.A);
                Assert.Equal(GameController.SCREEN.MAIN_MENU, driver.Scene);
                Assert.Empty(GameDriver.Textured("EndMatchScreen/"));
                driver.Step(80);
                // Choosing item 1 on the main menu gives a three-player match.
                driver.SetupFromMainMenu(1);
                driver.CharacterSelectFromSetup();
                Assert.Equal(3, driver.MatchFromCharacterSelect().Players.Count);
            }
        }
    }
}
