/*
 * Runs the character select screen for the number of players passed to Initialize, which builds
 * the background, the selectors and all per-player state. Update then drives a small state machine
 * once per frame: it slides the background into place, passes through SHOW_CONTROLS, and in SELECT
 * reads every active gamepad. Each ModelSelector is fed its pad's left-stick X; A selects, B
 * unselects and Y sets inversion, while the chosen model name is written to PlayerModels and a
 * name cue plays. Player one's d-pad and bumper presses are also recorded and compared against a
 * fixed ten-step sequence that plays a special cue once. CanContinue and CanGoBack are recomputed
 * every SELECT frame for the caller, and End removes what Initialize created.
 */
using System.Collections.Generic;

using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    /// <summary>
    /// Initialize must run before Update or End, because every field is created there, including
    /// the rectangles and selectors those methods use.
    /// </summary>
    class CharacterSelectScreen : Screen
    {
        /// <summary>
        /// States only move forward in declared order and never return; SELECT is the only state
        /// that reads input or changes the public flags.
        /// </summary>
        enum STATE
        {
            SLIDE_IN,
            SHOW_CONTROLS,
            SELECT,
        }
        
        private STATE m_CurrentState;
        private XNACS1Rectangle m_Background;
        private XNACS1Rectangle m_InnerRegion;
        /// <summary>
        /// One slot per pad index 0 to 3, filled on select with the selector's model path minus its
        /// first 16 characters; slots for players who never select stay null.
        /// </summary>
        private string[] m_PlayerModels;
        /// <summary>
        /// Shared by every selector, so all players choose from the same four paths added in
        /// Initialize.
        /// </summary>
        private List<string> m_SelectableModels;
        /// <summary>
        /// Player 3 and 4 selectors are created only when more than two or more than three players
        /// are set up, so every use of them is guarded by m_NumPlayers.
        /// </summary>
        private ModelSelector m_Player1;
        private ModelSelector m_Player2;
        private ModelSelector m_Player3;
        private ModelSelector m_Player4;
        private bool m_CanContinue;
        private int m_NumPlayers;
        private bool m_CanGoBack;
        /// <summary>
        /// Holds one entry per player, each starting at 1; pressing Y stores whatever that player's
        /// selector returns from SetInverted.
        /// </summary>
        private List<int> m_Inverted;
        private XNACS1Rectangle m_PressStart;
        /// <summary>
        /// Per-player latch that makes a held A select only once; B clears it so A can select
        /// again.
        /// </summary>
        private bool m_Is1Selected;
        private bool m_Is2Selected;
        private bool m_Is3Selected;
        private bool m_Is4Selected;
        /// <summary>
        /// When true, the next successful select plays the name cue for the chosen model; it is set
        /// only when that player's countdown has reached zero.
        /// </summary>
        private bool m_P1PlayCueOnce;
        private bool m_P2PlayCueOnce;
        private bool m_P3PlayCueOnce;
        private bool m_P4PlayCueOnce;
        /// <summary>
        /// Frames left before that player's name cue may play again; set to 40 when a cue plays and
        /// lowered by one at the top of every Update.
        /// </summary>
        private int m_P1ChSelectCount;
        private int m_P2ChSelectCount;
        private int m_P3ChSelectCount;
        private int m_P4ChSelectCount;
        /// <summary>
        /// The ten codes the recorded presses must match; m_ButtonCombo2 receives the codes in
        /// press order and m_ButtonCount is the next free slot.
        /// </summary>
        private int[] m_ButtonCombo;
        private int[] m_ButtonCombo2;
        private int m_ButtonCount;
        /// <summary>
        /// Edge-detection flags: a button adds a code only while its flag is true, the flag drops
        /// on the press and rises again only once the button reads released.
        /// </summary>
        private bool m_UpButtonActive;
        private bool m_RightButtonActive;
        private bool m_DownButtonActive;
        private bool m_LeftButtonActive;
        private bool m_LeftBumperActive;
        private bool m_RightBumperActive;
        /// <summary>
        /// Cleared after the special cue plays, so it plays at most once per Initialize.
        /// </summary>
        private bool m_PlaySpecial;
 
        // Accessors
        //
        public bool CanContinue
        {
            get { return m_CanContinue; }
        }

        public List<int> Inverted
        {
            get { return m_Inverted; }
        }

        public bool CanGoBack
        {
            get { return m_CanGoBack; }
        }

        public string[] PlayerModels
        {
            get { return m_PlayerModels; }
        }
        
        /// <summary>
        /// Resets every field, so calling this again starts a fresh selection with no models chosen
        /// and an empty press record.
        /// </summary>
        public void Initialize(int numPlayers)
        {
            base.Initialize();

            // Starting in SLIDE_IN matches the background below being placed one and a half world
            // heights up, above the view; Update lowers it to the centre.
            m_CurrentState = STATE.SLIDE_IN;
            m_NumPlayers = numPlayers;
            
            // Background and inner region
            //
            m_Background = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 3 * XNACS1Base.World.WorldDimension.Y / 2), 
                                               XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y, "SetupScreen/SetupScreen");
            // Centred and 5 world units smaller than the world in each dimension, so a thin border
            // of the background shows around it.
            m_InnerRegion = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 2),
                                                XNACS1Base.World.WorldDimension.X - 5, XNACS1Base.World.WorldDimension.Y - 5);
            // Black at 0.9 alpha, so the background stays faintly visible behind the selectors.
            m_InnerRegion.Color = new Color(0.0f, 0.0f, 0.0f, 0.9f);

            // List of Selectable Models
            //
            m_SelectableModels = new List<string>();
            // Each path is the 16-character prefix "CharacterSelect/" plus a model name, which is
            // what Update strips with Substring(16) to compare against "Penguin" and the other
            // names.
            m_SelectableModels.Add("CharacterSelect/Penguin");
            m_SelectableModels.Add("CharacterSelect/Aardvark");
            m_SelectableModels.Add("CharacterSelect/Monkey");
            m_SelectableModels.Add("CharacterSelect/Squirrel");


            // Player models
            //
            m_PlayerModels = new string[4];

            // Player Selectors
            //
            if (m_NumPlayers == 2)
            {
                // With two players the selectors are stacked at the horizontal centre, one at
                // three quarters and one at a quarter of the world height.
                m_Player1 = new ModelSelector(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 3 * XNACS1Base.World.WorldDimension.Y / 4), m_SelectableModels);
                m_Player2 = new ModelSelector(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 4), m_SelectableModels);
            }

            if (m_NumPlayers > 2)
            {
                // With three or more players the selectors take the quadrants: top-left, top-right
                // and bottom-left, with the bottom-right added below for a fourth player.
                m_Player1 = new ModelSelector(new Vector2(XNACS1Base.World.WorldDimension.X / 4, 3 * XNACS1Base.World.WorldDimension.Y / 4), m_SelectableModels);
                m_Player2 = new ModelSelector(new Vector2(3 * XNACS1Base.World.WorldDimension.X / 4, 3 * XNACS1Base.World.WorldDimension.Y / 4), m_SelectableModels);
                m_Player3 = new ModelSelector(new Vector2(XNACS1Base.World.WorldDimension.X / 4, XNACS1Base.World.WorldDimension.Y / 4), m_SelectableModels);
            }

            if (m_NumPlayers > 3)
            {
                m_Player4 = new ModelSelector(new Vector2(3 * XNACS1Base.World.WorldDimension.X / 4, XNACS1Base.World.WorldDimension.Y / 4), m_SelectableModels);
            }

            // Inverted controls
            //
            m_Inverted = new List<int>();

            // One entry per player, so index p is only valid for p below m_NumPlayers.
            for (int p = 0; p < m_NumPlayers; p++)
            {
                m_Inverted.Add(1);
            }

            
            // Centred in the world, 40 by 20 units, and hidden until CheckContinue reports that
            // every player has selected.
            m_PressStart = new XNACS1Rectangle(XNACS1Base.World.WorldDimension / 2, 40, 20);
            m_PressStart.Texture = "CharacterSelect/PressStart";
            m_PressStart.TextureTintColor = Color.DarkTurquoise;
            m_PressStart.Visible = false;

            m_CanGoBack = true;
            m_CanContinue = false;
            m_Is1Selected = false;
            m_Is2Selected = false;
            m_Is3Selected = false;
            m_Is4Selected = false;
            m_P1PlayCueOnce = false;
            m_P2PlayCueOnce = false;
            m_P3PlayCueOnce = false;
            m_P4PlayCueOnce = false;
            m_P1ChSelectCount = 0;
            m_P2ChSelectCount = 0;
            m_P3ChSelectCount = 0;
            m_P4ChSelectCount = 0;
            // Update records d-pad up as 6, right as 5, down as 4, left as 3, left bumper as 2 and
            // right bumper as 1, so this target reads up, up, down, down, left, right, left,
            // right, left bumper, right bumper.
            m_ButtonCombo = new int[10];
            m_ButtonCombo[0] = 6;
            m_ButtonCombo[1] = 6;
            m_ButtonCombo[2] = 4;
            m_ButtonCombo[3] = 4;
            m_ButtonCombo[4] = 3;
            m_ButtonCombo[5] = 5;
            m_ButtonCombo[6] = 3;
            m_ButtonCombo[7] = 5;
            m_ButtonCombo[8] = 2;
            m_ButtonCombo[9] = 1;
            // Starts as ten zeros; ComboCheck is only consulted once all ten slots have been
            // written.
            m_ButtonCombo2 = new int[10];
            m_ButtonCount = 0;
            // All flags start true, so a button already held when SELECT begins counts as one
            // press.
            m_UpButtonActive = true;
            m_RightButtonActive = true;
            m_DownButtonActive = true;
            m_LeftButtonActive = true;
            m_LeftBumperActive = true;
            m_RightBumperActive = true;
            m_PlaySpecial = true;
        }

        public override void Update()
        {

            // Countdowns run before the state switch, so they drop by one on every Update in every
            // state, and a cue set at 40 can play again 40 updates later.
            if (m_P1ChSelectCount > 0)
            {
                m_P1ChSelectCount--;
            }
            if (m_P2ChSelectCount > 0)
            {
                m_P2ChSelectCount--;
            }
            if (m_P3ChSelectCount > 0)
            {
                m_P3ChSelectCount--;
            }
            if (m_P4ChSelectCount > 0)
            {
                m_P4ChSelectCount--;
            }

            switch (m_CurrentState)
            {
                default:
                    break;

                case STATE.SLIDE_IN:
                    // The background moves 5 units per update; for example, with a world height of
                    // 100 it starts at 150 and reaches 100 after 10 updates.
                    if (m_Background.CenterY > (XNACS1Base.World.WorldDimension.Y / 2))
                    {
                        m_Background.CenterY -= 5;
                        // Clamps any overshoot when the distance left is not a multiple of 5, so
                        // the centre test can end the slide exactly at half height.
                        if (m_Background.CenterY < (XNACS1Base.World.WorldDimension.Y / 2))
                        {
                            m_Background.CenterY = XNACS1Base.World.WorldDimension.Y / 2;
                        }
                    }
                    else
                    {
                        // The switch happens on the update after the background arrives, so
                        // SLIDE_IN always costs one extra frame after the final move.
                        m_CurrentState = STATE.SHOW_CONTROLS;
                    }

                    break;

                case STATE.SHOW_CONTROLS:
                    // SHOW_CONTROLS does no work and moves on after a single update.
                    m_CurrentState = STATE.SELECT;
                    break;

                case STATE.SELECT:
                    // A press is recorded only when the button reads pressed, its flag is armed
                    // and a free slot is left; after ten presses nothing more is recorded, so the
                    // first ten presses decide the match.
                    if(GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed && m_UpButtonActive && m_ButtonCount < m_ButtonCombo2.Length)
                    {
                        m_ButtonCombo2[m_ButtonCount] = 6;
                        m_ButtonCount++;
                        m_UpButtonActive = false;
                    }
                    else
                    {
                        // Re-arms only on an actual release, so holding the button adds a single
                        // code no matter how many frames it stays down.
                        if (GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Released)
                        {
                            m_UpButtonActive = true;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Pressed && m_RightButtonActive && m_ButtonCount < m_ButtonCombo2.Length)
                    {
                        m_ButtonCombo2[m_ButtonCount] = 5;
                        m_ButtonCount++;
                        m_RightButtonActive = false;
                    }
                    else
                    {
                        if (GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Released)
                        {
                            m_RightButtonActive = true;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed && m_DownButtonActive && m_ButtonCount < m_ButtonCombo2.Length)
                    {
                        m_ButtonCombo2[m_ButtonCount] = 4;
                        m_ButtonCount++;
                        m_DownButtonActive = false;
                    }
                    else
                    {
                        if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Released)
                        {
                            m_DownButtonActive = true;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Pressed && m_LeftButtonActive && m_ButtonCount < m_ButtonCombo2.Length)
                    {
                        m_ButtonCombo2[m_ButtonCount] = 3;
                        m_ButtonCount++;
                        m_LeftButtonActive = false;
                    }
                    else
                    {
                        if (GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Released)
                        {
                            m_LeftButtonActive = true;
                        }
                    }
                    // The bumpers follow the same press-and-release pattern as the d-pad, adding
                    // codes 2 and 1.
                    if (GamePad.GetState(PlayerIndex.One).Buttons.LeftShoulder == ButtonState.Pressed && m_LeftBumperActive && m_ButtonCount < m_ButtonCombo2.Length)
                    {
                        m_ButtonCombo2[m_ButtonCount] = 2;
                        m_ButtonCount++;
                        m_LeftBumperActive = false;
                    }
                    else
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.LeftShoulder == ButtonState.Released)
                        {
                            m_LeftBumperActive = true;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.One).Buttons.RightShoulder == ButtonState.Pressed && m_RightBumperActive && m_ButtonCount < m_ButtonCombo2.Length)
                    {
                        m_ButtonCombo2[m_ButtonCount] = 1;
                        m_ButtonCount++;
                        m_RightBumperActive = false;
                    }
                    else
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.RightShoulder == ButtonState.Released)
                        {
                            m_RightBumperActive = true;
                        }
                    }
                    // Checked every frame once ten codes are stored; m_PlaySpecial stops the cue
                    // from repeating while the record stays full and matching.
                    if (m_ButtonCount == 10 && ComboCheck() && m_PlaySpecial)
                    {
                        XNACS1Base.PlayACue("Freedom/FSFXSpecial");
                        m_PlaySpecial = false;
                    }

                    // Update selectors
                    //
                    m_Player1.Update(GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X);
                    // Player one alone also accepts A through XNACS1Base.GamePad.ButtonAClicked,
                    // in addition to the raw pad state.
                    if (XNACS1Base.GamePad.ButtonAClicked() || (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed)) 
                    {
                        // The latch makes a held A call SelectModel only once until B unselects.
                        if (!m_Is1Selected)
                        {
                            m_Player1.SelectModel();
                            m_Is1Selected = true;
                            // Example: a select plays a cue and sets the count to 40; if B and A
                            // are pressed again 15 updates later, the count is 25, the flag stays
                            // false and no cue plays.
                            if (m_P1ChSelectCount == 0)
                            {
                                m_P1PlayCueOnce = true;
                            }
                            // Strips the 16-character "CharacterSelect/" prefix, so a selected
                            // path of "CharacterSelect/Monkey" stores "Monkey".
                            m_PlayerModels[0] = m_Player1.SelectedModel.Substring(16);
                            // Each name is matched to its own cue; on a match the flag is cleared
                            // and the 40-update countdown restarts.
                            if (m_P1PlayCueOnce == true)
                            {
                                if (m_PlayerModels[0] == "Penguin")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/PenelopePenguin");
                                    m_P1PlayCueOnce = false;
                                    m_P1ChSelectCount = 40;
                                }
                                if (m_PlayerModels[0] == "Aardvark")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/AnastasiaAardvark");
                                    m_P1PlayCueOnce = false;
                                    m_P1ChSelectCount = 40;
                                }
                                if (m_PlayerModels[0] == "Squirrel")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/SanchoSquirrel1");
                                    m_P1PlayCueOnce = false;
                                    m_P1ChSelectCount = 40;
                                }
                                if (m_PlayerModels[0] == "Monkey")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/MartyMonkey1");
                                    m_P1PlayCueOnce = false;
                                    m_P1ChSelectCount = 40;
                                }

                            }
                        }

                    }
                    // B unselects on every frame it is pressed; the stored name in PlayerModels is
                    // left as it was.
                    if ((GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed) || XNACS1Base.GamePad.ButtonBClicked())
                    {
                        m_Player1.UnselectModel();
                        m_Is1Selected = false;
                    }

                    // Read as raw pad state with no latch, so SetInverted is called on every
                    // update while Y is held and the last returned value is kept.
                    if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed)
                    {
                        m_Inverted[0] = m_Player1.SetInverted();
                    }

                    // Player two repeats player one's select, cue and inversion handling, reading
                    // only the raw state of pad two.
                    m_Player2.Update(GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X);
                    if (GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed && !m_Is2Selected)
                    {
                        m_Player2.SelectModel();
                        m_Is2Selected = true;
                        if (m_P2ChSelectCount == 0)
                        {
                            m_P2PlayCueOnce = true;
                        }
                        m_PlayerModels[1] = m_Player2.SelectedModel.Substring(16);
                        if (m_P2PlayCueOnce == true)
                        {
                            if (m_PlayerModels[1] == "Penguin")
                            {
                                XNACS1Base.PlayACue("Menu/ChSelect/PenelopePenguin");
                                m_P2PlayCueOnce = false;
                                m_P2ChSelectCount = 40;
                            }
                            if (m_PlayerModels[1] == "Aardvark")
                            {
                                XNACS1Base.PlayACue("Menu/ChSelect/AnastasiaAardvark");
                                m_P2PlayCueOnce = false;
                                m_P2ChSelectCount = 40;
                            }
                            if (m_PlayerModels[1] == "Squirrel")
                            {
                                XNACS1Base.PlayACue("Menu/ChSelect/SanchoSquirrel1");
                                m_P2PlayCueOnce = false;
                                m_P2ChSelectCount = 40;
                            }
                            if (m_PlayerModels[1] == "Monkey")
                            {
                                XNACS1Base.PlayACue("Menu/ChSelect/MartyMonkey1");
                                m_P2PlayCueOnce = false;
                                m_P2ChSelectCount = 40;
                            }

                        }

                    }
                    if (GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed)
                    {
                        m_Player2.UnselectModel();
                        m_Is2Selected = false;
                    }

                    if (GamePad.GetState(PlayerIndex.Two).Buttons.Y == ButtonState.Pressed)
                    {
                        m_Inverted[1] = m_Player2.SetInverted();
                    }

                    // Player three is read only when its selector exists, with the same handling
                    // as the first two players.
                    if (m_NumPlayers > 2)
                    {
                        m_Player3.Update(GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.X);
                        if (GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed && !m_Is3Selected)
                        {
                            m_Player3.SelectModel();
                            m_Is3Selected = true;
                            if (m_P3ChSelectCount == 0)
                            {
                                m_P3PlayCueOnce = true;
                            }
                            m_PlayerModels[2] = m_Player3.SelectedModel.Substring(16);
                            if (m_P3PlayCueOnce == true)
                            {
                                if (m_PlayerModels[2] == "Penguin")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/PenelopePenguin");
                                    m_P3PlayCueOnce = false;
                                    m_P3ChSelectCount = 40;
                                }
                                if (m_PlayerModels[2] == "Aardvark")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/AnastasiaAardvark");
                                    m_P3PlayCueOnce = false;
                                    m_P3ChSelectCount = 40;
                                }
                                if (m_PlayerModels[2] == "Squirrel")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/SanchoSquirrel1");
                                    m_P3PlayCueOnce = false;
                                    m_P3ChSelectCount = 40;
                                }
                                if (m_PlayerModels[2] == "Monkey")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/MartyMonkey1");
                                    m_P3PlayCueOnce = false;
                                    m_P3ChSelectCount = 40;
                                }

                            }
                        }
                        if (GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed)
                        {
                            m_Player3.UnselectModel();
                            m_Is3Selected = false;
                        }

                        if (GamePad.GetState(PlayerIndex.Three).Buttons.Y == ButtonState.Pressed)
                        {
                            m_Inverted[2] = m_Player3.SetInverted();
                        }
                    }

                    // Player four is read only in a four-player game, again with the same
                    // handling.
                    if (m_NumPlayers > 3)
                    {
                        m_Player4.Update(GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.X);
                        if (GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed && !m_Is4Selected)
                        {
                            m_Player4.SelectModel();
                            m_Is4Selected = true;
                            if (m_P4ChSelectCount == 0)
                            {
                                m_P4PlayCueOnce = true;
                            }
                            m_PlayerModels[3] = m_Player4.SelectedModel.Substring(16);
                            if (m_P4PlayCueOnce == true)
                            {
                                if (m_PlayerModels[3] == "Penguin")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/PenelopePenguin");
                                    m_P4PlayCueOnce = false;
                                    m_P4ChSelectCount = 40;
                                }
                                if (m_PlayerModels[3] == "Aardvark")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/AnastasiaAardvark");
                                    m_P4PlayCueOnce = false;
                                    m_P4ChSelectCount = 40;
                                }
                                if (m_PlayerModels[3] == "Squirrel")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/SanchoSquirrel1");
                                    m_P4PlayCueOnce = false;
                                    m_P4ChSelectCount = 40;
                                }
                                if (m_PlayerModels[3] == "Monkey")
                                {
                                    XNACS1Base.PlayACue("Menu/ChSelect/MartyMonkey1");
                                    m_P4PlayCueOnce = false;
                                    m_P4ChSelectCount = 40;
                                }

                            }
                        }
                        if (GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed)
                        {
                            m_Player4.UnselectModel();
                            m_Is4Selected = false;
                        }

                        if (GamePad.GetState(PlayerIndex.Four).Buttons.Y == ButtonState.Pressed)
                        {
                            m_Inverted[3] = m_Player4.SetInverted();
                        }
                    }
                    // Recomputed every SELECT frame, so unselecting any player hides the start
                    // prompt again on the same update.
                    m_CanContinue = CheckContinue();
                    if (m_CanContinue)
                    {
                        m_PressStart.Visible = true;
                    }
                    else
                    {
                        if (m_PressStart.Visible)
                        {
                            m_PressStart.Visible = false;
                        }
                    }

                    // True only while no active player has a selection, so the caller can leave
                    // the screen only before anyone has chosen.
                    m_CanGoBack = CheckBack();

                    break;
            
            }
        }

        /// <summary>
        /// Undoes Initialize: rectangles leave the auto-draw set and selectors are ended before
        /// their references are cleared.
        /// </summary>
        public override void End()
        {
            base.End();

            m_Background.RemoveFromAutoDrawSet();
            m_Background = null;

            m_InnerRegion.RemoveFromAutoDrawSet();
            m_InnerRegion = null;

            // Players 1 and 2 are ended unconditionally, so End relies on Initialize having
            // created both selectors.
            m_Player1.End();
            m_Player1 = null;

            m_Player2.End();
            m_Player2 = null;

            m_PressStart.RemoveFromAutoDrawSet();
            m_PressStart = null;
            
            // Players 3 and 4 are ended under the same player-count tests that created them.
            if (m_NumPlayers > 2)
            {
                m_Player3.End();
                m_Player3 = null;
            }

            if (m_NumPlayers > 3)
            {
                m_Player4.End();
                m_Player4 = null;
            }

            // Passes null to PlayBackgroundAudio as the last teardown step.
            XNACS1Base.PlayBackgroundAudio(null, 0f);

        }

        // Actions
        //
        private bool CheckContinue()
        {
            // Returns true only when every selector in play reports Selected; player counts
            // outside 1 to 4 give false.
            switch (m_NumPlayers)
            {
                case 1:
                    return m_Player1.Selected; 

                case 2:
                    return ((m_Player1.Selected) && (m_Player2.Selected));

                case 3:
                    return ((m_Player1.Selected) && (m_Player2.Selected) && (m_Player3.Selected));

                case 4:
                    return ((m_Player1.Selected) && (m_Player2.Selected) && (m_Player3.Selected) && (m_Player4.Selected));

                default:
                    return false;
            }
        }

        private bool CheckBack()
        {
            // The opposite test to CheckContinue: true only when no selector in play reports
            // Selected, and false for counts outside 1 to 4.
            switch (m_NumPlayers)
            {
                case 1:
                    return (!m_Player1.Selected);

                case 2:
                    return (!(m_Player1.Selected) && !(m_Player2.Selected));

                case 3:
                    return (!(m_Player1.Selected) && !(m_Player2.Selected) && !(m_Player3.Selected));

                case 4:
                    return (!(m_Player1.Selected) && !(m_Player2.Selected) && !(m_Player3.Selected) && !(m_Player4.Selected));

                default:
                    return false;
            }
        }

        private bool ComboCheck()
        {
            // Compares the target and recorded arrays slot by slot from index 0 and returns false
            // at the first mismatch, so true needs all ten codes equal and in the same order.
            if (m_ButtonCombo[0] == m_ButtonCombo2[0])
            {
                if (m_ButtonCombo[1] == m_ButtonCombo2[1])
                {
                    if (m_ButtonCombo[2] == m_ButtonCombo2[2])
                    {
                        if (m_ButtonCombo[3] == m_ButtonCombo2[3])
                        {
                            if (m_ButtonCombo[4] == m_ButtonCombo2[4])
                            {
                                if (m_ButtonCombo[5] == m_ButtonCombo2[5])
                                {
                                    if (m_ButtonCombo[6] == m_ButtonCombo2[6])
                                    {
                                        if (m_ButtonCombo[7] == m_ButtonCombo2[7])
                                        {
                                            if (m_ButtonCombo[8] == m_ButtonCombo2[8])
                                            {
                                                if (m_ButtonCombo[9] == m_ButtonCombo2[9])
                                                {
                                                    return true;
                                                }
                                                else return false;
                                            }
                                            else return false;
                                        }
                                        else return false;
                                    }
                                    else return false;
                                }
                                else return false;
                            }
                            else return false;
                        }
                        else return false;
                    }
                    else return false;
                }
                else return false;
            }
            else return false;
        }
    }

}
