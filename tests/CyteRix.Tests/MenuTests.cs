using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CyteRix.Tests
{
    public class MenuTests
    {
        [Fact]
        public void SplashPlaysOnItsOwnIntoTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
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
                driver.Game.Exiting += (sender, args) => exited = true;
                driver.Step(3);
                driver.Press(Buttons.Start);
                Assert.Equal(GameController.SCREEN.MAIN_MENU, driver.Scene);
                driver.Step(2, draw: true);
                Assert.False(exited);
                driver.Press(Buttons.Back);
                Assert.True(exited);
            }
        }
    }
}
