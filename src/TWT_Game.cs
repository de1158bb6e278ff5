/*
 * Runs one match from setup to teardown. Initialize loads the controller's map into a terrain,
 * derives the world box from it, places the skybox and sun, and creates the human players at
 * random spawn points, all sharing one player list. Update runs once per frame. It starts the
 * map's music on the first call, moves the sun and light, checks the end condition for the game
 * type, updates powerups and players, then handles respawns, NPCs, collisions, powerup spawns and
 * environment objects in that order. NPCs are appended to the same list after the humans, so only
 * NPCs sit from index m_NumPlayers onward. End stops all rumble and releases players, powerups and
 * models.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;


namespace CyteRix
{
    public class TWT_Game
    {
        /// <summary>
        /// The respawn wait in frames. HandleRespawn shows it in units of 40 frames, so it starts
        /// at 5.
        /// </summary>
        private const int m_MAX_RESPAWN_TIME = 200;
        #region Variable Declerations
        //Controller
        private GameController m_Controller;

        //Controller
        GamePadState m_State1;
        GamePadState m_State2;
        GamePadState m_State3;
        GamePadState m_State4;

        //TWT Game
        private int m_NumPlayers;
        private string[] m_PlayerModels;
        private SetupScreen.GAMETYPE m_GameType;
        private int m_Time;
        private Timer m_Timer;
        private Vector2 m_TimerPos;
        private int m_Lives;
        private int m_Score;
        /// <summary>
        /// Set by GameEnd and read through EndGame. Update keeps running whether it is set or not.
        /// </summary>
        private bool m_EndGame;
        private Vector3 m_LightDirection;
        private float m_TimeOfDay;
        /// <summary>
        /// Radians added to m_TimeOfDay each frame, so a full day takes about 6283 frames.
        /// </summary>
        private float m_TimeSpeed = 0.001f;
        private Boolean m_RoundStart;

        //Powerups
        private int m_SpawnPowerupCounter;

        //public 
        public int m_ScaleCount;

        /// <summary>
        /// Spawn points as fractions of the terrain width (X) and depth (Y). GetSpawnPoints draws
        /// them without replacement, so one call can hand out up to 13 distinct points.
        /// </summary>
        private static Vector2[] SPAWN_LOCATIONS = new Vector2[]
        {
            new Vector2(0.1f, 0.1f),
            new Vector2(0.5f, 0.1f),
            new Vector2(0.9f, 0.1f),
            new Vector2(0.3f, 0.3f),
            new Vector2(0.7f, 0.3f),
            new Vector2(0.1f, 0.5f),
            new Vector2(0.5f, 0.5f),
            new Vector2(0.9f, 0.5f),
            new Vector2(0.3f, 0.7f),
            new Vector2(0.7f, 0.7f),
            new Vector2(0.1f, 0.9f),
            new Vector2(0.5f, 0.9f),
            new Vector2(0.9f, 0.9f)
        };

        //Terrain
        private Map m_Map;
        private Terrain m_Terrain;

        //Players
        private Player m_Player1;
        private Player m_Player2;
        private Player m_Player3;
        private Player m_Player4;
        private List<NPC> m_NPC;

        /// <summary>
        /// All players, humans first in join order, then any NPCs. Every player holds this same
        /// list as OtherPlayers.
        /// </summary>
        private List<Player> m_Players;

        private List<Powerup> m_Powerups;

        #region  Models

        private ModelObject m_SkyboxModel;

        private ModelObject m_KelvinSun;

        private ModelObject m_Windmill;

        private List<EnvironmentObject> m_EnvironmentObjects;

        #endregion

        // Control Bounds
        private BoundingBox m_WorldBounds;

        private List<int> m_Inverted;

        #endregion
        #region Game Start

        /// <summary>
        /// Must run before Update. The controller supplies the player count, models, inversion,
        /// map, game type, lives and score target. Two players are always created, so
        /// m_PlayerModels and m_Inverted need at least two entries.
        /// </summary>
        public void Initialize(GameController controller)
        {
            m_EndGame = false;
            m_Controller = controller;
            m_NumPlayers = m_Controller.NumPlayers;
            m_PlayerModels = m_Controller.PlayerModels;
            m_Players = new List<Player>();
            m_Inverted = m_Controller.Inverted;
            m_Powerups = new List<Powerup>();
            m_GameType = controller.GameType;
            m_Lives = m_Controller.Lives;
            m_Score = m_Controller.Score;

            m_RoundStart = false;

            m_SpawnPowerupCounter = 0;
            m_ScaleCount = 0;

            #region Terrain Setup

            m_Map = m_Controller.CurrentMap;

            m_Terrain = new Terrain();

            // The terrain is loaded before the spawn points and the world box, because both read
            // its size and heights.
            m_Terrain.Load(m_Map.MapName, m_Map.Terrain);

            #endregion

            #region Player Setup

            Vector3[] spawn = GetSpawnPoints();

            // The world box spans X and Z from 0 to the terrain size, and Y from the terrain's
            // lowest to its highest height. Players bounce off it with a margin.
            m_WorldBounds = new BoundingBox(
                    new Vector3(0, m_Terrain.MinHeight, 0),
                    new Vector3(m_Terrain.MaxWidth, m_Terrain.MaxHeight, m_Terrain.MaxDepth));

            #endregion

            #region Models

            #region Skybox

            m_SkyboxModel = new ModelObject("SkyboxModel",
                                                         "Effects", 
                                                         EFFECTS.TECHNIQUES.TEXTURE_MODULATION);

            m_SkyboxModel.Texture = "SkyboxTexture";
            m_SkyboxModel.Translation = new Vector3(m_Terrain.Center.X, 0, m_Terrain.Center.Z);
            m_SkyboxModel.Rotation = new Vector3(MathHelper.ToRadians(-90), 0, 0);
            // Centred over the terrain on X and Z, and scaled so the playing area sits inside it.
            m_SkyboxModel.Scale = new Vector3(50.0f, 40.0f, 50.0f);

                #endregion
            #region Sun

            m_KelvinSun = new ModelObject("KelvinSunModel",
                                                     "Effects",
                                                     EFFECTS.TECHNIQUES.TEXTURE_MODULATION);

            m_KelvinSun.Texture = "KelvinSunTexture";
            m_KelvinSun.Translation = new Vector3(0, 175, 0) + m_Terrain.Center;
            m_KelvinSun.Rotation = new Vector3(MathHelper.ToRadians(90), MathHelper.ToRadians(-90), 0);
            m_KelvinSun.Scale = new Vector3(10.0f, 10.0f, 10.0f);

            #endregion
            #region Environmental Objects

            m_EnvironmentObjects = new List<EnvironmentObject>();

            #endregion

            #endregion

            #region Player Initialzation

            // Two players get screens 1 and 2, the upper and lower halves. Three or four get the
            // quarters, screens 3 to 6. Player numbers 1 to 4 also select each player's gamepad.
            if (m_NumPlayers <= 2)
            {
                m_Player1 = new Player(m_PlayerModels[0], spawn[0], 
                    controller.PersCamera0, m_Lives, 1, m_Inverted[0],
                    1, m_Map.MapName);
                m_Players.Add(m_Player1);
                m_Player2 = new Player(m_PlayerModels[1], spawn[1], 
                    controller.PersCamera1, m_Lives, 2, m_Inverted[1],
                    2, m_Map.MapName);
                m_Players.Add(m_Player2);

                m_TimerPos = new Vector2(XNACS1Base.World.WorldDimension.X / 2,
                    XNACS1Base.World.WorldDimension.Y / 2);

            }
            if (m_NumPlayers > 2)
            {
                m_Player1 = new Player(m_PlayerModels[0], spawn[0], 
                    controller.PersCamera0, m_Lives, 3, m_Inverted[0], 1, m_Map.MapName);
                m_Players.Add(m_Player1);
                m_Player2 = new Player(m_PlayerModels[1], spawn[1], 
                    controller.PersCamera1, m_Lives, 4, m_Inverted[1], 2, m_Map.MapName);
                m_Players.Add(m_Player2);
                m_Player3 = new Player(m_PlayerModels[2], spawn[2], 
                    controller.PersCamera2, m_Lives, 5, m_Inverted[2], 3, m_Map.MapName);
                m_Players.Add(m_Player3);

                m_TimerPos = new Vector2(XNACS1Base.World.WorldDimension.X / 2, 
                    XNACS1Base.World.WorldDimension.Y / 2);

                // With three players, the fourth quarter shows camera 3 from 100 units above the
                // terrain centre, looking almost straight down.
                if (m_NumPlayers == 3)
                {
                    m_Controller.PersCamera3.MoveCameraTo(new Vector3(m_Terrain.Center.X, 100, m_Terrain.Center.Z));
                    m_Controller.PersCamera3.LookAtTarget =
                        m_Controller.PersCamera3.Position + new Vector3(0, -1, 0.1f);
                }
            }
            if (m_NumPlayers > 3)
            {
                m_Player4 = new Player(m_PlayerModels[3], spawn[3], 
                    controller.PersCamera3, m_Lives, 6, m_Inverted[3], 4, m_Map.MapName);
                m_Players.Add(m_Player4);
            }

            // Every player gets the same list instance, so NPCs added later are visible to all of
            // them.
            foreach (Player player in m_Players)
            {
                player.OtherPlayers = m_Players;
            }

            
            #endregion

            #region Game Type Setup

            // Only a timed game builds a Timer, which is why End checks it for null.
            switch (m_GameType)
            {
                case SetupScreen.GAMETYPE.TIME:
                    m_Lives = -1;
                    m_Time = m_Controller.Time;
                    m_Timer = new Timer(m_TimerPos, m_Time);
                    break;
                case SetupScreen.GAMETYPE.LIVES:
                    break;
            }
            #endregion

            #region NPC Setup

            m_NPC = new List<NPC>();

            #endregion
            
        }

        #endregion

        #region Update

        #region Unsorted Update Code


        private void HandleEnvironmentObjects()
        {
            foreach (EnvironmentObject obj in m_EnvironmentObjects)
            {
                obj.Update(m_Players);
            }
        }


        #endregion

        #region Game Update

        public void Update()
        {
            // Runs once per match. It plays the start whistle, stops any background track with a
            // null cue, then starts the map's own track.
            if(!m_RoundStart)
            {
                XNACS1Base.PlayACue("SFX/TrainWhistle1", 0.6f);
                m_RoundStart = true;

                switch(m_Map.MapName)
                {
                    case "Map0":
                        XNACS1Base.PlayBackgroundAudio(null, 0.0f);
                        XNACS1Base.PlayBackgroundAudio("Freedom/FreedomNoVox", 0.3f);
                        break;
                    case "Map1":
                        XNACS1Base.PlayBackgroundAudio(null, 0.0f);
                        XNACS1Base.PlayBackgroundAudio("ForkedDeer/Forked Deer", 0.3f);
                       
                        break;
                    case "Map2":
                        XNACS1Base.PlayBackgroundAudio(null, 0.0f);
                        XNACS1Base.PlayBackgroundAudio("GraceDub/Grace Dub", 0.40f);
                        break;
                    case "Map5":
                        XNACS1Base.PlayBackgroundAudio(null, 0.0f);
                        XNACS1Base.PlayBackgroundAudio("Mexico/MexicoNoVox", 0.3f);
                        break;
                    case "Map6":
                        XNACS1Base.PlayBackgroundAudio(null, 0.0f);
                        XNACS1Base.PlayBackgroundAudio("Confess/ConfessNoVox", 0.3f);
                        break;
                        
                }

                
            }
            #region Lighting

            // The sun moves over the terrain centre in the X–Y plane, 500 units out, using the
            // previous frame's angle. The absolute sine keeps it at or above the horizon, so at
            // m_TimeOfDay = π/2 it sits 500 units straight up.
            m_KelvinSun.Translation = new Vector3(m_Terrain.Center.X + 500.0f * -(float)Math.Cos(m_TimeOfDay), 500.0f * (float)Math.Abs(Math.Sin(m_TimeOfDay)), m_Terrain.Center.Z);
            m_KelvinSun.Rotation = new Vector3((float)Math.Abs(m_TimeOfDay - MathHelper.Pi) - MathHelper.Pi, MathHelper.ToRadians(-90), 0);

            m_TimeOfDay += m_TimeSpeed;
            // Keeps m_TimeOfDay within [0, 2π).
            m_TimeOfDay %= MathHelper.TwoPi;
            // The light always points down or level. At π/2 it is (0,-1,0), and at 0 and π it is
            // horizontal.
            m_LightDirection = new Vector3((float)Math.Cos(m_TimeOfDay), -(float)Math.Abs(Math.Sin(m_TimeOfDay)), 0);
            m_LightDirection.Normalize();

            m_Terrain.Update(m_LightDirection);
            #endregion

            #region Game Time Update
            switch (m_GameType)
            {
                case SetupScreen.GAMETYPE.TIME:

                    //Update Time
                    m_Timer.Update();
                    
                    // GameEnd only sets EndGame. The rest of this frame still runs.
                    if (m_Timer.TimeUp)
                    {
                        GameEnd();
                    }
                    break;

                case SetupScreen.GAMETYPE.LIVES:
                    if (CheckEnd())
                    {
                        GameEnd();
                    }
                    break;

                case SetupScreen.GAMETYPE.SCORE:
                    if (CheckEnd())
                    {
                        GameEnd();
                    }
                    break;
            }
            #endregion

            #region Powerups

            // Powerups that are still alive update against every player. Dead ones are first
            // dropped from each human radar and then removed from the list.
            for (int i = 0; i < m_Powerups.Count; i++)
            {
                if (m_Powerups[i].Alive)
                {
                    m_Powerups[i].Update(m_Players);
                }
                else
                {
                    RemovePowerup(m_Powerups[i]);
                    m_Powerups[i] = null;
                    m_Powerups.RemoveAt(i);
                }
            }
            #endregion

            #region Player Updates

            //Update players
            if (m_Player1.Alive)
            {
                // Gamepad state is read only for living players. A player who is out of lives is
                // Cleared each frame instead.
                m_State1 = GamePad.GetState(PlayerIndex.One);
                m_Player1.Update(m_State1, m_Controller.PersCamera0, m_WorldBounds, m_Terrain);
            }
            else
                m_Player1.Clear();

            if (m_Player2.Alive)
            {
                m_State2 = GamePad.GetState(PlayerIndex.Two);
                m_Player2.Update(m_State2, m_Controller.PersCamera1, m_WorldBounds, m_Terrain);
            }
            else
                m_Player2.Clear();

            // Players 3 and 4 exist only in larger matches, so their updates are guarded by
            // m_NumPlayers.
            if (m_NumPlayers > 2)
            {
                if (m_Player3.Alive)
                {
                    m_State3 = GamePad.GetState(PlayerIndex.Three);
                    m_Player3.Update(m_State3, m_Controller.PersCamera2, m_WorldBounds, m_Terrain);
                }
                else
                    m_Player3.Clear();
            }
            if (m_NumPlayers > 3)
            {
                if (m_Player4.Alive)
                {
                    m_State4 = GamePad.GetState(PlayerIndex.Four);
                    m_Player4.Update(m_State4, m_Controller.PersCamera3, m_WorldBounds, m_Terrain);
                }
                else
                    m_Player4.Clear();
            }
            #endregion

            #region Other Updates

            //Handle Respawn
            HandleRespawn();

            //Handle NPCs
            HandleNPC();

            // Handle Collision
            HandleCollsion();

            //Handle Powerups
            HandlePowerUp();

            //Handle Tutorial Environmental Objects
            HandleEnvironmentObjects();

            #endregion
        }

        private void HandlePowerUp()
        {
            // The counter starts at 0, so a powerup spawns on the first frame and then every 400
            // frames after that.
            if (m_SpawnPowerupCounter % 400 == 0)
            {
                // X is drawn from the width range and Z from the depth range, as for spawn points.
                Vector2 spawnPoint = new Vector2(XNACS1Base.RandomFloat(m_Terrain.MaxWidth * 0.1f, m_Terrain.MaxWidth * 0.9f),
                    XNACS1Base.RandomFloat(m_Terrain.MaxDepth * 0.1f, m_Terrain.MaxDepth * 0.9f));

                // Height is random between 1.5 times the ground height at that spot and 0.9 of the
                // terrain's top.
                SpawnPowerup(new Vector3(spawnPoint.X, XNACS1Base.RandomFloat(m_Terrain.GetHeightAt(spawnPoint.X, spawnPoint.Y) * 1.5f, m_Terrain.MaxHeight * 0.9f), spawnPoint.Y));

                m_SpawnPowerupCounter = 0;
            }

            m_SpawnPowerupCounter++;
        }

        /// <summary>
        /// Tests each unordered pair once, with j &gt; i, so four players give six tests. NPCs in
        /// the list take part too.
        /// </summary>
        private void HandleCollsion()
        {
            for (int i = 0; i < m_Players.Count; i++)
            {
                for (int j = i + 1; j < m_Players.Count; j++)
                {
                    m_Players[i].HandleCollision(m_Players[j]);
                }
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Only the terrain is drawn explicitly here. The other models are in the auto-draw set,
        /// which End removes them from.
        /// </summary>
        public void Draw()
        {
            #region Draw Models
            m_Terrain.DrawTerrain();

            #endregion

        }
        #endregion

        #endregion

        #region End Game

        /// <summary>
        /// Tears down in order: rumble off on all four pads, then NPCs, human players, powerups,
        /// and finally skybox, timer, terrain and sun. Must follow Initialize, which sets every
        /// field this releases.
        /// </summary>
        public void End()
        {
            #region Controller

            GamePad.SetVibration(PlayerIndex.One, 0, 0);
            GamePad.SetVibration(PlayerIndex.Two, 0, 0);
            GamePad.SetVibration(PlayerIndex.Three, 0, 0);
            GamePad.SetVibration(PlayerIndex.Four, 0, 0);
            m_Controller = null;

            #endregion
            #region Players

            // NPCs sit from index m_NumPlayers onward. They are ended here because the player
            // fields below cover only the humans.
            for (int i = m_NumPlayers; i < m_Players.Count; i++)
            {
                if (m_Players[i].Type == Player.TYPE.NPC)
                {

                    m_Players[i].End();
                    m_Players[i] = null;
                }
            }

            if (m_Player1 != null)
            {
                m_Player1.End();
                m_Player1 = null;
            }
            if (m_Player2 != null)
            {
                m_Player2.End();
                m_Player2 = null;
            }
            if (m_NumPlayers > 2)
            {
                if (m_Player3 != null)
                {
                    m_Player3.End();
                    m_Player3 = null;
                }
            }
            if (m_NumPlayers > 3)
            {
                if (m_Player4 != null)
                {
                    m_Player4.End();
                    m_Player4 = null;
                }
            }

            #endregion
            #region Powerups

            // Each powerup is ended before the list is released, so none outlives the match. One
            // taken on this frame has already ended.
            for (int i = 0; i < m_Powerups.Count; i++)
            {
                // A powerup that is no longer alive is only dropped, not ended.
                if (m_Powerups[i].Alive)
                {
                    m_Powerups[i].End();
                }
                m_Powerups[i] = null;
            }
            m_Powerups = null;

            #endregion
            #region Models

            m_SkyboxModel.RemoveFromAutoDrawSet();
            m_SkyboxModel = null;

            if (m_Timer != null)
            {
                m_Timer.End();
                m_Timer = null;
            }
            m_Terrain.RemoveFromAutoDrawSet();
            m_Terrain = null;

            m_KelvinSun.RemoveFromAutoDrawSet();
            m_KelvinSun = null;

            #endregion
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Sets up game positions
        /// </summary>
        /// <returns>Vector3 Array of positions</returns>
        private Vector3[] GetSpawnPoints()
        {
            // Returns one point per human player. Each point draws a random fraction pair from a
            // fresh copy of SPAWN_LOCATIONS and removes it, so points within one call never
            // repeat. Example: width 200, depth 300 and fraction (0.3, 0.7) give (60, ground
            // height + 10, 210).
            Vector3[] spawnPoints = new Vector3[m_NumPlayers];

            List<Vector2> listSpawn = new List<Vector2>(SPAWN_LOCATIONS.Length);
            for (int i = 0; i < SPAWN_LOCATIONS.Length; i++)
            {
                listSpawn.Add(SPAWN_LOCATIONS[i]);
            }

            for (int i = 0; i < m_NumPlayers; i++)
            {
                int ind = XNACS1Base.RandomInt(0, listSpawn.Count);
                Vector2 src = listSpawn[ind];
                listSpawn.RemoveAt(ind);

                Vector2 position = new Vector2(m_Terrain.MaxWidth * src.X, m_Terrain.MaxDepth *  src.Y);

                // Height lookup takes (width, depth), the same axis order as the position.
                spawnPoints[i] = new Vector3(position.X, m_Terrain.GetHeightAt(position.X, position.Y) + 10.0f, position.Y);
            }
            return spawnPoints;

        }

        #region Powerups

        private void SpawnPowerup(Vector3 pos)
        {
            // The type is a random value cast to POWERUPTYPE, drawn with Powerup.Count as the
            // upper bound.
            Powerup p = new Powerup(pos, (Powerup.POWERUPTYPE)XNACS1Base.RandomInt(0, Powerup.Count));
            m_Powerups.Add(p);
            AddToRadar(p);
        }

        /// <summary>
        /// Only the first m_NumPlayers entries are humans with radars, so NPCs are skipped.
        /// </summary>
        private void AddToRadar(Powerup p)
        {
            for (int i = 0; i < m_NumPlayers; i++)
            {
                m_Players[i].AddPowerup(p);
            }
        }
        private void RemovePowerup(Powerup p)
        {
            for (int i = 0; i < m_NumPlayers; i++)
            {
                m_Players[i].RemovePowerupFromRadar(p);
            }
        }

        #endregion

        #region Respawn
        /// <summary>
        /// Handles respawn for all players
        /// </summary>
        private void HandleRespawn()
        {
            string time;
            foreach (Player p in m_Players)
            {
                // Died while still Alive means the player is waiting to respawn. Players who are
                // out of lives are skipped.
                if (p.Died && p.Alive)
                {
                    // A visible HUD marks the first frame after a death. The code starts the
                    // 200-frame wait, hides the HUD and model, and parks the model at the origin.
                    if (p.HUD.Visible)
                    {
                        p.RespawnTime = m_MAX_RESPAWN_TIME;
                        p.HUD.Visible = false;
                        p.PlayerModel.RemoveFromAutoDrawSet();

                        //Temporarily move the player model
                        p.PlayerModel.Translation = new Vector3();
                    }
                    // The countdown is shown in units of 40 frames, so 200 / 40 = 5.
                    time = Timer.ConvertToTime(p.RespawnTime / 40);

                    // Post-decrement: the player respawns on the frame the count was 0, 201 frames
                    // after the death, and the count is left at -1.
                    if (p.RespawnTime-- == 0)
                    {
                        //Reset location
                        p.PlayerModel.Translation = p.Position;

                        // A fresh set of spawn points is drawn and one is picked at random. Other
                        // players' positions are not checked.
                        Vector3[] spawnPoints = GetSpawnPoints();
                        p.Respawn(spawnPoints[XNACS1Base.RandomInt(0, spawnPoints.Length)]);
                        p.HUD.Visible = true;
                        p.Died = false;
                        p.PlayerModel.AddToAutoDrawSet();
                    }
                    // The display refreshes only when the whole-unit value changes. At counts 199,
                    // 159, 119, 79 and 39 it drops from 5 to 4, 4 to 3 and so on down to 0.
                    if (time.CompareTo(Timer.ConvertToTime(p.RespawnTime / 40)) != 0)
                    {
                        p.DisplayRespawn(p.RespawnTime / 40);
                    }
                }
            }
        }

        #endregion

        #region NPC

        private void HandleNPC()
        {
            // An NPC spawns on frames where RandomInt returns 1, roughly one frame in a thousand.
            if (XNACS1Base.RandomInt(0, 1000) == 1)
            {
                SpawnNPC();
            }
            if (m_Players.Count > m_NumPlayers)
            {
                // NPCs are updated by the game, not through the per-player update used for humans.
                for (int i = m_NumPlayers; i < m_Players.Count; i++)
                {
                    if (m_Players[i].Type == Player.TYPE.NPC)
                    {
                        NPC npc = (NPC)m_Players[i];
                        npc.Update(m_WorldBounds, m_Terrain);
                    }
                }
                for (int i = m_NumPlayers; i < m_Players.Count; i++)
                {
                    // A dead NPC is removed from every human radar, leaves two powerups 15 units
                    // along +Z from where it died, and is then ended and dropped from the list.
                    if (m_Players[i].Type == Player.TYPE.NPC && !m_Players[i].Alive)
                    {
                        RemoveFromRadar(m_Players[i]);
                        SpawnPowerup(m_Players[i].Position + new Vector3(0, 0, 15));
                        SpawnPowerup(m_Players[i].Position + new Vector3(0, 0, 15));
                        m_Players[i].End();
                        m_Players[i] = null;
                        m_Players.RemoveAt(i);
                    }
                }
            }
        }

        private void SpawnNPC()
        {
            Vector3[] spawnPoints = GetSpawnPoints();
            // NPCs start at one of the spawn points drawn for the humans and receive the shared
            // player list.
            NPC npc = new NPC("Bear", spawnPoints[XNACS1Base.RandomInt(0, spawnPoints.Length - 1)], m_Players);
            m_Players.Add(npc);
        }

        #endregion

        #region Game End

        public void GameEnd()
        {
            m_EndGame = true;
        }

        public Boolean CheckEnd()
        {
            switch (m_GameType)
            {
                case SetupScreen.GAMETYPE.LIVES:
                    int count = 0;
                    for (int i = 0; i < m_Players.Count; i++)
                    {
                        if (m_Players[i].Alive && m_Players[i].Type == Player.TYPE.PLAYER)
                        {
                            count++;
                        }
                    }
                    // The match ends when at most one human player is still alive.
                    return (count <= 1);
                // A score match ends as soon as any player, NPC included, has exactly the target
                // score.
                case SetupScreen.GAMETYPE.SCORE:
                    for (int i = 0; i < m_Players.Count; i++)
                    {
                        if (m_Players[i].Scores == m_Score)
                            return true;
                    }
                    break;
            }
            return false;
        }

        #endregion

        #region Public
        #region Accessors and Mutators

        public Boolean EndGame
        {
            get { return m_EndGame; }
            set { m_EndGame = value; }
        }

        public List<Player> Players
        {
            get { return m_Players; }
        }

        #endregion

        public void RemoveFromRadar(Player player)
        {
            // Only the first m_NumPlayers entries have radars. The null check skips entries that
            // have been cleared.
            for (int i = 0; i < m_NumPlayers; i++)
            {
                if (m_Players[i] != null)
                {
                    m_Players[i].RemoveFromRadar(player);
                }
            }
        }
        #endregion
        #endregion
    }
}
