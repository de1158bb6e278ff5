/*
 * Runs a pause overlay as a small state machine driven by Update: the background slides into view,
 * one pass goes through an intermediate state, then the left thumbstick moves a cursor between
 * Continue and Quit and button A sets the matching flag. Initialize must run first, since it
 * builds every rectangle and the score table from the player list. The caller polls Continue and
 * Quit, which stay set until the next Initialize.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    /// <summary>
    /// A pause overlay that slides down from above the screen, shows a score row for each
    /// player, then lets the player choose Continue or Quit.
    /// </summary>
    public class PauseScreen : Screen
    {
        public enum GAMETYPE
        {
            LIVES = 0,
            TIME
        }

        enum STATE
        {
            SLIDE_IN = 0,
            SHOW_CONTROLS,
            SELECT,
        }

        enum SELECTOR
        {
            CONTINUE = 0,
            QUIT,
        }

        // Initial states
        STATE m_CurrentState;

        float m_Speed = .2f;

        XNACS1Rectangle m_InnerRegion;
        XNACS1Rectangle m_Background;

        // Area for selection
        float m_SelectedLocation;
        /// <summary>
        /// Derived on each SELECT update from m_SelectedLocation, which runs from -1 to 0; its
        /// truncated absolute value picks the option.
        /// </summary>
        SELECTOR m_SelectedIndex;

        XNACS1Rectangle m_Cursor;

        // QUIT options
        XNACS1Rectangle m_QuitBox;
        XNACS1Rectangle m_ContinueBox;

        List<EndMatchTableEntry> m_Entries;
        List<Player> m_Players;

        int m_MaxLives;

        XNACS1Rectangle m_PlayerNameBox;
        XNACS1Rectangle m_ScoreBox;
        XNACS1Rectangle m_DeafsBox;

        bool m_Continue;
        public bool Continue
        {
            get { return m_Continue; }
        }
        bool m_Quit;
        public bool Quit
        {
            get { return m_Quit; }
        }

        public void Initialize(List<Player> players)
        {
            base.Initialize();
            m_Players = players;

            m_CurrentState = STATE.SLIDE_IN;

            // Starts one full screen height above the view, centered at 1.5 times the world
            // height, so it can slide down to half the height.
            m_Background = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 3 * XNACS1Base.World.WorldDimension.Y / 2), XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y, "SetupScreen/SetupScreen");
            m_InnerRegion = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 2), XNACS1Base.World.WorldDimension.X - 10, XNACS1Base.World.WorldDimension.Y - 10);
            m_InnerRegion.Color = new Color(0, 0, 0, 0.9f);

            // The SELECT state moves the cursor beside an option on every pass, so this position
            // shows only until then.
            m_Cursor = new XNACS1Rectangle(new Vector2(4, XNACS1Base.World.WorldDimension.Y - 11), 2, 5, "SetupScreen/Cursor");

            m_PlayerNameBox = new XNACS1Rectangle(new Vector2(16, 3 * XNACS1Base.World.WorldDimension.Y / 4 + 6), 15, 6);
            m_ScoreBox = new XNACS1Rectangle(m_PlayerNameBox.Center + new Vector2(15, 0), 15, 6);
            m_DeafsBox = new XNACS1Rectangle(m_ScoreBox.Center + new Vector2(15, 0), 15, 6);

            m_PlayerNameBox.Texture = "EndMatchScreen/Box";
            m_PlayerNameBox.Label = "Player Name";

            m_ScoreBox.Texture = "EndMatchScreen/Box";
            m_ScoreBox.Label = "Scores";

            m_DeafsBox.Texture = "EndMatchScreen/Box";
            m_DeafsBox.Label = "Deafs";

            m_Entries = new List<EndMatchTableEntry>();

            // Create table for players ( if they are players, aka not empty slots )
            for (int i = 0; i < m_Players.Count; i++)
            {
                if (m_Players[i].Type == Player.TYPE.PLAYER)
                {
                    // Rows step 6 down per list index, starting one box height below the header,
                    // so skipped slots leave gaps and keep their number: players at indices 0 and
                    // 2 give "Player 1" one box below the header and "Player 3" three boxes below.
                    m_Entries.Add(new EndMatchTableEntry(new Vector2(16, m_PlayerNameBox.CenterY - m_PlayerNameBox.Height - 6 * i), m_Players[i], "Player " + (i + 1)));
                }
            }

            // Set up buttons
            m_ContinueBox = new XNACS1Rectangle(new Vector2(16, m_Entries[m_Entries.Count - 1].Center.Y - 10), 15, 6);
            // Continue sits 10 below the last row and Quit 6 below Continue; that last row must
            // exist, so the list needs at least one player of type PLAYER.
            m_QuitBox = new XNACS1Rectangle(new Vector2(16, m_ContinueBox.CenterY - 6), 15, 6);

            m_ContinueBox.Texture = "EndMatchScreen/Continue";
            m_QuitBox.Texture = "EndMatchScreen/Quit";

            m_SelectedIndex = SELECTOR.CONTINUE;
            m_SelectedLocation = 0;

            m_Continue = false;
            m_Quit = false;
        }

        public override void Update()
        {
            switch (m_CurrentState)
            {
                case STATE.SLIDE_IN:
                    // Moves 5 units per update and clamps so it never overshoots: with a world
                    // height of 64 it starts at 96, is at 36 after twelve updates, and the
                    // thirteenth would give 31, so it is set to 32.
                    if (m_Background.CenterY > XNACS1Base.World.WorldDimension.Y / 2)
                    {
                        m_Background.CenterY -= 5;
                        if (m_Background.CenterY < XNACS1Base.World.WorldDimension.Y / 2)
                        {
                            m_Background.CenterY = XNACS1Base.World.WorldDimension.Y / 2;
                        }
                    }
                    else
                    {
                        // The state changes only on the call after the background arrives, and
                        // SHOW_CONTROLS passes straight to SELECT on the next, so input is first
                        // read on the third call after arrival.
                        m_CurrentState = STATE.SHOW_CONTROLS;
                    }
                    break;

                case STATE.SHOW_CONTROLS:
                    m_CurrentState = STATE.SELECT;
                    break;

                case STATE.SELECT:
                    // Pushing the stick down lowers the value toward -1. Casting truncates toward
                    // zero, so anything above -1 still means CONTINUE; QUIT is chosen only while
                    // the value is clamped at exactly -1, and any upward push then returns to
                    // CONTINUE.
                    m_SelectedLocation += m_Speed * XNACS1Base.GamePad.ThumbSticks.Left.Y;
                    m_SelectedLocation = MathHelper.Clamp(m_SelectedLocation, -1, 0);
                    m_SelectedIndex = (SELECTOR)Math.Abs((int)m_SelectedLocation);

                    switch (m_SelectedIndex)
                    {
                        case SELECTOR.CONTINUE:
                            // The cursor's right edge meets the box's left edge, because its
                            // center sits half the box width plus half the cursor width left of
                            // the box center.
                            m_Cursor.Center = new Vector2(m_ContinueBox.Center.X - m_ContinueBox.Width / 2 - m_Cursor.Width / 2, m_ContinueBox.CenterY);

                            if (XNACS1Base.GamePad.ButtonAClicked())
                            {
                                m_Continue = true;
                            }

                            break;

                        case SELECTOR.QUIT:
                            m_Cursor.Center = new Vector2(m_QuitBox.Center.X - m_QuitBox.Width / 2 - m_Cursor.Width / 2, m_QuitBox.CenterY);

                            if (XNACS1Base.GamePad.ButtonAClicked())
                            {
                                m_Quit = true;
                            }

                            break;

                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }
        }

        public override void End()
        {
            base.End();

            m_Background.RemoveFromAutoDrawSet();
            m_Background = null;

            m_InnerRegion.RemoveFromAutoDrawSet();
            m_InnerRegion = null;

            m_ContinueBox.RemoveFromAutoDrawSet();
            m_ContinueBox = null;

            m_QuitBox.RemoveFromAutoDrawSet();
            m_QuitBox = null;

            m_Cursor.RemoveFromAutoDrawSet();
            m_Cursor = null;

            m_PlayerNameBox.RemoveFromAutoDrawSet();
            m_PlayerNameBox = null;

            m_ScoreBox.RemoveFromAutoDrawSet();
            m_ScoreBox = null;

            m_DeafsBox.RemoveFromAutoDrawSet();
            m_DeafsBox = null;

            // Each table row removes its own three boxes.
            for(int i=0; i<m_Entries.Count; i++)
            {
                m_Entries[i].End();
            }

            m_Entries = null;
        }
    }
}
