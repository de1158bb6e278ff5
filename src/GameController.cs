/*
 * Runs the game as a chain of screens driven once per frame: splash, main menu, setup, character
 * select, the match, pause and end-of-match stats. Every screen object is created once and reused;
 * a scene change calls End on the screen being left and Initialize on the one being entered.
 * Settings gathered in setup and character select are kept in fields here, and the match reads
 * them back through the properties, since it receives this controller in Initialize. The window
 * switches between one view for menus and NumScreens split views with 3D drawing for the match.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace CyteRix
{
    public class GameController : XNACS1Base
    {
        public enum SCREEN { SPLASH0, MAIN_MENU, SETUP, CHARACTERSELECT, GAME, PAUSE_MENU, END_GAME_STATS };
        /// <summary>
        /// This is never assigned before the first frame; as an enum field it starts at its first
        /// member, SPLASH0, so the game opens on the splash screen.
        /// </summary>
        SCREEN m_CurrentScene;

        Splash0 m_Splash0;
        MainMenu m_MainMenu;
        SetupScreen m_SetupScreen;
        CharacterSelectScreen m_CharacterSelect;
        TWT_Game m_Game;
        EndMatchScreen m_EndMatch;


        /// <summary>
        /// These match settings survive across screens, so a rematch or a return to character
        /// select reuses them without going back through setup.
        /// </summary>
        int m_NumPlayers;
        string[] m_PlayerModels;
        int m_Lives;
        int m_Time;
        int m_Score;
        SetupScreen.GAMETYPE m_GameType;
        Map m_Map;

        PauseScreen m_PauseScreen;

        List<int> m_Inverted;

        bool m_Fullscreen;

        /// <summary>
        /// Only the splash screen is initialized here; every other screen waits for its Initialize
        /// call when its scene is entered.
        /// </summary>
        protected override void InitializeWorld()
        {
            base.InitializeWorld();
            m_Fullscreen = true;
            // The last argument is the number of views. Menus use one, and only the match switches
            // to NumScreens.
            XNACS1Base.SetAppWindowPixelDimension(m_Fullscreen, 1024, 720, 1);

            World.SetBackgroundColor(Color.Black);

            m_Splash0 = new Splash0();
            m_MainMenu = new MainMenu();
            m_SetupScreen = new SetupScreen();
            m_Game = new TWT_Game();
            m_CharacterSelect = new CharacterSelectScreen();
            m_EndMatch = new EndMatchScreen();
            m_PauseScreen = new PauseScreen();

            m_Splash0.Initialize();
        }

        protected override void UpdateWorld()
        {
            base.UpdateWorld();

            // Only the current scene is updated each frame. A change of scene takes effect from
            // the next frame.
            switch (m_CurrentScene)
            {
                #region Splash0
                case SCREEN.SPLASH0:
                    m_Splash0.Update();
                    if (m_Splash0.IsDone)
                    {
                        m_CurrentScene = SCREEN.MAIN_MENU;
                        m_MainMenu.Initialize();
                    }
                    // Back exits the program from the splash screen, while Start skips the splash
                    // by ending it early.
                    if (GamePad.ButtonBackClicked())
                    {
                        Exit();
                    }
                    else if (GamePad.ButtonStartClicked())
                    {
                        m_Splash0.End();
                        m_MainMenu.Initialize();
                        m_CurrentScene = SCREEN.MAIN_MENU;
                    }
                    break;
                #endregion

                #region MainMenu
                case SCREEN.MAIN_MENU:
                    m_MainMenu.Update();
                    if (GamePad.ButtonBackClicked())
                    {
                        Exit();
                    }
                    // The menu can finish with a player count of -1; the scene then stays on the
                    // main menu.
                    if (m_MainMenu.IsDone)
                    {
                        m_NumPlayers = m_MainMenu.NumPlayers;
                        // Setup and the array wait for a real player count; -1 would make the
                        // allocation throw.
                        if (m_NumPlayers != -1)
                        {
                            m_SetupScreen.Initialize();
                            m_PlayerModels = new string[m_NumPlayers];
                            m_CurrentScene = SCREEN.SETUP;
                        }
                    }
                    break;
                #endregion

                #region Setup
                case SCREEN.SETUP:
                    // Back always returns to the main menu, but B does so only when the setup
                    // screen reports BBack.
                    if (GamePad.ButtonBackClicked() || (GamePad.ButtonBClicked() && m_SetupScreen.BBack))
                    {
                        m_SetupScreen.End();
                        m_MainMenu.Initialize();
                        m_CurrentScene = SCREEN.MAIN_MENU;
                    }
                    else if (GamePad.ButtonStartClicked() && m_SetupScreen.CanContinue)
                    {
                        // The chosen map and mode values are copied out before End is called on
                        // the setup screen.
                        m_Map = m_SetupScreen.SelectedMap;

                        m_GameType = m_SetupScreen.GameType;
                        // In time and score modes Lives is set to -1 rather than keeping a count
                        // from an earlier lives match; only the value for the chosen mode is
                        // refreshed.
                        switch (m_GameType)
                        {
                            case SetupScreen.GAMETYPE.LIVES:
                                m_Lives = m_SetupScreen.Lives;
                                break;
                            case SetupScreen.GAMETYPE.TIME:
                                m_Time = m_SetupScreen.Time;
                                m_Lives = -1;
                                break;
                            case SetupScreen.GAMETYPE.SCORE:
                                m_Score = m_SetupScreen.Score;
                                m_Lives = -1;
                                break;
                        }

                        m_SetupScreen.End();
                        m_CharacterSelect.Initialize(m_NumPlayers);

                        m_CurrentScene = SCREEN.CHARACTERSELECT;
                    }
                    else
                    {
                        // The setup screen is updated only on frames when it is not being left.
                        m_SetupScreen.Update();
                    }

                    break;
                #endregion

                #region CharacterSelect
                case SCREEN.CHARACTERSELECT:
                    if (GamePad.ButtonBackClicked() || GamePad.ButtonBClicked())
                    {
                        if (m_CharacterSelect.CanGoBack)
                        {
                            m_CharacterSelect.End();
                            m_SetupScreen.Initialize();
                            m_CurrentScene = SCREEN.SETUP;
                            // This break leaves the whole switch, so Start is not checked on the
                            // same frame the player goes back.
                            break;
                        }
                    }
                    if (GamePad.ButtonStartClicked() && m_CharacterSelect.CanContinue)
                    {
                        // Models and inversion choices are read before End is called on the
                        // character select screen.
                        m_PlayerModels = m_CharacterSelect.PlayerModels;
                        m_Inverted = m_CharacterSelect.Inverted;
                        m_CharacterSelect.End();
                        m_CurrentScene = SCREEN.GAME;
                        World.SetBackgroundColor(Color.Black);
                        // The window is split and 3D drawing is turned on before the match is
                        // initialized.
                        XNACS1Base.SetAppWindowPixelDimension(m_Fullscreen, 1024, 720, NumScreens);
                        World.Drawing3D = true;
                        m_Game.Initialize(this);
                    }
                    else
                    {
                        m_CharacterSelect.Update();
                    }
                    break;
                #endregion

                #region Game
                case SCREEN.GAME:
                    m_Game.Update();

                    if (GamePad.ButtonStartClicked())
                    {
                        // Pausing drops back to one view with 3D off, like the menus; Continue
                        // restores both.
                        XNACS1Base.SetAppWindowPixelDimension(m_Fullscreen, 1024, 720, 1);
                        World.Drawing3D = false;
                        m_PauseScreen.Initialize(m_Game.Players);
                        m_CurrentScene = SCREEN.PAUSE_MENU;
                    }

                    // The stats screen is given the players before End is called on the match.
                    if(m_Game.EndGame)
                    {
                        XNACS1Base.SetAppWindowPixelDimension(m_Fullscreen, 1024, 720, 1);
                        World.Drawing3D = false;
                        m_EndMatch.Initialize(m_Game.Players);
                        m_Game.End();
                        m_CurrentScene = SCREEN.END_GAME_STATS;
                    }

                    break;
                #endregion

                #region PauseScreen
                case SCREEN.PAUSE_MENU:
                    m_PauseScreen.Update();

                    // Going back to the match does not call Initialize again, so the match resumes
                    // from where it was paused.
                    if (m_PauseScreen.Continue == true)
                    {
                        m_CurrentScene = SCREEN.GAME;
                        
                        m_PauseScreen.End();
                        XNACS1Base.SetAppWindowPixelDimension(m_Fullscreen, 1024, 720, NumScreens);
                        World.Drawing3D = true;
                    }
                    else if (m_PauseScreen.Quit == true)
                    {
                        // The pause screen has already set one view with 3D off, so this path goes
                        // straight to the stats screen without touching the window.
                        m_PauseScreen.End();
                        m_EndMatch.Initialize(m_Game.Players);
                        m_Game.End();
                        m_CurrentScene = SCREEN.END_GAME_STATS;
                    }
                    break;
                #endregion

                #region EndGameStats
                case SCREEN.END_GAME_STATS:
                    m_EndMatch.Update();

                    // Any of four buttons leads to the main menu, but only once the stats screen
                    // reports CanContinue.
                    if ((GamePad.ButtonStartClicked() || GamePad.ButtonBackClicked() || GamePad.ButtonBClicked() || GamePad.ButtonAClicked()))
                    {
                        if (m_EndMatch.CanContinue)
                        {
                            m_EndMatch.End();
                            m_CurrentScene = SCREEN.MAIN_MENU;
                            m_MainMenu.Initialize();
                        }
                    }

                    // A rematch starts the match again with the stored map, mode and player
                    // choices, skipping setup and character select.
                    if (m_EndMatch.Rematch)
                    {
                        m_EndMatch.End();
                        m_CurrentScene = SCREEN.GAME;
                        // As from character select, the layout and 3D drawing come back before the
                        // match starts so its cameras match them.
                        XNACS1Base.SetAppWindowPixelDimension(m_Fullscreen, 1024, 720, NumScreens);
                        World.Drawing3D = true;
                        m_Game.Initialize(this);
                    }
                    else if (m_EndMatch.CharacterSelect)
                    {
                        m_EndMatch.End();
                        m_CurrentScene = SCREEN.CHARACTERSELECT;
                        // Character select is rebuilt for the same player count chosen in the main
                        // menu.
                        m_CharacterSelect.Initialize(m_NumPlayers);
                    }
                    else if (m_EndMatch.Setup)
                    {
                        m_EndMatch.End();
                        m_CurrentScene = SCREEN.SETUP;
                        m_SetupScreen.Initialize();
                    }
                    else if (m_EndMatch.MainMenu)
                    {
                        m_EndMatch.End();
                        m_CurrentScene = SCREEN.MAIN_MENU;
                        m_MainMenu.Initialize();
                    }

                    break;
                    #endregion
            }
        }

        protected override void Draw3DWorld()
        {
            base.Draw3DWorld();

            // The match is drawn only while it is the current scene, so it is not drawn during
            // pause or the stats screen.
            if (m_CurrentScene == SCREEN.GAME)
            {
                m_Game.Draw();
            }
        }

        #region Properties
        public int NumPlayers
        {
            get { return m_NumPlayers; }
        }

        /// <summary>
        /// Maps the player count to a number of views: 1 gives 1, 2 gives 2, and 3 or 4 give 4. Any
        /// other value gives 1, including the -1 the main menu can report.
        /// </summary>
        public int NumScreens
        {
            get
            {
                switch (m_NumPlayers)
                {
                    case 1:
                        return (1);
                    case 2:
                        return (2);
                    case 3:
                        return (4);
                    case 4:
                        return (4);
                    default:
                        return (1);
                }
            }
        }

        public string[] PlayerModels
        {
            get { return m_PlayerModels; }
        }

        public int Lives
        {
            get { return m_Lives; }
            set { m_Lives = value; }
        }

        public SetupScreen.GAMETYPE GameType
        {
            get { return m_GameType; }
        }

        public int Time
        {
            get { return m_Time; }
        }

        public int Score
        {
            get { return m_Score; }
        }

        public Map CurrentMap
        {
            get { return m_Map; }
        }
        public List<int> Inverted
        {
            get { return m_Inverted; }
        }

        #endregion
    }
}
