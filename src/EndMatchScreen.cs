/*
 * Runs the results screen shown after a match. Initialize builds a table of the human players'
 * scores and deafs, plus a four-option menu. Update, called once per frame, slides the backdrop
 * into view and then lets the first gamepad pick an option. The screen steps through a small state
 * machine: slide-in, then a single-frame control step, then selection. A choice is reported only
 * through the Rematch, CharacterSelect, Setup and MainMenu flags. End takes every shape off the
 * auto-draw set and ends the table entries, so Initialize has to run first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNACS1Lib;

namespace CyteRix
{
    public class EndMatchScreen:Screen
    {
        /// <summary>
        /// Phases of the screen, advanced in order by Update; SHOW_CONTROLS lasts exactly one frame
        /// before SELECT begins.
        /// </summary>
        private enum STATE
        {
            SLIDE_IN,
            SHOW_CONTROLS,
            SELECT
        }
        /// <summary>
        /// Menu options in top-to-bottom order. Update converts the stick-driven location into one
        /// of these by position, so this order must match the box layout built in Initialize.
        /// </summary>
        enum SELECTOR
        {
            REMATCH,
            SELECT_CHARACTERS,
            SETUP,
            MAIN_MENU
        };
        STATE m_CurrentState;

        /// <summary>
        /// One row per human player, built in Initialize and ended in End.
        /// </summary>
        List<EndMatchTableEntry> m_Entries;
        List<Player> m_Players;
        private int m_MaxLives;

        XNACS1Rectangle m_Background;
        XNACS1Rectangle m_InnerRegion;
        XNACS1Rectangle m_PlayerNameBox;
        XNACS1Rectangle m_ScoreBox;
        XNACS1Rectangle m_DeafsBox;

        XNACS1Rectangle m_RematchBox;
        XNACS1Rectangle m_CharacterSelectBox;
        XNACS1Rectangle m_SetupBox;
        XNACS1Rectangle m_MainMenuBox;

        /// <summary>
        /// Each flag goes true when A is pressed on its option and then stays true; only Initialize
        /// clears them.
        /// </summary>
        bool m_Rematch;
        bool m_CharacterSelect;
        bool m_Setup;
        bool m_MainMenu;

        /// <summary>
        /// Options moved per frame at full stick tilt: 0.2 means five frames of full push to go
        /// from one option to the next.
        /// </summary>
        private float m_Speed = 0.2f;
        /// <summary>
        /// Continuous cursor position kept in [-3, 0]; 0 is Rematch and more negative values are
        /// lower options.
        /// </summary>
        float m_SelectedLocation;
        SELECTOR m_SelectedIndex;
        XNACS1Rectangle m_Cursor;


        public bool Rematch { get { return m_Rematch; } }
        public bool CharacterSelect { get { return m_CharacterSelect; } }
        public bool Setup { get { return m_Setup; } }
        public bool MainMenu { get { return m_MainMenu; } }

        /// <summary>
        /// Initialize resets this to false; Update does not change it.
        /// </summary>
        public bool CanContinue;

        /// <summary>
        /// Must be called before Update or End, since it creates every shape and the entry list
        /// those methods use. The player list is kept by reference, not copied.
        /// </summary>
        public void Initialize( List<Player> players )
        {
            base.Initialize();
            m_Players = players;
            m_CurrentState = STATE.SLIDE_IN;
            m_Entries = new List<EndMatchTableEntry>();

            // The backdrop starts centered at 1.5 times the world height, one full screen above
            // the view, so the SLIDE_IN state can lower it into place.
            m_Background = new XNACS1Rectangle(
                new Vector2( XNACS1Base.World.WorldDimension.X / 2.0f, 3.0f * XNACS1Base.World.WorldDimension.Y / 2.0f ),
                XNACS1Base.World.WorldDimension.X,
                XNACS1Base.World.WorldDimension.Y,
                "SetupScreen/SetupScreen" );
            // A 90%-opaque black panel, inset 5 units on each side and centered on the world, sits
            // behind the table and menu.
            m_InnerRegion = new XNACS1Rectangle(
                new Vector2( XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y / 2.0f ),
                XNACS1Base.World.WorldDimension.X - 10,
                XNACS1Base.World.WorldDimension.Y - 10 );
            m_InnerRegion.Color = new Color( 0.0f, 0.0f, 0.0f, 0.9f );

            // Column headers sit 15 units apart and are each 15 units wide, so they touch edge to
            // edge; the row is 6 units above three quarters of the world height.
            m_PlayerNameBox = new XNACS1Rectangle( new Vector2( 16.0f, 3.0f * XNACS1Base.World.WorldDimension.Y / 4.0f + 6.0f ), 15.0f, 6.0f );
            m_ScoreBox = new XNACS1Rectangle( m_PlayerNameBox.Center + new Vector2( 15.0f, 0.0f ), 15.0f, 6.0f );
            m_DeafsBox = new XNACS1Rectangle( m_ScoreBox.Center + new Vector2( 15.0f, 0.0f ), 15.0f, 6.0f );
            m_PlayerNameBox.Texture = "EndMatchScreen/Box";
            m_PlayerNameBox.Label = "Player Name";
            m_ScoreBox.Texture = "EndMatchScreen/Box";
            m_ScoreBox.Label = "Scores";
            m_DeafsBox.Texture = "EndMatchScreen/Box";
            m_DeafsBox.Label = "Deafs";

            // Only human players get a row. The row offset uses the index in the full player list,
            // so an NPC earlier in the list leaves a 6-unit gap; for example, index 2 lands 12
            // units below index 0's row and is labelled Player 3.
            for ( int p = 0; p < m_Players.Count; p++ )
            {
                if ( m_Players[p].Type == Player.TYPE.PLAYER )
                {
                    m_Entries.Add( new EndMatchTableEntry( new Vector2( 16.0f, m_PlayerNameBox.CenterY - m_PlayerNameBox.Height - 6.0f * p ), m_Players[p], "Player " + ( p + 1 ) ) );
                }
            }

            // Each option box is placed 5 units below the previous one (half its 5-unit height
            // plus 2.5), giving centers at y = 25, 20, 15 and 10 in SELECTOR order.
            m_RematchBox = new XNACS1Rectangle( new Vector2( 20.0f, 25.0f ), 20.0f, 5.0f );
            m_RematchBox.Texture = "EndMatchScreen/Rematch";
            m_CharacterSelectBox = new XNACS1Rectangle( m_RematchBox.Center - new Vector2( 0.0f, m_RematchBox.Height / 2.0f + 2.5f ), 20.0f, 5.0f );
            m_CharacterSelectBox.Texture = "EndMatchScreen/CharacterSelect";
            m_SetupBox = new XNACS1Rectangle( m_CharacterSelectBox.Center - new Vector2( 0.0f, m_CharacterSelectBox.Height / 2.0f + 2.5f ), 20.0f, 5.0f );
            m_SetupBox.Texture = "EndMatchScreen/Setup";
            m_MainMenuBox = new XNACS1Rectangle( m_SetupBox.Center - new Vector2( 0.0f, m_SetupBox.Height / 2.0f + 2.5f ), 20.0f, 5.0f );
            m_MainMenuBox.Texture = "EndMatchScreen/MainMenu";
            // Selection starts on Rematch, which is where location 0 maps.
            m_SelectedIndex = SELECTOR.REMATCH;
            m_SelectedLocation = 0.0f;
            

            // The cursor sits 1 unit left of the Rematch box's left edge (x = 20 - 10 - 1 = 9);
            // Update only moves it vertically.
            m_Cursor = new XNACS1Rectangle( m_RematchBox.Center - new Vector2( m_RematchBox.Width / 2.0f + 1.0f, 0.0f ), 2.0f, 5.0f, "SetupScreen/Cursor" );

            m_Rematch = false;
            m_CharacterSelect = false;
            m_Setup = false;
            m_MainMenu = false;

            CanContinue = false;

            // The applause and harp cues play once, when the screen opens.
            XNACS1Base.PlayACue( "SFX/applause2", 0.4f );
            XNACS1Base.PlayACue( "SFX/harp", 0.7f );
            XNACS1Base.PlayBackgroundAudio( "SFX/Silence", 0.1f );
            XNACS1Base.PlayBackgroundAudio( "Menu/EndGameMusic", 0.2f );
        }
        
        /// <summary>
        /// Each call performs at most one state step, so a state change set on one frame is acted
        /// on the next.
        /// </summary>
        public override void Update()
        {
            
            switch ( m_CurrentState)
            {
                case STATE.SLIDE_IN:
                    // Lowers the backdrop 5 units per frame and clamps it to the world's vertical
                    // center so it cannot overshoot. The switch to SHOW_CONTROLS happens on the
                    // first frame the backdrop is found already in place.
                    if ( m_Background.CenterY > XNACS1Base.World.WorldDimension.Y / 2.0f )
                    {
                        m_Background.CenterY -= 5.0f;
                        if ( m_Background.CenterY < XNACS1Base.World.WorldDimension.Y / 2.0f )
                        {
                            m_Background.CenterY = XNACS1Base.World.WorldDimension.Y / 2.0f;
                        }
                    }
                    else
                    {
                        m_CurrentState = STATE.SHOW_CONTROLS;
                    }
                    break;
                case STATE.SHOW_CONTROLS:
                    m_CurrentState = STATE.SELECT;
                    break;
                case STATE.SELECT:
                    // Pushing the left stick up adds to the location and pushing down subtracts,
                    // so down moves toward lower options. The clamp stops the location at Rematch
                    // and at Main Menu.
                    m_SelectedLocation += m_Speed * GamePad.GetState( PlayerIndex.One ).ThumbSticks.Left.Y;
                    m_SelectedLocation = MathHelper.Clamp( m_SelectedLocation, -3.0f, 0.0f );
                    // The cast truncates toward zero, so -0.9 gives Rematch, -1.5 gives Select
                    // Characters, -2.9 gives Setup, and only exactly -3 gives Main Menu.
                    m_SelectedIndex = (SELECTOR)Math.Abs((int)m_SelectedLocation);
                    switch ( m_SelectedIndex )
                    {
                        case SELECTOR.REMATCH:
                            // The cursor snaps to the highlighted box's center every frame, which
                            // keeps it aligned with the layout.
                            m_Cursor.CenterY = m_RematchBox.CenterY;
                            
                            // A is read as a level, not an edge, so holding it across several
                            // frames sets the flag again on each of them.
                            if ( GamePad.GetState( PlayerIndex.One ).Buttons.A == ButtonState.Pressed )
                            {
                                m_Rematch = true;
                            }
                            break;
                        case SELECTOR.SELECT_CHARACTERS:

                            m_Cursor.CenterY = m_CharacterSelectBox.CenterY;
                            
                            if ( GamePad.GetState( PlayerIndex.One ).Buttons.A == ButtonState.Pressed )
                            {
                                m_CharacterSelect = true;
                                // Choosing character select or setup switches the background audio
                                // to the menu music; the rematch and main menu options do not
                                // touch the audio here.
                                XNACS1Base.PlayBackgroundAudio( null, 0.0f );
                                XNACS1Base.PlayBackgroundAudio( "Menu/MenuMusic", 0.7f );
                            }
                            break;
                        case SELECTOR.SETUP:
                            m_Cursor.CenterY = m_SetupBox.CenterY;
                            if ( GamePad.GetState( PlayerIndex.One ).Buttons.A == ButtonState.Pressed )
                            {
                                m_Setup = true;
                                XNACS1Base.PlayBackgroundAudio( null, 0.0f );
                                XNACS1Base.PlayBackgroundAudio( "Menu/MenuMusic",0.7f );
                            }
                            break;
                        case SELECTOR.MAIN_MENU:
                            m_Cursor.CenterY = m_MainMenuBox.CenterY;

                            if ( GamePad.GetState( PlayerIndex.One ).Buttons.A == ButtonState.Pressed )
                            {
                                m_MainMenu = true;
                            }
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Must run after Initialize, and only once per Initialize, because it dereferences each
        /// shape and then nulls it.
        /// </summary>
        public override void End()
        {
            base.End();
            m_Background.RemoveFromAutoDrawSet();
            m_Background = null;
            m_InnerRegion.RemoveFromAutoDrawSet();
            m_InnerRegion = null;
            m_PlayerNameBox.RemoveFromAutoDrawSet();
            m_PlayerNameBox = null;
            m_ScoreBox.RemoveFromAutoDrawSet();
            m_ScoreBox = null;
            m_DeafsBox.RemoveFromAutoDrawSet();
            m_DeafsBox = null;

            m_RematchBox.RemoveFromAutoDrawSet();
            m_RematchBox = null;
            m_CharacterSelectBox.RemoveFromAutoDrawSet();
            m_CharacterSelectBox = null;
            m_SetupBox.RemoveFromAutoDrawSet();
            m_SetupBox = null;
            m_MainMenuBox.RemoveFromAutoDrawSet();
            m_MainMenuBox = null;
            m_Cursor.RemoveFromAutoDrawSet();
            m_Cursor = null;
            for ( int p = 0; p < m_Entries.Count; p++ )
            {
                m_Entries[p].End();
            }
            m_Entries = null;
        }
    }
}
