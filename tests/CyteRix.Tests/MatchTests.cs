/*
 * Tests that play whole matches through GameDriver and check flight, shooting, scoring, respawn,
 * powerups, buffs, bears and how a match ends, using player fields and the shapes in
 * GameDriver.Shapes. Each test but one opens its own GameDriver in a using block, reaches a match
 * with ToMatch, moves players with Place, feeds input with Pad, Press or Stick, then advances with
 * Step or StepUntil before asserting. Private state such as m_Powerups and m_Projectiles is read
 * by field name through GameDriver.Get, so renaming those fields breaks these tests.
 * EachBuffIsUndoneWhenItEnds alone builds a bare Player and calls its Update by hand.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

namespace CyteRix.Tests
{
    public class MatchTests
    {
        /// <summary>
        /// Stick pushed straight up; passed to Stick it flies forward, and as the later Pad
        /// argument it pitches the view.
        /// </summary>
        static readonly Vector2 FORWARD = new Vector2(0, 1);

        /// <summary>
        /// Matches the texture name exactly and drops hidden shapes, so counts measure what is on
        /// screen rather than what was ever created.
        /// </summary>
        static IEnumerable<XNACS1Primitive> Shown(string texture)
        {
            return GameDriver.Shapes.Where(s => s.Visible && s.Texture == texture);
        }

        /// <summary>
        /// Player 2 at rest 40 ahead of player 1, who fires one shot at it.
        /// </summary>
        static void Shoot(GameDriver driver, Player shooter, Player target)
        {
            // Same X and height, 40 apart along Z, so a shot along +Z meets the target; callers
            // leave the shooter facing +Z, as ToMatch sets it.
            GameDriver.Place(shooter, new Vector3(256, 40, 100));
            GameDriver.Place(target, new Vector3(256, 40, 140));
            driver.Press(Buttons.RightTrigger);
            // Callers assert health and HUD straight after, so these steps must cover the shot's
            // flight across the 40 units.
            driver.Step(5);
        }

        static List<Powerup> Powerups(TWT_Game game)
        {
            // Called again at each check rather than kept, so every assertion reads the list as it
            // stands after the latest steps.
            return GameDriver.Get<List<Powerup>>(game, "m_Powerups");
        }

        [Fact]
        public void MatchStartsWithAPaneAndHudPerPlayer()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                float height = XNACS1Base.World.WorldDimension.Y;
                // Each camera sits two units ahead of its player along the way it faces.
                Assert.Equal(one.Position + 2 * one.FrontDirection, driver.Game.PersCamera0.Position);
                Assert.Equal(two.Position + 2 * two.FrontDirection, driver.Game.PersCamera1.Position);

                // With two players the screen splits into top and bottom halves: reticles at x 50,
                // at three quarters then one quarter of the world height, player 1 first.
                Assert.Equal(new[] { new Vector2(50, 3 * height / 4), new Vector2(50, height / 4) },
                    Shown("HUD/Reticle").Select(s => s.Center));
                // One note per point of health: two players at 8 give 16, and a single hit leaves
                // 15.
                Assert.Equal(16, GameDriver.Textured("HUD/HealthNote").Count(s => s.Visible));
                Assert.Equal(2, Shown("HUD/Radar").Count());
                Assert.Equal(2, GameDriver.Shapes.Count(s => s.Label == "Ready.... Go!"));
                // Two cornflower-blue shapes per powerup on the field: one powerup at the start
                // gives 2, and two powerups give 4 in APowerupAppearsEveryFourHundredFrames.
                Assert.Equal(2, GameDriver.Shapes.Count(s => s.Color == Color.CornflowerBlue));

                // The timer is the only visible shape with this texture and sits at the centre of
                // the world.
                XNACS1Primitive timer = Shown("HUD/Timer").Single();
                Assert.Equal(XNACS1Base.World.WorldDimension / 2, timer.Center);
                Assert.Equal("1:00", timer.Label);
                // A single step already turns 1:00 into 0:59; 40 more reach 0:58, matching the
                // 2400 steps after which a 60 second match ends.
                driver.Step(1, draw: true);
                Assert.Equal("0:59", timer.Label);
                driver.Step(40);
                Assert.Equal("0:58", timer.Label);
            }
        }

        [Fact]
        public void FourPlayersGetTheQuarters()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Argument 2 picks the four-player menu item; 0 gives two players elsewhere.
                TWT_Game game = driver.ToMatch(2);
                float height = XNACS1Base.World.WorldDimension.Y;
                // Four players take quarters: x 25 and 75 on the top row, then the same on the
                // bottom row.
                Assert.Equal(new[] { new Vector2(25, 3 * height / 4), new Vector2(75, 3 * height / 4),
                        new Vector2(25, height / 4), new Vector2(75, height / 4) },
                    Shown("HUD/Reticle").Select(s => s.Center));
                Player four = game.Players[3];
                Assert.Equal(four.Position + 2 * four.FrontDirection, driver.Game.PersCamera3.Position);
            }
        }

        [Fact]
        public void SticksAndBumpersFlyThePlayer()
        {
            using (GameDriver driver = new GameDriver())
            {
                Player one = driver.ToMatch().Players[0];
                // Reset to a known spot so the distance flown along Z can be bounded.
                GameDriver.Place(one, new Vector3(256, 40, 100));
                // Twenty steps of forward stick move 5 to 15 along +Z with X unchanged to two
                // decimals.
                driver.Stick(FORWARD, 20);
                Assert.InRange(one.Position.Z, 105, 115);
                Assert.Equal(256, one.Position.X, 2);

                // Ten steps of sideways look stick turn the player until its front points mostly
                // along +X; the right shoulder then climbs from 40 to between 45 and 60.
                driver.Pad(PlayerIndex.One, 0, default, new Vector2(1, 0));
                driver.Step(10);
                driver.Pad(PlayerIndex.One, Buttons.RightShoulder);
                driver.Step(20);
                // Releasing the pad leaves later steps idle so the checks see the state the input
                // left.
                driver.Pad(PlayerIndex.One);
                Assert.True(one.FrontDirection.X > 0.5f);
                Assert.InRange(one.Position.Y, 45, 60);
            }
        }

        [Fact]
        public void InvertedLookPitchesTheOtherWay()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToCharacterSelect();
                // Player 1 locks with A; player 2 presses Y before A, which records the inverted
                // look shown as -1 in driver.Game.Inverted.
                driver.Press(Buttons.A);
                driver.Press(Buttons.Y, PlayerIndex.Two);
                driver.Press(Buttons.A, PlayerIndex.Two);
                driver.Press(Buttons.Start);
                // The running match is read from the controller's private m_Game after Start.
                TWT_Game game = GameDriver.Get<TWT_Game>(driver.Game, "m_Game");
                driver.Pad(PlayerIndex.One, 0, default, FORWARD);
                driver.Pad(PlayerIndex.Two, 0, default, FORWARD);
                driver.Step(5);
                // The same forward look stick pitches player 1 up and the inverted player 2 down.
                Assert.True(game.Players[0].FrontDirection.Y > 0.2f);
                Assert.True(game.Players[1].FrontDirection.Y < -0.2f);
            }
        }

        [Fact]
        public void ArenaWallsAndGroundTurnThePlayerBack()
        {
            using (GameDriver driver = new GameDriver())
            {
                Player one = driver.ToMatch().Players[0];
                // Starts 400 along Z so 200 steps of forward flight with the left shoulder held
                // reach the far wall and the ground.
                GameDriver.Place(one, new Vector3(256, 40, 400));
                driver.Pad(PlayerIndex.One, Buttons.LeftShoulder, FORWARD);
                driver.Step(200);
                // The player is held at Z 500 to 505 and Y 7 to 8, stopped rather than passing out
                // of the arena.
                Assert.InRange(one.Position.Z, 500, 505);
                Assert.InRange(one.Position.Y, 7, 8);
                driver.Pad(PlayerIndex.One);
                driver.Step();
                // Once input stops, one step pushes the player back, up or level in Y and zero or
                // backward in Z.
                Assert.True(one.Velocity.Y >= 0 && one.Velocity.Z <= 0);
            }
        }

        [Fact]
        public void EvadeDashesOnceItsCooldownIsOver()
        {
            using (GameDriver driver = new GameDriver())
            {
                Player one = driver.ToMatch().Players[0];
                GameDriver.Place(one, new Vector3(256, 40, 100));
                // Holding the left trigger does nothing for 99 steps; on the 100th the dash lifts
                // Y velocity above 4, and 100 steps later it has faded below 1.
                driver.Pad(PlayerIndex.One, Buttons.LeftTrigger);
                driver.Step(99);
                // Exactly zero also shows a placed, idle player does not drift.
                Assert.Equal(Vector3.Zero, one.Velocity);
                driver.Step();
                Assert.True(one.Velocity.Y > 4);
                driver.Step(100);
                Assert.True(System.Math.Abs(one.Velocity.Y) < 1);
            }
        }

        [Fact]
        public void PlayersThatMeetBumpApart()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                GameDriver.Place(one, new Vector3(256, 40, 100));
                // Nine apart along Z with player 1 moving at 1 toward player 2; after one step the
                // push has moved speed to player 2 and the gap stays at least 9.9, a float margin
                // below 9.
                GameDriver.Place(two, new Vector3(256, 40, 109));
                one.Velocity = new Vector3(0, 0, 1);
                driver.Step();
                Assert.True(two.Velocity.Z > 0.5f && one.Velocity.Z < 0.5f);
                Assert.True(two.Position.Z - one.Position.Z >= 9.9f);
            }
        }

        [Fact]
        public void AShotThatReachesAnotherPlayerHitsIt()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                Shoot(driver, one, two);
                // The target drops from 8 to 7 while the shooter keeps its 8.
                Assert.Equal(7, two.Health);
                Assert.Equal(8, one.Health);
                Assert.Equal(15, GameDriver.Textured("HUD/HealthNote").Count(s => s.Visible));
                string[] edges = { "HUD/Top", "HUD/Bottom", "HUD/Left", "HUD/Right" };
                // A hit shows exactly two of the four edge indicators.
                Assert.Equal(2, GameDriver.Shapes.Count(s => s.Visible && edges.Contains(s.Texture)));
            }
        }

        [Fact]
        public void AHitShowsTheSideItCameFrom()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                // One turns half round to look along -Z, two a quarter round to look along +X, so
                // a shot from one comes from two's left.
                driver.Pad(PlayerIndex.One, 0, default, new Vector2(1, 0));
                // Nineteen steps of full sideways stick turn a quarter round, so player 2 stops
                // after 19 and player 1 goes on for 38, a half turn.
                driver.Pad(PlayerIndex.Two, 0, default, new Vector2(1, 0));
                driver.Step(19);
                driver.Pad(PlayerIndex.Two);
                driver.Step(19);
                // Swapped after turning: player 1 at 140 looks back along -Z toward player 2 at
                // 100.
                GameDriver.Place(one, new Vector3(256, 40, 140));
                GameDriver.Place(two, new Vector3(256, 40, 100));
                driver.Press(Buttons.RightTrigger);
                driver.Step(5);
                Assert.Equal(7, two.Health);
                Assert.Single(Shown("HUD/Left"));
                Assert.Empty(Shown("HUD/Right"));
            }
        }

        [Fact]
        public void TheTriggerFiresOnceEveryTwentyFrames()
        {
            using (GameDriver driver = new GameDriver())
            {
                Player one = driver.ToMatch().Players[0];
                // Held for 41 steps with shots 20 apart, a count of 3 means the first shot fires
                // on the first step, then the 21st and 41st; 40 steps would give only 2.
                GameDriver.Place(one, new Vector3(256, 40, 20));
                driver.Pad(PlayerIndex.One, Buttons.RightTrigger);
                driver.Step(41);
                // The count also shows no shot leaves the list within these steps.
                Assert.Equal(3, GameDriver.Get<List<Projectile>>(one, "m_Projectiles").Count);
            }
        }

        [Fact]
        public void ShotsPassBesideAPlayerAndEndOnTheGround()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                GameDriver.Place(one, new Vector3(256, 40, 100));
                // Six to the side of the shot's line, player 2 is missed and keeps all 8 health
                // after 20 steps.
                GameDriver.Place(two, new Vector3(262, 40, 140));
                driver.Press(Buttons.RightTrigger);
                driver.Step(20);
                Assert.Equal(8, two.Health);

                // Five steps of down look pitch player 1 toward the ground before a single shot is
                // fired.
                driver.Pad(PlayerIndex.One, 0, default, new Vector2(0, -1));
                driver.Step(5);
                driver.Pad(PlayerIndex.One, Buttons.RightTrigger);
                driver.Step();
                driver.Pad(PlayerIndex.One);
                // The newest projectile is the one just fired; it is still alive 9 steps on and
                // gone 2 steps later when it reaches the ground.
                Projectile shot = GameDriver.Get<List<Projectile>>(one, "m_Projectiles").Last();
                driver.Step(9);
                Assert.True(shot.Alive);
                driver.Step(2);
                Assert.False(shot.Alive);
            }
        }

        [Fact]
        public void AKillScoresAndTheVictimRespawnsAfterItsCountdown()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                // One kill gives player 1 a score and player 2 a deaf.
                driver.ShootDown(one, two);
                Assert.Equal(1, one.Scores);
                Assert.Equal(1, two.Deafs);
                Assert.True(two.Died);
                // One step is needed before the kill messages and the respawn countdown show.
                driver.Step();
                Assert.True(GameDriver.Says("You have deafened player 2"));
                Assert.Single(Shown("HUD/RespawnIn4"));
                // Player 2's reticle in the lower half is hidden while it is dead.
                Assert.DoesNotContain(Shown("HUD/Reticle"), s => s.CenterY < 30);

                // The respawn restores full health of 8 at height 10 and brings back both
                // reticles.
                driver.StepUntil(() => !two.Died, 200);
                Assert.Equal(8, two.Health);
                Assert.Equal(10, two.Position.Y);
                Assert.Equal(2, Shown("HUD/Reticle").Count());
                driver.Step();
                Assert.True(GameDriver.Says("Player 1 has deafened you."));
            }
        }

        [Fact]
        public void ARespawnComesTwoHundredFramesAfterTheDeathFrame()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                driver.ShootDown(one, two);
                // Counting from where ShootDown leaves the match, player 2 is still dead after 199
                // steps and back on the 200th, so changing the respawn delay moves both numbers.
                driver.Step(199);
                Assert.True(two.Died);
                driver.Step();
                Assert.False(two.Died);
            }
        }

        [Fact]
        public void APowerupGrantsItsBuffUntilItsCountdownEnds()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0];
                Powerup powerup = Powerups(game).Single();
                // Placing player 1 on the only powerup lets three steps collect it.
                GameDriver.Place(one, powerup.Position);
                driver.Step(3);
                Buff buff = one.Buffs.Single();
                Assert.Contains(GameDriver.Shapes, s => s.Label != null && s.Label.StartsWith("You received the"));
                XNACS1Primitive icon = GameDriver.Textured("HUD/Powerup/").Single();
                // The first icon starts the row, 2.5 right of the health bar.
                HealthBar bar = one.HUD.HealthBar;
                Assert.Equal(bar.Center.X + bar.Width + 2.5f, icon.CenterX);
                // Collected, the powerup leaves the list and both of its blue shapes go.
                Assert.Empty(Powerups(game));
                Assert.Equal(0, GameDriver.Shapes.Count(s => s.Color == Color.CornflowerBlue));

                // 800 steps outlast the buff; its icon is then removed from the shape list, not
                // only hidden.
                driver.Step(800);
                Assert.Empty(one.Buffs);
                Assert.DoesNotContain(icon, GameDriver.Shapes);
            }
        }

        [Fact]
        public void APowerupAppearsEveryFourHundredFrames()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                // Far corners at height 90 keep both players away from powerups so none is taken
                // while counting.
                GameDriver.Place(game.Players[0], new Vector3(10, 90, 10));
                GameDriver.Place(game.Players[1], new Vector3(500, 90, 500));
                // One powerup through 399 steps and a second on the 400th, shown by four blue
                // shapes.
                driver.Step(399);
                Assert.Single(Powerups(game));
                driver.Step();
                Assert.Equal(2, Powerups(game).Count);
                Assert.Equal(4, GameDriver.Shapes.Count(s => s.Color == Color.CornflowerBlue));
            }
        }

        [Fact]
        public void EachBuffIsUndoneWhenItEnds()
        {
            XNACS1PerspectiveCamera camera = new XNACS1PerspectiveCamera();
            // Built without a GameDriver so Update can be called directly, with only the player
            // itself in its OtherPlayers list.
            Player one = new Player("Penguin", new Vector3(256, 40, 256), camera, -1, 1, 1, 1, "Map1");
            one.OtherPlayers = new List<Player> { one };
            Terrain terrain = new Terrain();
            BoundingBox bounds = new BoundingBox(Vector3.Zero, new Vector3(512, 96, 512));
            Buff[] buffs =
            {
                new Buff_Armor(one), new Buff_Chord(one), new Buff_DoubleDamage(one), new Buff_Fire(one),
                new Buff_Homing(one), new Buff_Ice(one), new Buff_Invisibility(one), new Buff_RapidFire(one),
                new Buff_Speed(one)
            };
            // The same player is used throughout, so each buff starts from the stats the previous
            // one restored.
            foreach (Buff buff in buffs)
            {
                string before = Stats(one);
                one.Buffs.Add(buff);
                // One Update applies the buff, and Stats must show a change.
                one.Update(new GamePadState(), camera, bounds, terrain);
                string applied = Stats(one);
                Assert.NotEqual(before, applied);
                // A second one of the kind, ended before its first update, changes nothing.
                ((Buff)System.Activator.CreateInstance(buff.GetType(), one)).End();
                Assert.Equal(applied, Stats(one));
                // 800 updates cover every buff's run; afterward the list is empty and every stat
                // matches its value before.
                for (int i = 0; i < 800; i++)
                {
                    one.Update(new GamePadState(), camera, bounds, terrain);
                }
                Assert.Empty(one.Buffs);
                Assert.Equal(before, Stats(one));
            }
        }

        /// <summary>
        /// Joins ten values into one string so one comparison covers them all; membership in
        /// ModelObject's private static s_DrawSet catches a buff that hides the model.
        /// </summary>
        static string Stats(Player player)
        {
            List<ModelObject> drawn = (List<ModelObject>)typeof(ModelObject).GetField("s_DrawSet", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return string.Join(" ", player.Armor, player.AmountToShoot, player.Damage, player.HomingRadius, player.HomingRate,
                player.ReloadTime, player.Acceleration, player.MaxSpeed, player.Modifiers.Count, drawn.Contains(player.PlayerModel));
        }

        [Fact]
        public void FireShotsBurnTheirTarget()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                one.Buffs.Add(new Buff_Fire(one));
                Shoot(driver, one, two);
                // The fire hit leaves one debuff; moving player 2 away keeps further shots from
                // landing.
                Assert.Single(two.Debuffs);
                GameDriver.Place(two, new Vector3(500, 90, 500));
                driver.Step(360);
                // After the burn runs its 360 steps, 8 minus the hit and the burn leaves 4.5 and
                // no debuff.
                Assert.Equal(4.5f, two.Health);
                Assert.Empty(two.Debuffs);

                // The last quarter, taken when the burn runs out, can deafen too.
                Shoot(driver, one, two);
                // Set after the second hit so the rest of the burn removes exactly the last of the
                // health.
                two.Health = 2.25f;
                GameDriver.Place(two, new Vector3(500, 90, 500));
                driver.Step(360);
                // A burn kill scores for the shooter.
                Assert.Equal(1, one.Scores);
            }
        }

        [Fact]
        public void IceShotsSlowForEightyFramesAndAKillLeavesTheSpeed()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                Player one = game.Players[0], two = game.Players[1];
                one.Buffs.Add(new Buff_Ice(one));
                Shoot(driver, one, two);
                // An ice hit halves acceleration from 0.06 to 0.03, and 80 steps restore it.
                Assert.Equal(0.03f, two.Acceleration, 5);
                GameDriver.Place(two, new Vector3(500, 90, 500));
                driver.Step(80);
                Assert.Equal(0.06f, two.Acceleration, 5);

                driver.ShootDown(one, two);
                // 250 steps outlast the 200-step respawn; the respawned player has its normal
                // acceleration 0.06 and top speed 1.5.
                driver.Step(250);
                Assert.Equal(0.06f, two.Acceleration, 5);
                Assert.Equal(1.5f, two.MaxSpeed, 5);
            }
        }

        [Fact]
        public void BearsAppearShootAndDropTwoPowerupsWhenShotDown()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch(0, score: true);
                Player one = game.Players[0], two = game.Players[1];
                GameDriver.Place(one, new Vector3(10, 90, 10));
                GameDriver.Place(two, new Vector3(500, 90, 500));
                // Both players are kept in far corners while stepping up to 6000 steps for a bear
                // to join the player list.
                driver.StepUntil(() => game.Players.Count > 2, 6000);
                NPC bear = (NPC)game.Players[2];

                // Player 1 is put 100 along -Z from the bear so the bear has a target in reach.
                GameDriver.Place(one, bear.Position + new Vector3(0, 0, -100));
                List<Projectile> shots = GameDriver.Get<List<Projectile>>(bear, "m_Projectiles");
                driver.StepUntil(() => shots.Count > 0, 100);
                Vector3 start = GameDriver.Get<Vector3>(shots[0], "m_Center");
                driver.Step(10);
                // A bear shot moves 10 units in 10 steps, one per step to the nearest whole unit.
                Assert.Equal(10, (GameDriver.Get<Vector3>(shots[0], "m_Center") - start).Length(), 0);
                driver.StepUntil(() => one.Health < 8, 300);
                // By the time it hits, the bear faces player 1 to within a dot product of 0.99.
                Assert.True(Vector3.Dot(bear.FrontDirection, Vector3.Normalize(one.Position - bear.Position)) > 0.99f);

                int powerups = Powerups(game).Count;
                // Thirty along -Z and one below the bear, with the trigger held, player 1 brings
                // the bear down within 60 steps, adding two powerups.
                GameDriver.Place(one, bear.Position + new Vector3(0, -1, -30));
                driver.Pad(PlayerIndex.One, Buttons.RightTrigger);
                driver.StepUntil(() => !game.Players.Contains(bear), 60);
                Assert.Equal(powerups + 2, Powerups(game).Count);
            }
        }

        [Fact]
        public void ATimeMatchEndsWhenTheTimerReachesZero()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch();
                GameDriver.Place(game.Players[0], new Vector3(10, 90, 10));
                GameDriver.Place(game.Players[1], new Vector3(500, 90, 500));
                // 2398 steps leave the 60 second match two short of its end.
                driver.Step(2398);
                // A powerup taken on the last frame is ended once only.
                GameDriver.Place(game.Players[0], Powerups(game)[0].Position);
                driver.Step();
                // The 2399th step shows 0:00 but stays in the match; the next step opens the end
                // table with player 2 and its deafs.
                Assert.Equal(GameController.SCREEN.GAME, driver.Scene);
                Assert.Equal("0:00", Shown("HUD/Timer").Single().Label);
                driver.Step();
                Assert.Equal(GameController.SCREEN.END_GAME_STATS, driver.Scene);
                Assert.True(GameDriver.Says("Player 2") && GameDriver.Says("Deafs"));
            }
        }

        [Fact]
        public void AScoreMatchEndsWhenAPlayerReachesTheTarget()
        {
            using (GameDriver driver = new GameDriver())
            {
                TWT_Game game = driver.ToMatch(0, score: true);
                Player one = game.Players[0], two = game.Players[1];
                // score: true sets a target of one kill.
                Assert.Equal(1, driver.Game.Score);
                driver.ShootDown(one, two);
                // The kill reaches the target, yet the switch to the end table comes one step
                // later.
                Assert.Equal(GameController.SCREEN.GAME, driver.Scene);
                driver.Step();
                Assert.Equal(GameController.SCREEN.END_GAME_STATS, driver.Scene);
                List<string> labels = GameDriver.Shapes.Select(s => s.Label).ToList();
                // Each row is a name, its scores and its deafs: player 1 with 1 and 0, player 2
                // with 0 and 1.
                Assert.Equal(new[] { "Player 1", "1", "0", "Player 2", "0", "1" }, labels.Skip(labels.IndexOf("Player 1")).Take(6));
            }
        }
    }
}
