/*
 * Simulates one combatant driven by a gamepad, once per frame. It reads the stick and button
 * state, turns the camera, applies thrust, drag, and bounces off the terrain and the world box,
 * fires projectiles and plays a musical cue for each shot that depends on the map. Update is the
 * per-frame entry point: it runs buffs and debuffs, then movement, then HandleFiring, then the
 * HUD, and it advances this player's projectiles on every call. Players change each other's state
 * through public members: UpdateProjectiles and FireDebuff call HandleDeath on the victim, passing
 * the killer, and that updates the killer's score and messages. The game sets OtherPlayers to one
 * list that holds every player, this one included, so each loop over it skips this.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace CyteRix
{
    public class Player
    {
        protected const float m_DEFAULT_MAX_SPEED = 1.5f;
        /// <summary>
        /// The fraction of velocity lost each frame. With the left stick fully forward and the
        /// default thrust of 0.06, speed settles where v = 0.96 × (v + 0.06), which is 1.44 units
        /// per frame.
        /// </summary>
        protected const float m_AIR_RESISTANCE = 0.04f;
        /// <summary>
        /// How far ahead of the player's centre, along the look direction, the camera is placed
        /// each frame.
        /// </summary>
        protected const float m_DEFAULT_CAMERA_DIST = 2f;
        protected const float m_DEFAULT_ACCELERATION = 0.06f;
        /// <summary>
        /// The default number of frames between shots. It is also the value the rapid-fire sound
        /// limiter is set to when Extensions.TwoExist reports rapid fire.
        /// </summary>
        protected const int m_DEFAULT_RELOAD_TIME = 20;
        protected const float m_DEFAULT_DAMAGE = 1f;
        protected const float m_DEFAULT_HOMING = 0.05f;
        /// <summary>
        /// A player whose centre lies farther than this from the aim line is not chosen as a homing
        /// target.
        /// </summary>
        protected const float m_DEFAULT_HOMING_RADIUS = 3f;
        protected const float m_DEFAULT_ARMOR = 1f;
        protected const int m_DEFAULT_AMOUNTTOSHOOT = 1;
        private const int m_DEFAULT_RESPAWN_TIME = 2 * 100;

        /// <summary>
        /// The speed an evade sets directly, replacing the current velocity rather than adding to
        /// it.
        /// </summary>
        protected float m_EvadeSpeed = 5f;
        /// <summary>
        /// Frames left before the next evade is allowed. It starts at 100, so no evade is possible
        /// during the first 100 live frames, and each evade sets it to 280.
        /// </summary>
        protected int m_EvadeCooldown = 100;

        /// <summary>
        /// Kept as a float, but truncated to whole frames each time a shot starts a reload.
        /// </summary>
        protected float m_ReloadTime;
        /// <summary>
        /// Frames left before the trigger can fire again. A value of 0 means ready.
        /// </summary>
        protected int m_ReloadCount;
        /// <summary>
        /// Counts plain shots only. Modulo the length of the map's melody, it picks the next note.
        /// </summary>
        protected int m_ScaleCount;
        /// <summary>
        /// Counts shots, not frames. After a rapid-fire sound plays, this many later shots stay
        /// silent.
        /// </summary>
        protected int m_RapidLimiter;

        protected Vector3 m_Position;
        protected Vector3 m_Velocity;
        protected Vector3 m_Front;
        /// <summary>
        /// Yaw in X and pitch in Y, in radians, built up from the right stick.
        /// </summary>
        protected Vector2 m_Rotation;

        protected float m_AccelerationRate;
        protected float m_MaxSpeed;

        /// <summary>
        /// The sphere radius used for player-to-player collision, for Mass and for the margin kept
        /// from the world box.
        /// </summary>
        protected float m_Radius;

        /// <summary>
        /// One list shared by every player, this one included, so each loop over it must skip this.
        /// </summary>
        protected List<Player> m_OtherPlayers;
        protected List<Projectile> m_Projectiles;

        protected float m_Health;

        /// <summary>
        /// Decremented on each death. Update retires the player when it reaches 0.
        /// </summary>
        private int m_Lives;
        /// <summary>
        /// Frames of red tint and rumble still to show. Vibrate sets it to 5.
        /// </summary>
        private int m_VibrateCount;

        protected float m_Damage;
        protected float m_ProjectileSpeed;
        protected float m_HomingFactor;
        protected float m_HomingRadius;
        protected int m_AmountToShoot;

        protected String m_ProjectileName;

        protected float m_Armor;

        protected List<Projectile.MODIFIER> m_Modifiers;
        /// <summary>
        /// Multiplies the vertical look input, so its sign decides whether pushing the right stick
        /// up raises or lowers the view.
        /// </summary>
        private int m_Inverted;
        /// <summary>
        /// Becomes null once the last life is lost. DisplayMessage, RemoveFromRadar and End check
        /// for that first.
        /// </summary>
        private Hud m_Hud;

        /// <summary>
        /// Compared with fixed map names to choose the sound cues for shots and the special cue. A
        /// name with no matching branch plays no shot sound.
        /// </summary>
        private String m_MapName;

        private Powerup.POWERUPTYPE m_CurrentPowerup;
        private bool m_GotPowerup;
        private int m_PowerupDuration;
        private int m_Scores;
        /// <summary>
        /// How many times this player has been deafened by another.
        /// </summary>
        private int m_Deafs;

        protected ModelObject m_PlayerModel;

        /// <summary>
        /// Becomes false only when lives reach 0. The game then stops calling Update and calls
        /// Clear each frame instead.
        /// </summary>
        protected bool m_Alive;

        public enum TYPE { PLAYER, NPC }

        protected int m_PlayerNumber = 1;
        protected TYPE m_Type;

        protected List<Debuff> m_Debuffs;
        protected List<Buff> m_Buffs;

        /// <summary>
        /// True from a death until respawn. While it is set, movement, firing and HUD updates stop,
        /// and the game's respawn handler clears it.
        /// </summary>
        protected bool m_Died;

        private bool m_NeedToRespawn;

        /// <summary>
        /// Makes the start message appear on the first Update only.
        /// </summary>
        private bool m_RoundStartPrompt;

        private int m_RespawnTime;
        /// <summary>
        /// Counts down by one on each live frame while it is above 0.
        /// </summary>
        private int m_HitSoundTime;

        /// <summary>
        /// Lets the special cue play at most once, the first time this player's score reaches 5.
        /// </summary>
        private bool m_PlaySpecial;

        /// <summary>
        /// The setter does not check for death. Callers that lower Health compare it with 0
        /// themselves and call HandleDeath.
        /// </summary>
        public float Health
        {
            get { return m_Health; }
            set { m_Health = value; }
        }

        /// <summary>
        /// Must be set before the first Update that fires or collides. The game sets it to its list
        /// of all players.
        /// </summary>
        public List<Player> OtherPlayers
        {
            set { m_OtherPlayers = value; }
            get { return m_OtherPlayers; }
        }

        public Powerup.POWERUPTYPE CurrentPowerup
        {
            set
            {
                m_CurrentPowerup = value;
            }
            get { return m_CurrentPowerup; }
        }

        public Vector3 Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public ModelObject PlayerModel
        {
            get { return m_PlayerModel; }
        }

        /// <summary>
        /// HandleCollision writes this directly on the other player. Update then adds thrust and
        /// drag to it on that player's next frame.
        /// </summary>
        public Vector3 Velocity
        {
            set { m_Velocity = value; }
            get { return m_Velocity; }
        }

        public Vector3 FrontDirection
        {
            set { m_Front = value; }
            get { return m_Front; }
        }

        public int PowerupDuration
        {
            get { return m_PowerupDuration; }
            set { m_PowerupDuration = value; }
        }

        /// <summary>
        /// Decremented by HandleDeath. Reaching 0 retires the player in Update.
        /// </summary>
        public int Lives
        {
            set { m_Lives = value; }
            get { return m_Lives; }
        }

        /// <summary>
        /// HandleDeath raises the killer's score by one. A score match ends when any player's score
        /// equals the target.
        /// </summary>
        public int Scores
        {
            set { m_Scores = value; }
            get { return m_Scores; }
        }

        public int Deafs
        {
            set { m_Deafs = value; }
            get { return m_Deafs; }
        }

        public bool Alive
        {
            get { return m_Alive; }
        }

        // Use for collision
        public float Radius
        {
            // Also sets the margin, m_Radius + 2, that Update keeps from each face of the world
            // box.
            get { return m_Radius; }
        }

        public float Mass
        {
            // The volume of a sphere of radius m_Radius, used as the mass in HandleCollision. For
            // radius 5 it is about 523.6, so two players of radius 5 have equal mass.
            get { return (float)(4.0 / 3.0 * Math.PI * m_Radius * m_Radius * m_Radius); }
        }

        public TYPE Type
        {
            get { return m_Type; }
        }

        public float Armor
        {
            get { return m_Armor; }
            set { m_Armor = value; }
        }

        public List<Debuff> Debuffs
        {
            get { return m_Debuffs; }
        }

        public List<Buff> Buffs
        {
            get { return m_Buffs; }
        }

        public float Acceleration
        {
            get { return m_AccelerationRate; }
            set { m_AccelerationRate = value; }
        }

        public bool GotPowerup
        {
            get { return m_GotPowerup; }
            set { m_GotPowerup = value; }
        }

        public float MaxSpeed
        {
            get { return m_MaxSpeed; }
            set { m_MaxSpeed = value; }
        }

        public float Damage
        {
            get { return m_Damage; }
            set { m_Damage = value; }
        }

        public float ReloadTime
        {
            get { return m_ReloadTime; }
            set { m_ReloadTime = value; }
        }

        public float HomingRadius
        {
            get { return m_HomingRadius; }
            set { m_HomingRadius = value; }
        }

        public float HomingRate
        {
            get { return m_HomingFactor; }
            set { m_HomingFactor = value; }
        }
        public int AmountToShoot
        {
            get { return m_AmountToShoot; }
            set { m_AmountToShoot = value; }
        }

        /// <summary>
        /// Handed to each projectile this player fires.
        /// </summary>
        public List<Projectile.MODIFIER> Modifiers
        {
            get { return m_Modifiers; }
        }

        /// <summary>
        /// Set by HandleDeath. The game clears it when the respawn wait ends.
        /// </summary>
        public bool Died
        {
            get { return m_Died; }
            set { m_Died = value; }
        }

        public int PlayerNumber
        {
            get { return m_PlayerNumber; }
        }

        public bool NeedToRespawn
        {
            get { return m_NeedToRespawn; }
            set { m_NeedToRespawn = value; }
        }

        /// <summary>
        /// Frames left before respawn. The game's respawn handler counts it down and sets it to 200
        /// at the start of each wait.
        /// </summary>
        public int RespawnTime
        {
            get { return m_RespawnTime; }
            set { m_RespawnTime = value; }
        }

        /// <summary>
        /// Null once the player has lost the last life.
        /// </summary>
        public Hud HUD
        {
            get { return m_Hud; }
        }

        public int HitSoundTime
        {
            get { return m_HitSoundTime; }
            set { m_HitSoundTime = value; }
        }

        public Player()
        {

        }

        /// <summary>
        /// Builds a player at startingPosition with 8 health, default movement and weapon values,
        /// and a HUD whose area depends on screenNumber. OtherPlayers is still null at this point
        /// and must be set before the first Update fires or loops over the other players.
        /// </summary>
        public Player(String modelName, Vector3 startingPosition, XNACS1PerspectiveCamera camera, int lives, int screenNumber, int inverted, int playerNumber, String MapName)
        {
            m_Alive = true;
            m_Position = startingPosition;
            m_Rotation = Vector2.Zero;
            m_Velocity = new Vector3(0.001f, 0, 0);
            m_PlayerModel = new XNACS1Lib.ModelObject(modelName + "Model", "Effects", XNACS1Lib.EFFECTS.TECHNIQUES.TINT);
            m_PlayerModel.Texture = modelName + "Texture";

            m_PlayerModel.Scale = new Vector3(0.5f,0.5f,0.5f);
            m_PlayerModel.Translation = m_Position;
            // The model's X rotation gets a −π/2 offset. Update applies the same offset to pitch
            // on every frame.
            m_PlayerModel.Rotation = new Vector3(m_Rotation.X - (float)Math.PI / 2, m_Rotation.Y, 0);

            m_MaxSpeed = m_DEFAULT_MAX_SPEED;
            // Holds the model's rotation angles until the first live Update replaces it with the
            // camera's unit look direction.
            m_Front = m_PlayerModel.Rotation;
            m_AccelerationRate = m_DEFAULT_ACCELERATION;
            m_ReloadTime = m_DEFAULT_RELOAD_TIME;
            m_ReloadCount = 0;

            m_CurrentPowerup = Powerup.POWERUPTYPE.NONE;
            m_GotPowerup = false;
            m_PowerupDuration = 0;

            m_RoundStartPrompt = false;
            m_MapName = MapName;
            m_ScaleCount = 0;
            m_RapidLimiter = 0;

            // Zoom camera to player's location.
            camera.Position = m_Position;
            // Points the camera along +Z from the start position until Update turns it from the
            // stick input.
            camera.LookAtTarget = m_Position + new Vector3(0, 0, 1);
            m_PlayerNumber = playerNumber;

            m_VibrateCount = 0;

            m_Damage = m_DEFAULT_DAMAGE;
            // Starting health. ResetHealth restores the same value, 8, after a death.
            m_Health = 8;
            m_Armor = m_DEFAULT_ARMOR;
            m_AmountToShoot = m_DEFAULT_AMOUNTTOSHOOT;
            m_Modifiers = new List<Projectile.MODIFIER>();

            m_Lives = lives;
            m_Scores = 0;
            m_Deafs = 0;

            m_ProjectileName = "QuarterNote";
            // The length of each shot's initial velocity. HandleFiring scales the unit aim
            // direction by it.
            m_ProjectileSpeed = 8.0f;
            m_HomingFactor = m_DEFAULT_HOMING;
            m_HomingRadius = m_DEFAULT_HOMING_RADIUS;

            m_Projectiles = new List<Projectile>();

            m_Inverted = inverted;

            // With radius 5, two players touch when their centres are 10 apart, and the margin
            // from the world box is 7.
            m_Radius = 5;
            m_Died = false;

            m_Buffs = new List<Buff>();
            m_Debuffs = new List<Debuff>();

            Vector2 origin = Vector2.Zero;
            Vector2 fullScreen = new Vector2(XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y);
            Vector2 halfScreen = fullScreen / 2;

            // screenNumber chooses the HUD area as two corners in world units. 0 is the whole
            // screen, 1 and 2 are the halves above and below mid height, and 3 to 6 are the four
            // quarters. Any other value leaves m_Hud null, and the icon assignment below then
            // throws.
            switch (screenNumber)
            {
                case 0:
                    // m_OtherPlayers is still null here. Update fills in the HUD's player list on
                    // its first live frame.
                    m_Hud = new Hud(origin, fullScreen, m_OtherPlayers, this);
                    break;
                case 1:
                    m_Hud = new Hud(new Vector2(origin.X, halfScreen.Y), fullScreen, m_OtherPlayers, this);
                    break;
                case 2:
                    m_Hud = new Hud(origin, new Vector2(fullScreen.X, halfScreen.Y), m_OtherPlayers, this);
                    break;
                case 3:
                    m_Hud = new Hud(new Vector2(origin.X, halfScreen.Y), new Vector2(halfScreen.X, fullScreen.Y), m_OtherPlayers, this);
                    break;
                case 4:
                    m_Hud = new Hud(halfScreen, fullScreen, m_OtherPlayers, this);
                    break;
                case 5:
                    m_Hud = new Hud(origin, halfScreen, m_OtherPlayers, this);
                    break;
                case 6:
                    m_Hud = new Hud(new Vector2(halfScreen.X, origin.Y), new Vector2(fullScreen.X, halfScreen.Y), m_OtherPlayers, this);
                    break;
            }

            m_Type = TYPE.PLAYER;

            // Needs a HUD from one of the cases above.
            m_Hud.Icon.Texture = "HUD/" + modelName + "Icon";

            m_RespawnTime = 0;

            m_HitSoundTime = 0;

            m_PlaySpecial = true;
        }

        /// <summary>
        /// The per-frame step. Only a player who is alive and has not died reads input, moves and
        /// fires. The vibration block runs for any living player, including one waiting to respawn.
        /// Projectiles are advanced in every case.
        /// </summary>
        public void Update(GamePadState state, XNACS1PerspectiveCamera camera, BoundingBox worldBounds, Terrain terrain)
        {
            if (!m_RoundStartPrompt)
            {
                DisplayMessage("Ready.... Go!");
                m_RoundStartPrompt = true;
            }

            if (m_Alive)
            {

                if (!m_Died)
                {

                    // The HUD was built before OtherPlayers was set, so its player list is filled
                    // in here, on the first live frame.
                    if (m_Hud.Players == null)
                    {
                        m_Hud.Players = m_OtherPlayers;
                    }

                    // Buffs and debuffs run before movement and firing, so whatever they change
                    // applies to this frame. A burn tick can kill the player, which empties both
                    // lists through HandleDeath.
                    HandleBuff();
                    HandleDebuff();

                    // Our rotation based on the right thumbstick
                    m_Rotation += new Vector2((float)Math.Pow(state.ThumbSticks.Right.X, 3), m_Inverted * -(float)Math.Pow(state.ThumbSticks.Right.Y, 3)) / 12;

                    // Pitch is held 0.01 radians short of straight up or down. At exactly ±π/2 the
                    // look direction would be parallel to camera.Up, and the cross product for
                    // side and the flattened groundMoveDir would both collapse to zero.
                    if (m_Rotation.Y >= MathHelper.PiOver2)
                    {
                        // Clamping happens before the camera turns, so the camera never receives a
                        // pitch beyond the limit.
                        m_Rotation.Y = MathHelper.PiOver2 - 0.01f;
                    }
                    else if (m_Rotation.Y <= -MathHelper.PiOver2)
                    {
                        m_Rotation.Y = -MathHelper.PiOver2 + 0.01f;
                    }

                    // The rotation added above is the cube of each right-stick axis divided by 12,
                    // in radians per frame. A half push turns 0.125 / 12 ≈ 0.0104 and a full push
                    // 1 / 12 ≈ 0.083, so small deflections give fine aim. The camera turns first
                    // so that m_Front is read from the new orientation.
                    camera.RotateCameraTo(m_Rotation.X, m_Rotation.Y);

                    // The look direction is read back from the camera after it turns, not computed
                    // from the angles.
                    m_Front = camera.LookAtTarget - camera.Position;

                    m_Front.Normalize();

                    // side is perpendicular to both up and the look direction. It is the strafe
                    // axis for the left stick X.
                    Vector3 side = Vector3.Cross(camera.Up, m_Front);
                    // Forward motion uses the look direction flattened onto the ground plane, so
                    // pushing the stick forward neither climbs nor dives. The shoulder buttons
                    // supply vertical thrust.
                    Vector3 groundMoveDir = new Vector3(m_Front.X, 0, m_Front.Z);

                    side.Normalize();
                    groundMoveDir.Normalize();

                    float upDownMovement = 0;
                    
                    upDownMovement += state.IsButtonDown(Buttons.LeftShoulder) ? -1 : 0;
                    upDownMovement += state.IsButtonDown(Buttons.RightShoulder) ? 1 : 0;

                    // Thrust is added to the velocity, not assigned. Left stick X strafes, left
                    // stick Y drives along the flat forward direction, and the shoulders push
                    // along camera.Up, all scaled by m_AccelerationRate.
                    m_Velocity += m_AccelerationRate *
                                  (side * state.ThumbSticks.Left.X +
                                   camera.Up * upDownMovement +
                                   groundMoveDir * state.ThumbSticks.Left.Y);

                    // An evade needs the left trigger and a cooldown of 0. It replaces the
                    // velocity with speed 5 toward whichever side the left stick leans. With the
                    // stick centred on X, it sets only the vertical component to 5 and keeps the
                    // rest.
                    if (state.IsButtonDown(Buttons.LeftTrigger) && m_EvadeCooldown == 0)
                    {
                        if (state.ThumbSticks.Left.X > 0)
                        {
                            m_Velocity = m_EvadeSpeed * side;
                        }
                        else if (state.ThumbSticks.Left.X < 0)
                        {
                            m_Velocity = -1 * m_EvadeSpeed * side;
                        }
                        else
                        {
                            m_Velocity.Y = m_EvadeSpeed;
                        }

                        // The cooldown is decremented once on this same frame, so the next evade
                        // is possible 280 frames later.
                        m_EvadeCooldown = 280;
                    }

                    m_EvadeCooldown = m_EvadeCooldown > 0 ? m_EvadeCooldown - 1 : 0;

                    // Drag is applied after the evade, so an evade's first step is 5 × 0.96 = 4.8
                    // units.
                    m_Velocity *= 1 - m_AIR_RESISTANCE;

                    // Position is advanced before the terrain and box checks, which then correct
                    // velocity and position.
                    m_Position += m_Velocity;


                    // A non-zero normal means contact. Velocity changes only when it points into
                    // the surface, so a player already moving away keeps its velocity.
                    Vector3 terrainNormal = terrain.Collided(m_PlayerModel);
                    if (terrainNormal != Vector3.Zero && Vector3.Dot(terrainNormal, m_Velocity) < 0)
                    {
                        // Velocity is split into t, its part along the normal, and n, the rest,
                        // and t is flipped. With normal (0,1,0) and velocity (1,-2,0): t =
                        // (0,-2,0), n = (1,0,0), and the new velocity is (1,2,0). The split treats
                        // the normal as unit length.
                        Vector3 t = terrainNormal * Vector3.Dot(terrainNormal, m_Velocity);
                        Vector3 n = m_Velocity - t;
                        m_Velocity = -t + n;
                    }

                    // The centre is kept m_Radius + 2 inside each face. Each axis is clamped and
                    // its velocity forced back inward. For example, with Max.X = 100 and radius 5,
                    // X = 95 becomes 93 and the X velocity becomes negative.
                    float radiusBuffer = m_Radius + 2;

                    if (m_Position.X + radiusBuffer > worldBounds.Max.X) {
                        m_Position.X = worldBounds.Max.X - radiusBuffer;
                        m_Velocity.X = -Math.Abs(m_Velocity.X);
                    }

                    if (m_Position.X - radiusBuffer < worldBounds.Min.X) {
                        m_Position.X = worldBounds.Min.X + radiusBuffer;
                        m_Velocity.X = Math.Abs(m_Velocity.X);
                    }

                    if (m_Position.Y + radiusBuffer > worldBounds.Max.Y) {
                        m_Position.Y = worldBounds.Max.Y - radiusBuffer;
                        m_Velocity.Y = -Math.Abs(m_Velocity.Y);
                    }

                    if (m_Position.Y - radiusBuffer < worldBounds.Min.Y) {
                        m_Position.Y = worldBounds.Min.Y + radiusBuffer;
                        m_Velocity.Y = Math.Abs(m_Velocity.Y);
                    }

                    if (m_Position.Z + radiusBuffer > worldBounds.Max.Z) {
                        m_Position.Z = worldBounds.Max.Z - radiusBuffer;
                        m_Velocity.Z = -Math.Abs(m_Velocity.Z);
                    }

                    if (m_Position.Z - radiusBuffer < worldBounds.Min.Z){
                        m_Position.Z = worldBounds.Min.Z + radiusBuffer;
                        m_Velocity.Z = Math.Abs(m_Velocity.Z);
                    }

                    if (HitSoundTime > 0)
                    {
                        // Goes through the public property. The count stops at 0.
                        --HitSoundTime;
                    }

                    // The model follows the new position. Pitch gets the same −π/2 offset as in
                    // the constructor, and yaw goes to the model's Y rotation.
                    m_PlayerModel.Translation = m_Position;
                    m_PlayerModel.Rotation = new Vector3(m_Rotation.Y - (float)Math.PI / 2, m_Rotation.X, 0);
                    // The camera sits 2 units ahead of the player's centre, along the look
                    // direction.
                    camera.MoveCameraTo(m_Position + m_DEFAULT_CAMERA_DIST * m_Front);

                    // Firing runs after movement, so shots start from this frame's position and
                    // aim.
                    HandleFiring(state);

                    // The HUD updates only while the player is in play, not during the respawn
                    // wait.
                    m_Hud.Update();
                }
                // While vibrating, tint the model red and rumble the controller.
                if (m_VibrateCount > 0)
                {
                    // Counts down from the 5 set by Vibrate, so tint and rumble last five frames.
                    // This block is outside the Died check, so it also runs while the player waits
                    // to respawn.
                    m_VibrateCount--;
                    m_PlayerModel.Tint = Color.Red;

                    // Player numbers 1 to 4 select the four gamepads. Any other number gives no
                    // rumble.
                    switch (m_PlayerNumber)
                    {
                        case 1:
                            GamePad.SetVibration(PlayerIndex.One, 1, 1);
                            break;
                        case 2:
                            GamePad.SetVibration(PlayerIndex.Two, 1, 1);
                            break;
                        case 3:
                            GamePad.SetVibration(PlayerIndex.Three, 1, 1);
                            break;
                        case 4:
                            GamePad.SetVibration(PlayerIndex.Four, 1, 1);
                            break;
                    }
                }
                else
                {
                    // Runs on each frame without vibration, and stops the rumble for this player's
                    // pad.
                    m_PlayerModel.Tint = Color.White;
                    switch (m_PlayerNumber)
                    {
                        case 1:
                            GamePad.SetVibration(PlayerIndex.One, 0, 0);
                            break;
                        case 2:
                            GamePad.SetVibration(PlayerIndex.Two, 0, 0);
                            break;
                        case 3:
                            GamePad.SetVibration(PlayerIndex.Three, 0, 0);
                            break;
                        case 4:
                            GamePad.SetVibration(PlayerIndex.Four, 0, 0);
                            break;
                    }
                    // Lives are checked only here, outside vibration, so a player who loses the
                    // last life is retired once the rumble has ended. After that, Alive is false
                    // and the HUD reference is null.
                    if (m_Lives == 0)
                    {
                        m_Alive = false;
                        GamePad.SetVibration((PlayerIndex)(m_PlayerNumber - 1), 0f, 0f);
                        m_Hud.End();
                        m_Hud = null;
                    }
                }
            }
            // Runs even while dead or waiting to respawn, so shots already fired keep flying.
            UpdateProjectiles(worldBounds, terrain);
        }

        public void Vibrate()
        {
            // Sets rather than adds, so repeated calls restart the five frames instead of
            // lengthening them.
            m_VibrateCount = 5;
        }

        /// <summary>
        /// Fires when the right trigger is held and the reload count is 0. It picks a sound from
        /// the buffs, finds a homing target and spawns one or more projectiles. Sound priority is
        /// chord, then rapid fire, then fire, then ice, then the plain melody, and only the first
        /// buff type present counts. The reload count drops by one on every call, so holding the
        /// trigger fires once every m_ReloadTime calls.
        /// </summary>
        protected virtual void HandleFiring(GamePadState state)
        {
            if (state.IsButtonDown(Buttons.RightTrigger) && m_ReloadCount == 0)
            {
                // Fire a projectile
                Vector3 fireDirection = m_Front;
                // The projection below needs a unit vector, because dot × fireDirection is the
                // closest point on the line only when fireDirection has length 1.
                fireDirection.Normalize();


                if (Extensions.Exists(m_Buffs, buff => buff.Type == Buff.BuffType.CHORD))
                {
                    // Chord buff: each shot plays one random chord cue for the map. Each map has
                    // its own number of cases and volumes.
                    if (m_MapName == "Map1")
                    {
                        int ChordList = XNACS1Base.RandomInt(0, 5);
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("ForkedDeer/FDChord1", 0.3f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("ForkedDeer/FDChord2", 0.4f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("ForkedDeer/FDChord3", 0.5f);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("ForkedDeer/FDChord4", 0.4f);
                                break;
                            case 4:
                                XNACS1Base.PlayACue("ForkedDeer/FDChord5", 0.4f);
                                break;
                            case 5:
                                XNACS1Base.PlayACue("ForkedDeer/FDChord6", 0.3f);
                                break;
                        }
                    }
                    if (m_MapName == "Map0")
                    {
                        // On this map every chord plays at 0.6.
                        int ChordList = XNACS1Base.RandomInt(0, 5);
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Freedom/FSFXChord1", 0.6f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Freedom/FSFXChord2", 0.6f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Freedom/FSFXChord3", 0.6f);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("Freedom/FSFXChord4", 0.6f);
                                break;
                            case 4:
                                XNACS1Base.PlayACue("Freedom/FSFXChord5", 0.6f);
                                break;
                            case 5:
                                XNACS1Base.PlayACue("Freedom/FSFXChord6", 0.6f);
                                break;
                        }
                    }
                    if (m_MapName == "Map2")
                    {
                        float volume = 0.5f;
                        // Here the first chord plays at 0.9 and the others at 0.5.
                        int ChordList = XNACS1Base.RandomInt(0, 3);
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("GraceDub/GraceChord1", 0.9f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("GraceDub/GraceChord2", volume);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("GraceDub/GraceChord3", volume);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("GraceDub/GraceChord4", volume);
                                break;
                        }
                    }
                    if (m_MapName == "Map6")
                    {
                        int ChordList = XNACS1Base.RandomInt(0, 3);
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Confess/CSFXChord1", 0.5f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Confess/CSFXChord2", 0.5f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Confess/CSFXChord3", 0.4f);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("Confess/CSFXChord4", 0.4f);
                                break;
                        }
                    }
                    if (m_MapName == "Map5")
                    {
                        // This map has three chord cases, at 0.5, 0.5 and 0.4.
                        int ChordList = XNACS1Base.RandomInt(0, 2);
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Mexico/MexicoChord1", 0.5f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Mexico/MexicoChord2", 0.5f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Mexico/MexicoChord3", 0.4f);
                                break;
                        }
                    }



                }
                else if (Extensions.Exists(m_Buffs, buff => buff.Type == Buff.BuffType.RAPIDFIRE))
                {

                    // Rapid-fire sounds are throttled by m_RapidLimiter, which counts shots. After
                    // a sound plays, the limiter is set to 5 and the next five shots only count it
                    // down, so one shot in six plays a sound. When Extensions.TwoExist reports
                    // rapid fire, the limiter is 20 and one shot in 21 plays.
                    if (m_MapName == "Map1")
                    {
                        if (m_RapidLimiter == 0)
                        {
                            float volume = 0.4f;
                            // A random index picks one of the map's rapid cues, all at volume 0.4
                            // on this map.
                            int rapidList = XNACS1Base.RandomInt(0, 7);
                            switch (rapidList)
                            {
                                case 0:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid1", volume);
                                    break;
                                case 1:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid2", volume);
                                    break;
                                case 2:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid3", volume);
                                    break;
                                case 3:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid4", volume);
                                    break;
                                case 4:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid5", volume);
                                    break;
                                case 5:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid6", volume);
                                    break;
                                case 6:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid7", volume);
                                    break;
                                case 7:
                                    XNACS1Base.PlayACue("ForkedDeer/FDRapid8", volume);
                                    break;
                            }
                            if (Extensions.TwoExist(m_Buffs, buff => buff.Type == Buff.BuffType.RAPIDFIRE))
                            {
                                m_RapidLimiter = m_DEFAULT_RELOAD_TIME;
                            }
                            else if (Extensions.Exists(m_Buffs, buff => buff.Type == Buff.BuffType.RAPIDFIRE))
                            {
                                m_RapidLimiter = 5;
                            }
                        }
                        else if (m_RapidLimiter > 0)
                        {
                            m_RapidLimiter--;
                        }
                    }
                    // The same limiter logic as above, with this map's cues.
                    if (m_MapName == "Map0")
                    {
                        if (m_RapidLimiter == 0)
                        {
                            float volume = 0.4f;
                            int rapidList = XNACS1Base.RandomInt(0, 7);
                            switch (rapidList)
                            {
                                case 0:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid1", volume);
                                    break;
                                case 1:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid2", volume);
                                    break;
                                case 2:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid3", volume);
                                    break;
                                case 3:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid4", volume);
                                    break;
                                case 4:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid5", volume);
                                    break;
                                case 5:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid6", volume);
                                    break;
                                case 6:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid7", volume);
                                    break;
                                case 7:
                                    XNACS1Base.PlayACue("Freedom/FSFXRapid8", volume);
                                    break;
                            }

                            if (Extensions.TwoExist(m_Buffs, buff => buff.Type == Buff.BuffType.RAPIDFIRE))
                            {
                                m_RapidLimiter = m_DEFAULT_RELOAD_TIME;
                            }
                            else
                            {
                                m_RapidLimiter = 5;
                            }
                        }
                        else
                        {
                            m_RapidLimiter--;
                        }
                    }
                    if (m_MapName == "Map2")
                    {
                        // The volume is set before the limiter check here; all cues on this map
                        // share it.
                        float volume = 0.4f;
                        if (m_RapidLimiter == 0)
                        {
                            int rapidList = XNACS1Base.RandomInt(0, 6);
                            switch (rapidList)
                            {
                                case 0:
                                    XNACS1Base.PlayACue("GraceDub/GraceRapid1", volume);
                                    break;
                                case 1:
                                    XNACS1Base.PlayACue("GraceDub/GraceRapid2", volume);
                                    break;
                                case 2:
                                    XNACS1Base.PlayACue("GraceDub/GraceRapid4", volume);
                                    break;
                                case 3:
                                    XNACS1Base.PlayACue("GraceDub/GraceRapid5", volume);
                                    break;
                                case 4:
                                    XNACS1Base.PlayACue("GraceDub/GraceRapid6", volume);
                                    break;
                                case 5:
                                    XNACS1Base.PlayACue("GraceDub/GraceRapid7", volume);
                                    break;
                                case 6:
                                    XNACS1Base.PlayACue("GraceDub/GraceRapid8", volume);
                                    break;
                            }

                            if (Extensions.TwoExist(m_Buffs, buff => buff.Type == Buff.BuffType.RAPIDFIRE))
                            {
                                m_RapidLimiter = m_DEFAULT_RELOAD_TIME;
                            }
                            else
                            {
                                m_RapidLimiter = 5;
                            }
                        }
                        else
                        {
                            m_RapidLimiter--;
                        }
                    }
                    if (m_MapName == "Map6")
                    {
                        if (m_RapidLimiter == 0)
                        {
                            float volume = 0.4f;
                            // Two of this map's cases play at 0.3 instead of the shared 0.4.
                            int rapidList = XNACS1Base.RandomInt(0, 7);
                            switch (rapidList)
                            {
                                case 0:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid1", volume);
                                    break;
                                case 1:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid2", volume);
                                    break;
                                case 2:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid3", volume);
                                    break;
                                case 3:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid4", volume);
                                    break;
                                case 4:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid5", 0.3f);
                                    break;
                                case 5:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid", volume);
                                    break;
                                case 6:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid7", volume);
                                    break;
                                case 7:
                                    XNACS1Base.PlayACue("Confess/CSFXRapid8", 0.3f);
                                    break;
                            }

                            if (Extensions.TwoExist(m_Buffs, buff => buff.Type == Buff.BuffType.RAPIDFIRE))
                            {
                                m_RapidLimiter = m_DEFAULT_RELOAD_TIME;
                            }
                            else
                            {
                                m_RapidLimiter = 5;
                            }
                        }
                        else
                        {
                            m_RapidLimiter--;
                        }
                    }
                    if (m_MapName == "Map5")
                    {
                        if (m_RapidLimiter == 0)
                        {
                            // On this map the volume rises with the case index, from 0.2 to 0.7.
                            int rapidList = XNACS1Base.RandomInt(0, 7);
                            switch (rapidList)
                            {
                                case 0:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid1", 0.2f);
                                    break;
                                case 1:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid2", 0.3f);
                                    break;
                                case 2:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid3", 0.4f);
                                    break;
                                case 3:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid4", 0.5f);
                                    break;
                                case 4:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid5", 0.6f);
                                    break;
                                case 5:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid", 0.7f);
                                    break;
                                case 6:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid7", 0.7f);
                                    break;
                                case 7:
                                    XNACS1Base.PlayACue("Mexico/MexicoRapid8", 0.7f);
                                    break;
                            }

                            if (Extensions.TwoExist(m_Buffs, buff => buff.Type == Buff.BuffType.RAPIDFIRE))
                            {
                                m_RapidLimiter = m_DEFAULT_RELOAD_TIME;
                            }
                            else
                            {
                                m_RapidLimiter = 5;
                            }
                        }
                        else
                        {
                            m_RapidLimiter--;
                        }
                    }

                }
                else if (Extensions.Exists(m_Buffs, buff => buff.Type == Buff.BuffType.FIRE))
                {
                    // Fire buff: two of the map's notes whose cue numbers differ by 2 play
                    // together, plus a fireball effect at 0.3 that every map shares.
                    if (m_MapName == "Map1")
                    {
                        int fireList = XNACS1Base.RandomInt(0, 2);
                        switch (fireList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("ForkedDeer/Note1", 0.5f);
                                XNACS1Base.PlayACue("ForkedDeer/Note3", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("ForkedDeer/Note2", 0.5f);
                                XNACS1Base.PlayACue("ForkedDeer/Note4", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("ForkedDeer/Note3", 0.5f);
                                XNACS1Base.PlayACue("ForkedDeer/Note5", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                        }
                    }
                    if (m_MapName == "Map0")
                    {
                        int fireList = XNACS1Base.RandomInt(0, 2);
                        switch (fireList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Freedom/FSFXScale1", 0.5f);
                                XNACS1Base.PlayACue("Freedom/FSFXScale3", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Freedom/FSFXScale2", 0.5f);
                                XNACS1Base.PlayACue("Freedom/FSFXScale4", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Freedom/FSFXScale3", 0.5f);
                                XNACS1Base.PlayACue("Freedom/FSFXScale5", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                        }
                    }
                    if (m_MapName == "Map2")
                    {
                        // This map plays its note pairs louder, at 0.7.
                        float volume = 0.7f;
                        int fireList = XNACS1Base.RandomInt(0, 2);
                        switch (fireList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("GraceDub/GraceScale8", volume);
                                XNACS1Base.PlayACue("GraceDub/GraceScale10", volume);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("GraceDub/GraceScale9", volume);
                                XNACS1Base.PlayACue("GraceDub/GraceScale11", volume);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("GraceDub/GraceScale10", volume);
                                XNACS1Base.PlayACue("GraceDub/GraceScale12", volume);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                        }
                    }
                    if (m_MapName == "Map6")
                    {
                        int fireList = XNACS1Base.RandomInt(0, 2);
                        switch (fireList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Confess/CSFXScale1", 0.5f);
                                XNACS1Base.PlayACue("Confess/CSFXScale3", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Confess/CSFXScale2", 0.5f);
                                XNACS1Base.PlayACue("Confess/CSFXScale4", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Confess/CSFXScale3", 0.5f);
                                XNACS1Base.PlayACue("Confess/CSFXScale5", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                        }
                    }
                    if (m_MapName == "Map5")
                    {
                        int fireList = XNACS1Base.RandomInt(0, 2);
                        switch (fireList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Mexico/MexicoScale1", 0.5f);
                                XNACS1Base.PlayACue("Mexico/MexicoScale3", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Mexico/MexicoScale2", 0.5f);
                                XNACS1Base.PlayACue("Mexico/MexicoScale4", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Mexico/MexicoScale3", 0.5f);
                                XNACS1Base.PlayACue("Mexico/MexicoScale5", 0.5f);
                                XNACS1Base.PlayACue("SFX/Fireball", 0.3f);
                                break;
                        }
                    }
                }
                else if (Extensions.Exists(m_Buffs, buff => buff.Type == Buff.BuffType.ICE))
                {
                    // Ice buff: as with fire, two notes play together, here with cue numbers three
                    // apart, followed by one random harmonic from RandomHarmonic instead of the
                    // fireball.
                    if (m_MapName == "Map1")
                    {
                        int iceList = XNACS1Base.RandomInt(0, 2);
                        switch (iceList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("ForkedDeer/Note1", 0.5f);
                                XNACS1Base.PlayACue("ForkedDeer/Note4", 0.5f);
                                RandomHarmonic();
                                break;
                            case 1:
                                XNACS1Base.PlayACue("ForkedDeer/Note2", 0.5f);
                                XNACS1Base.PlayACue("ForkedDeer/Note5", 0.5f);
                                RandomHarmonic();
                                break;
                            case 2:
                                XNACS1Base.PlayACue("ForkedDeer/Note3", 0.5f);
                                XNACS1Base.PlayACue("ForkedDeer/Note6", 0.5f);
                                RandomHarmonic();
                                break;
                        }
                    }
                    if (m_MapName == "Map0")
                    {
                        int iceList = XNACS1Base.RandomInt(0, 2);
                        switch (iceList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Freedom/FSFXScale1", 0.5f);
                                XNACS1Base.PlayACue("Freedom/FSFXScale4", 0.5f);
                                RandomHarmonic();
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Freedom/FSFXScale2", 0.5f);
                                XNACS1Base.PlayACue("Freedom/FSFXScale5", 0.5f);
                                RandomHarmonic();
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Freedom/FSFXScale3", 0.5f);
                                XNACS1Base.PlayACue("Freedom/FSFXScale6", 0.5f);
                                RandomHarmonic();
                                break;
                        }
                    }
                    if (m_MapName == "Map2")
                    {
                        float volume = 0.5f;
                        int iceList = XNACS1Base.RandomInt(0, 2);
                        switch (iceList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("GraceDub/GraceScale8", volume);
                                XNACS1Base.PlayACue("GraceDub/GraceScale11", volume);
                                RandomHarmonic();
                                break;
                            case 1:
                                XNACS1Base.PlayACue("GraceDub/GraceScale9", volume);
                                XNACS1Base.PlayACue("GraceDub/GraceScale12", volume);
                                RandomHarmonic();
                                break;
                            case 2:
                                XNACS1Base.PlayACue("GraceDub/GraceScale10", volume);
                                XNACS1Base.PlayACue("GraceDub/GraceScale13", volume);
                                RandomHarmonic();
                                break;
                        }
                    }
                    if (m_MapName == "Map6")
                    {
                        int iceList = XNACS1Base.RandomInt(0, 2);
                        switch (iceList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Confess/CSFXScale1", 0.5f);
                                XNACS1Base.PlayACue("Confess/CSFXScale4", 0.5f);
                                RandomHarmonic();
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Confess/CSFXScale2", 0.5f);
                                XNACS1Base.PlayACue("Confess/CSFXScale5", 0.5f);
                                RandomHarmonic();
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Confess/CSFXScale3", 0.5f);
                                XNACS1Base.PlayACue("Confess/CSFXScale6", 0.5f);
                                RandomHarmonic();
                                break;
                        }
                    }
                    if (m_MapName == "Map5")
                    {
                        int iceList = XNACS1Base.RandomInt(0, 2);
                        switch (iceList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Mexico/MexicoScale1", 0.5f);
                                XNACS1Base.PlayACue("Mexico/MexicoScale4", 0.5f);
                                RandomHarmonic();
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Mexico/MexicoScale2", 0.5f);
                                XNACS1Base.PlayACue("Mexico/MexicoScale5", 0.5f);
                                RandomHarmonic();
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Mexico/MexicoScale3", 0.5f);
                                XNACS1Base.PlayACue("Mexico/MexicoScale6", 0.5f);
                                RandomHarmonic();
                                break;
                        }
                    }
                }
                else
                {
                    // No matching buff: a plain shot plays the next step of a fixed melody.
                    // m_ScaleCount modulo the melody length picks the step, so on this map the
                    // 16th plain shot (count 15) wraps back to step 0.
                    if (m_MapName == "Map1")
                    {
                        float volume = 0.3f;
                        // Steps alternate up two and back one: cues 1, 3, 2, 4, 3, 5 and so on,
                        // ending on 8 before the cycle repeats.
                        int ChordList = m_ScaleCount % 15;
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("ForkedDeer/Note1", volume);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("ForkedDeer/Note3", volume);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("ForkedDeer/Note2", volume);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("ForkedDeer/Note4", volume);
                                break;
                            case 4:
                                XNACS1Base.PlayACue("ForkedDeer/Note3", volume);
                                break;
                            case 5:
                                XNACS1Base.PlayACue("ForkedDeer/Note5", volume);
                                break;
                            case 6:
                                XNACS1Base.PlayACue("ForkedDeer/Note4", volume);
                                break;
                            case 7:
                                XNACS1Base.PlayACue("ForkedDeer/Note6", volume);
                                break;
                            case 8:
                                XNACS1Base.PlayACue("ForkedDeer/Note5", volume);
                                break;
                            case 9:
                                XNACS1Base.PlayACue("ForkedDeer/Note7", volume);
                                break;
                            case 10:
                                XNACS1Base.PlayACue("ForkedDeer/Note6", volume);
                                break;
                            case 11:
                                XNACS1Base.PlayACue("ForkedDeer/Note8", volume);
                                break;
                            case 12:
                                XNACS1Base.PlayACue("ForkedDeer/Note7", volume);
                                break;
                            case 13:
                                XNACS1Base.PlayACue("ForkedDeer/Note9", volume);
                                break;
                            case 14:
                                XNACS1Base.PlayACue("ForkedDeer/Note8", volume);
                                break;
                        }
                    }
                    if (m_MapName == "Map0")
                    {
                        float volume = 0.3f;
                        // A 12-step cycle: a descending run, then a short figure back up and down.
                        int ChordList = m_ScaleCount % 12;
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Freedom/FSFXScale8", volume);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Freedom/FSFXScale7", volume);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Freedom/FSFXScale6", volume);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("Freedom/FSFXScale5", volume);
                                break;
                            case 4:
                                XNACS1Base.PlayACue("Freedom/FSFXScale1", volume);
                                break;
                            case 5:
                                XNACS1Base.PlayACue("Freedom/FSFXScale2", volume);
                                break;
                            case 6:
                                XNACS1Base.PlayACue("Freedom/FSFXScale3", volume);
                                break;
                            case 7:
                                XNACS1Base.PlayACue("Freedom/FSFXScale5", volume);
                                break;
                            case 8:
                                XNACS1Base.PlayACue("Freedom/FSFXScale4", volume);
                                break;
                            case 9:
                                XNACS1Base.PlayACue("Freedom/FSFXScale2", volume);
                                break;
                            case 10:
                                XNACS1Base.PlayACue("Freedom/FSFXScale3", volume);
                                break;
                            case 11:
                                XNACS1Base.PlayACue("Freedom/FSFXScale1", volume);
                                break;
                        }
                    }
                    if (m_MapName == "Map2")
                    {
                        float volume = 0.2f;
                        // An 18-step cycle, quieter than the other maps at 0.2.
                        int ChordList = m_ScaleCount % 18;
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("GraceDub/GraceScale1", volume);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("GraceDub/GraceScale2", volume);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("GraceDub/GraceScale3", volume);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("GraceDub/GraceScale7", volume);
                                break;
                            case 4:
                                XNACS1Base.PlayACue("GraceDub/GraceScale6", volume);
                                break;
                            case 5:
                                XNACS1Base.PlayACue("GraceDub/GraceScale7", volume);
                                break;
                            case 6:
                                XNACS1Base.PlayACue("GraceDub/GraceScale8", volume);
                                break;
                            case 7:
                                XNACS1Base.PlayACue("GraceDub/GraceScale9", volume);
                                break;
                            case 8:
                                XNACS1Base.PlayACue("GraceDub/GraceScale10", volume);
                                break;
                            case 9:
                                XNACS1Base.PlayACue("GraceDub/GraceScale15", volume);
                                break;
                            case 10:
                                XNACS1Base.PlayACue("GraceDub/GraceScale14", volume);
                                break;
                            case 11:
                                XNACS1Base.PlayACue("GraceDub/GraceScale13", volume);
                                break;
                            case 12:
                                XNACS1Base.PlayACue("GraceDub/GraceScale1", volume);
                                break;
                            case 13:
                                XNACS1Base.PlayACue("GraceDub/GraceScale2", volume);
                                break;
                            case 14:
                                XNACS1Base.PlayACue("GraceDub/GraceScale1", volume);
                                break;
                            case 15:
                                XNACS1Base.PlayACue("GraceDub/GraceScale3", volume);
                                break;
                            case 16:
                                XNACS1Base.PlayACue("GraceDub/GraceScale2", volume);
                                break;
                            case 17:
                                XNACS1Base.PlayACue("GraceDub/GraceScale1", volume);
                                break;
                        }
                    }
                    if (m_MapName == "Map6")
                    {
                        float volume = 0.3f;
                        // Also 18 steps. Some steps repeat a cue, so those notes sound twice in a
                        // row.
                        int ChordList = m_ScaleCount % 18;
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Confess/CSFXScale1", volume);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Confess/CSFXScale1", volume);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Confess/CSFXScale2", volume);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("Confess/CSFXScale3", volume);
                                break;
                            case 4:
                                XNACS1Base.PlayACue("Confess/CSFXScale6", volume);
                                break;
                            case 5:
                                XNACS1Base.PlayACue("Confess/CSFXScale6", volume);
                                break;
                            case 6:
                                XNACS1Base.PlayACue("Confess/CSFXScale2", volume);
                                break;
                            case 7:
                                XNACS1Base.PlayACue("Confess/CSFXScale5", volume);
                                break;
                            case 8:
                                XNACS1Base.PlayACue("Confess/CSFXScale7", volume);
                                break;
                            case 9:
                                XNACS1Base.PlayACue("Confess/CSFXScale8", volume);
                                break;
                            case 10:
                                XNACS1Base.PlayACue("Confess/CSFXScale7", volume);
                                break;
                            case 11:
                                XNACS1Base.PlayACue("Confess/CSFXScale6", volume);
                                break;
                            case 12:
                                XNACS1Base.PlayACue("Confess/CSFXScale5", volume);
                                break;
                            case 13:
                                XNACS1Base.PlayACue("Confess/CSFXScale4", volume);
                                break;
                            case 14:
                                XNACS1Base.PlayACue("Confess/CSFXScale3", volume);
                                break;
                            case 15:
                                XNACS1Base.PlayACue("Confess/CSFXScale2", volume);
                                break;
                            case 16:
                                XNACS1Base.PlayACue("Confess/CSFXScale5", volume);
                                break;
                            case 17:
                                XNACS1Base.PlayACue("Confess/CSFXScale1", volume);
                                break;
                        }
                    }
                    if (m_MapName == "Map5")
                    {
                        float volume = 0.3f;
                        // Walks straight up the eight cues, then repeats.
                        int ChordList = m_ScaleCount % 8;
                        switch (ChordList)
                        {
                            case 0:
                                XNACS1Base.PlayACue("Mexico/MexicoScale1", volume);
                                break;
                            case 1:
                                XNACS1Base.PlayACue("Mexico/MexicoScale2", volume);
                                break;
                            case 2:
                                XNACS1Base.PlayACue("Mexico/MexicoScale3", volume);
                                break;
                            case 3:
                                XNACS1Base.PlayACue("Mexico/MexicoScale4", volume);
                                break;
                            case 4:
                                XNACS1Base.PlayACue("Mexico/MexicoScale5", volume);
                                break;
                            case 5:
                                XNACS1Base.PlayACue("Mexico/MexicoScale6", volume);
                                break;
                            case 6:
                                XNACS1Base.PlayACue("Mexico/MexicoScale7", volume);
                                break;
                            case 7:
                                XNACS1Base.PlayACue("Mexico/MexicoScale8", volume);
                                break;
                        }
                    }
                    // Advanced only for plain shots, so a buff pauses the melody and it resumes
                    // from the same step afterwards. Each player keeps its own count.
                    m_ScaleCount++;
                }

                // The homing target is the other living player closest to the aim line through
                // this player, provided it is within m_HomingRadius of that line. It stays null
                // when none qualifies. NPCs share the list, so they can be chosen too.
                Player p = null;

                foreach (Player other in m_OtherPlayers)
                {       
                    {
                        if (other != this && other.Alive)
                        {
                            // Direction from us to the other player
                            Vector3 otherDirection = other.Position - m_Position;
                            // The length of the offset projected onto the unit aim direction.
                            // Example: a shooter at the origin aiming along +Z and another player
                            // at (2,0,10) give dot = 10, closest point (0,0,10) and distance 2,
                            // inside the default radius of 3.
                            float dot = Vector3.Dot(otherDirection, fireDirection);

                            // Project position onto fire direction from our position
                            Vector3 closestPoint = dot * fireDirection + m_Position;

                            // Check if the other player is within homing range
                            if ((other.Position - closestPoint).Length() < m_HomingRadius)
                            {
                                // The current best is projected again on each comparison instead
                                // of being stored. The comparison is strict, so on a tie the
                                // earlier player in the list is kept.
                                if (p != null)
                                {
                                    Vector3 pClosestPoint = Vector3.Dot(p.Position - m_Position, fireDirection) * fireDirection + m_Position;
                                    if ((other.Position - closestPoint).Length() < (p.Position - pClosestPoint).Length())
                                    {
                                        p = other;
                                    }
                                }
                                else
                                {
                                    p = other;
                                }
                            }
                        }
                    }
                }

                // From here on, fireDirection is a velocity of length m_ProjectileSpeed, 8 by
                // default.
                fireDirection *= m_ProjectileSpeed;

                // Multi-shot scatters each projectile around the aim. horizontal is perpendicular
                // to world up and the aim, and vertical is perpendicular to both. Offsets reach
                // ±0.5 sideways and ±0.25 vertically on a speed of 8, so at most about 3.6 degrees
                // sideways.
                if (m_AmountToShoot > 1)
                {
                    // Horizontal
                    Vector3 horizontal = Vector3.Cross(new Vector3(0, 1, 0), fireDirection);
                    horizontal.Normalize();

                    // Vertical
                    Vector3 vertical = Vector3.Cross(horizontal, fireDirection);
                    vertical.Normalize();

                    for (int i = 0; i < m_AmountToShoot; i++)
                    {
                        Vector3 shootDir = fireDirection + XNACS1Base.RandomFloat(-0.5f, 0.5f) * horizontal + XNACS1Base.RandomFloat(-0.25f, 0.25f) * vertical;
                        // Multi-shot projectiles start one unit ahead along m_Front, and all of
                        // them share the same target, damage and modifiers.
                        Projectile projectile = new Projectile(m_Position + m_Front, m_ProjectileName, shootDir, m_Damage, p, m_HomingFactor, m_Modifiers, this);
                        m_Projectiles.Add(projectile);
                    }
                }
                else
                {
                    // A single projectile starts one unit above the player's centre instead.
                    Projectile projectile = new Projectile(m_Position + new Vector3(0, 1, 0), m_ProjectileName, fireDirection, m_Damage, p, m_HomingFactor, m_Modifiers, this);
                    m_Projectiles.Add(projectile);
                }

                // The float reload time is truncated, so 12.7 gives 12 frames. The decrement below
                // runs on this same call, so with 20 the next shot comes 20 calls later.
                m_ReloadCount = (int)m_ReloadTime;
            }

            if (m_ReloadCount > 0)
            {
                m_ReloadCount--;
            }
        }

        /// <summary>
        /// Advances each of this player's projectiles and tests it against every other player. When
        /// a hit leaves a human player at or below 0 health, this player is credited with the kill.
        /// Projectiles that report not alive are ended and removed in a second pass, after the
        /// foreach loop, so the list is not changed while it is being enumerated.
        /// </summary>
        private void UpdateProjectiles(BoundingBox worldBounds, Terrain terrain)
        {
            foreach (Projectile p in m_Projectiles)
            {
                p.Update(worldBounds, terrain);

                // Check if we collided with another player to damage them
                foreach (Player player in m_OtherPlayers)
                {
                    // Health is checked right after each Collide that returns true.
                    if (player != this && p.Collide(player))
                    {
                        // Only human players die through this path, and Alive keeps a retired
                        // player from being counted again.
                        if (player.Health <= 0 && player.Alive && player.Type == TYPE.PLAYER)
                        {
                            player.HandleDeath(this);
                        }
                    }
                }
            }


            // Remove dead projectiles
            for (int i = 0; i < m_Projectiles.Count; i++)
            {
                if (!m_Projectiles[i].Alive)
                {
                    m_Projectiles[i].End();
                    m_Projectiles[i] = null;
                    m_Projectiles.RemoveAt(i);
                    // Step back so the projectile moved into slot i is checked too.
                    i--;
                }
            }

        }

        protected virtual void DisplayMessage(String message)
        {
            // Messages are dropped once the HUD is gone, as happens after the last life.
            if (m_Hud != null)
            {
                m_Hud.DisplayMessage(message);
            }
        }

        /// <summary>
        /// Resolves an overlap between two spheres. Both players are pushed apart along the line
        /// between their centres, then their speeds along that line are exchanged as in an elastic
        /// collision with masses Mass, and each keeps its own tangential velocity. The game calls
        /// this once per pair.
        /// </summary>
        public virtual void HandleCollision(Player other)
        {
            // The overlap depth. With radius 5 each and centres 8 apart it is 2. Zero or less
            // means no contact.
            float penetration = m_Radius + other.Radius - (m_Position - other.Position).Length();

            if (penetration > 0)
            {
                Vector3 normal = other.Position - m_Position;

                // Coincident centres give a zero normal, which is left as it is rather than
                // normalized.
                if (normal.Length() > 0)
                {
                    normal.Normalize();
                }

                float thisVelocity = Vector3.Dot(m_Velocity, normal);

                Vector3 tangent = m_Velocity - thisVelocity * normal;

                if (tangent.Length() > 0)
                {
                    tangent.Normalize();
                }

                // The tangential speed is unchanged by the bounce and is added back at the end.
                float thisTangentialVelocity = Vector3.Dot(m_Velocity, tangent);

                Vector3 otherNormal = -normal;

                // Measured along −normal, so a positive value means the other player moves toward
                // this one.
                float otherVelocity = Vector3.Dot(other.Velocity, otherNormal);

                Vector3 otherTangent = other.Velocity - otherVelocity * otherNormal;

                if (otherTangent.Length() > 0)
                {
                    otherTangent.Normalize();
                }

                float otherTangentialVelocity = Vector3.Dot(other.Velocity, otherTangent);


                // Move both players out of the way.
                m_Position -= normal * penetration / 1.9f;
                // This line and the one before move each player penetration / 1.9 along the
                // normal, so together they separate by about 1.05 times the overlap. An overlap of
                // 2 leaves a gap of about 0.1.
                other.Position -= otherNormal * penetration / 1.9f;

                // The standard one-dimensional elastic result along the normal. With equal masses
                // the normal components swap: moving at 1 toward a player at rest leaves this
                // player at 0 along the normal and gives the other 1.
                Velocity = (2 * other.Mass * otherVelocity * otherNormal + (Mass - other.Mass) * thisVelocity * normal) / (Mass + other.Mass) + thisTangentialVelocity * tangent;
                // Uses the normal speeds captured before either assignment, so the order of these
                // two lines does not change the result.
                other.Velocity = (2 * Mass * thisVelocity * normal + (other.Mass - Mass) * otherVelocity * otherNormal) / (Mass + other.Mass) + otherTangentialVelocity * otherTangent;
            }
        }

        /// <summary>
        /// Updates each debuff and drops the finished ones. A debuff's Update can kill this player,
        /// and HandleDeath then empties m_Debuffs through RemoveAllDebuffs. The i &lt; Count test
        /// stops the loop from reading past the shortened list.
        /// </summary>
        protected void HandleDebuff()
        {
            for (int i = 0; i < m_Debuffs.Count; i++)
            {
                m_Debuffs[i].Update();
                if (i < m_Debuffs.Count && m_Debuffs[i].IsDone)
                {
                    // A debuff that finished on its own already has IsDone set, so End does not
                    // run Remove again.
                    m_Debuffs[i].End();
                    m_Debuffs[i] = null;
                    m_Debuffs.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for buffs: End is called before each finished buff is removed,
        /// and i steps back so the next buff is not skipped.
        /// </summary>
        protected void HandleBuff()
        {
            for (int i = 0; i < m_Buffs.Count; i++)
            {
                m_Buffs[i].Update();
                if (m_Buffs[i].IsDone)
                {
                    m_Buffs[i].End();
                    m_Buffs[i] = null;
                    m_Buffs.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Hides the model and ends this player's projectiles without emptying the list. The game
        /// calls it on every frame for a player who is out of lives.
        /// </summary>
        public virtual void Clear()
        {
            m_PlayerModel.RemoveFromAutoDrawSet();
            for (int i = 0; i < m_Projectiles.Count; i++)
            {
                m_Projectiles[i].End();
            }
        }

        public void RemoveFromRadar(Player player)
        {
            if (m_Hud != null)
            {
                m_Hud.RemoveFromRadar(player);
            }

        }

        /// <summary>
        /// Final teardown: Clear, then drop the model and projectile references, then end the HUD
        /// if one is left. Update cannot run on this player afterwards, since the model and list
        /// are gone.
        /// </summary>
        public virtual void End()
        {
            Clear();
            m_PlayerModel = null;
            for (int i = 0; i < m_Projectiles.Count; i++)
            {
                m_Projectiles[i] = null;
            }
            m_Projectiles = null;
            if (m_Hud != null)
            {
                m_Hud.End();
            }
        }

        public void Display(String message)
        {
            DisplayMessage(message);
        }

        public void AddIcon(Buff buff)
        {
            m_Hud.AddIcon(buff);
        }

        /// <summary>
        /// Restores the starting health of 8 and resets the health bar to match.
        /// </summary>
        public void ResetHealth()
        {
            m_Health = 8;
            m_Hud.HealthBar.Reset((int)m_Health);
        }

        public void DisplayRespawn(int time)
        {
            m_Hud.DisplayRespawn(time);
        }

        /// <summary>
        /// Restores health and moves the player and model to the new position. Velocity, lives and
        /// scores are left as they are.
        /// </summary>
        public void Respawn(Vector3 newPosition)
        {
            ResetHealth();
            m_Position = newPosition;
            m_PlayerModel.Translation = newPosition;
        }

        public void AddPowerup(Powerup p)
        {
            m_Hud.AddPowerup(p);
        }

        public void RemovePowerupFromRadar(Powerup p)
        {
            m_Hud.RemovePowerupFromRadar(p);
        }

        /// <summary>
        /// Ends buffs from back to front, so each RemoveAt leaves the entries still to visit in
        /// place. The HUD icons are cleared inside the loop, so with no buffs they are not cleared.
        /// </summary>
        public void RemoveAllPowerups()
        {
            for (int i = m_Buffs.Count - 1; i >= 0; i--)
            {
                m_Buffs[i].End();
                m_Buffs[i] = null;
                m_Buffs.RemoveAt(i);
                m_Hud.RemoveAllPowerupIcons();
            }
        }

        /// <summary>
        /// Removes debuffs from back to front in the same way. End runs Remove for any debuff that
        /// is not yet done.
        /// </summary>
        public void RemoveAllDebuffs()
        {
            for (int i = m_Debuffs.Count - 1; i >= 0; i--)
            {
                m_Debuffs[i].End();
                m_Debuffs[i] = null;
                m_Debuffs.RemoveAt(i);
            }
        }

        public void HitFrom(HitNotifier.DIRECTIONS hitDir)
        {
            m_Hud.DisplayHit(hitDir);
        }

        /// <summary>
        /// Called on the victim, with the killer as deafer. It credits the killer, restores the
        /// victim's health and marks it Died, strips buffs and debuffs, counts the death and takes
        /// a life, then sends messages and plays cues. Died is set before RemoveAllDebuffs, so a
        /// burn's final hit in Remove cannot call HandleDeath again. Update retires the victim once
        /// Lives reaches 0.
        /// </summary>
        public virtual void HandleDeath(Player deafer)
        {
            deafer.m_Scores++;
            ResetHealth();
            Died = true;
            RemoveAllPowerups();
            RemoveAllDebuffs();
            Deafs++;
            Lives--;

            deafer.DisplayMessage("You have deafened player " + m_PlayerNumber);
            DisplayMessage("Player " + deafer.m_PlayerNumber + " has deafened you.");

            // The special cue fires when the killer's score reaches exactly 5. m_PlaySpecial on
            // the killer stops it from playing again. Each map plays the cue of its own music.
            if (deafer.m_Scores == 5)
            {                       
                // Each map branch plays the special cue chosen for that map.
                if (deafer.m_PlaySpecial)
                {
                    if (m_MapName == "Map1")
                    {
                        XNACS1Base.PlayACue("ForkedDeer/10PaddleHits", 0.7f);
                    }
                    if (m_MapName == "Map0")
                    {
                        XNACS1Base.PlayACue("Freedom/FSFXSpecial", 0.7f);
                    }
                    if (m_MapName == "Map2")
                    {
                        XNACS1Base.PlayACue("Freedom/FSFXScaleSeqFast", 0.7f);
                    }
                    if (m_MapName == "Map5")
                    {
                        XNACS1Base.PlayACue("Mexico/MexicoSpecial", 0.7f);
                    }
                    if (m_MapName == "Map6")
                    {
                        XNACS1Base.PlayACue("Confess/CSFXScaleSeqFast", 0.7f);
                    }
                }
                deafer.m_PlaySpecial = false;
            }

            // One of two death cues, chosen at random.
            int DeathList = XNACS1Base.RandomInt(0, 1);
            switch (DeathList)
            {
                case 0:
                    XNACS1Base.PlayACue("SFX/Death1", 0.3f);
                    break;
                case 1:
                    XNACS1Base.PlayACue("SFX/Death2", 0.3f);
                    break;
            }

            // Every other player, NPCs included, gets a third-person message. The killer and the
            // victim got their own messages above.
            foreach (Player p in m_OtherPlayers)
            {
                if (p != this && p != deafer)
                {
                    p.DisplayMessage("Player " + deafer.m_PlayerNumber + " has deafened player " + m_PlayerNumber);
                }
            }
        }

        /// <summary>
        /// Plays one harmonic cue chosen at random, each at volume 0.3. Ice shots call it after
        /// their two notes.
        /// </summary>
        public void RandomHarmonic()
        {
            int HarmList = XNACS1Base.RandomInt(0, 16);
            switch (HarmList)
            {
                case 0:
                    XNACS1Base.PlayACue("SFX/Harmonix1", 0.3f);
                    break;
                case 1:
                    XNACS1Base.PlayACue("SFX/Harmonix2", 0.3f);
                    break;
                case 2:
                    XNACS1Base.PlayACue("SFX/Harmonix3", 0.3f);
                    break;
                case 3:
                    XNACS1Base.PlayACue("SFX/Harmonix4", 0.3f);
                    break;
                case 4:
                    XNACS1Base.PlayACue("SFX/Harmonix5", 0.3f);
                    break;
                case 5:
                    XNACS1Base.PlayACue("SFX/Harmonix6", 0.3f);
                    break;
                case 6:
                    XNACS1Base.PlayACue("SFX/Harmonix7", 0.3f);
                    break;
                case 7:
                    XNACS1Base.PlayACue("SFX/Harmonix8", 0.3f);
                    break;
                case 8:
                    XNACS1Base.PlayACue("SFX/Harmonix9", 0.3f);
                    break;
                case 9:
                    XNACS1Base.PlayACue("SFX/Harmonix10", 0.3f);
                    break;
                case 10:
                    XNACS1Base.PlayACue("SFX/Harmonix11", 0.3f);
                    break;
                case 11:
                    XNACS1Base.PlayACue("SFX/Harmonix12", 0.3f);
                    break;
                case 12:
                    XNACS1Base.PlayACue("SFX/Harmonix13", 0.3f);
                    break;
                case 13:
                    XNACS1Base.PlayACue("SFX/Harmonix14", 0.3f);
                    break;
                case 14:
                    XNACS1Base.PlayACue("SFX/Harmonix15", 0.3f);
                    break;
                case 15:
                    XNACS1Base.PlayACue("SFX/Harmonix16", 0.3f);
                    break;
                case 16:
                    XNACS1Base.PlayACue("SFX/Harmonix18", 0.3f);
                    break;
            }
        }
    }
}
