/*
 * Runs the match setup screen, where one gamepad picks a map and a win condition (time limit,
 * score target or lives) and its amount. Initialize builds every widget and fills the selectors
 * with their options. It leaves the map row highlighted. Update is a small state machine: the
 * background slides down into place, then a one-frame control step hands over to SELECT. SELECT
 * moves a cursor over the top-level rows with the left stick, and A opens a row's sub-selector.
 * Inside a sub-selector the stick X axis (or Y for maps) changes the value, and A or B confirms
 * it. The chosen values are read through the public properties, and CanContinue shows the
 * press-start prompt. End tears down the widgets.
 */
using System;
using System.Linq;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace CyteRix
{
    public class SetupScreen : Screen
    {
        // ENUMS
        public enum GAMETYPE { LIVES, TIME, SCORE }
        /// <summary>
        /// The numbers are row indices: the stick position maps straight onto 0 to 2. The other
        /// values mark sub-selection modes that the stick never yields.
        /// </summary>
        private enum SELECTOR { MAPSELECT = 0, TIMESELECT = 1, LIFESELECT = 3, SCORESELECT = 2, TIMEAMOUNTSELECT = 4,
            LIFEAMOUNTSELECT = 7, MAPSELECTION = 6, SCOREAMOUNTSELECT = 5 }
        private enum STATE { SLIDE_IN, SHOW_CONTROLS, SELECT }

        // VARIABLES
        float m_Speed = 0.08f;

        STATE m_CurrentState;
        GAMETYPE m_CurrentGameType;

        // UI
        XNACS1Rectangle m_Background;
        XNACS1Rectangle m_InnerRegion;

        /// <summary>
        /// Continuous cursor position in the range -2 to 0. Its truncated absolute value is the
        /// highlighted row.
        /// </summary>
        float m_SelectedLocation;
        SELECTOR m_SelectedIndex;
        TimeSelector m_TimeSelector;

        MapSelector m_MapSelector;

        IntSelector m_LifeSelector;

        IntSelector m_ScoreSelector;

        XNACS1Rectangle m_MapPicture;

        RadioSelector m_TimeRadio;
        RadioSelector m_LifeRadio;
        RadioSelector m_ScoreRadio;
        ButtonSelector m_SelectMap;

        XNACS1Rectangle m_Cursor;

        XNACS1Rectangle m_PressStart;

        DisplayControls m_DisplayControls;

        // SELECTIONS
        bool m_BBack;
        public bool BBack
        {
            get { return m_BBack; }
        }

        int m_Lives;

        public int Lives
        {
            get { return m_Lives; }
        }
        int m_Time;

        public int Time
        {
            get { return m_Time; }
        }
        int m_Score;

        public int Score
        {
            get { return m_Score; }
        }

        public GAMETYPE GameType
        {
            get{ return m_CurrentGameType; }
        }

        Map m_SelectedMap;
        public Map SelectedMap
        {
            get{ return m_SelectedMap; }
        }

        /// <summary>
        /// True once an amount has been confirmed. It is cleared whenever an amount selector is
        /// open, and it drives the visibility of the press-start prompt.
        /// </summary>
        public bool CanContinue;

        public override void Initialize()
        {
            base.Initialize();

            m_CurrentState = STATE.SLIDE_IN;

            // The background starts one full screen above its resting place, at 1.5 times the
            // world height, and the SLIDE_IN state lowers it.
            m_Background = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, 3.0f * XNACS1Base.World.WorldDimension.Y / 2),
                XNACS1Base.World.WorldDimension.X,
                XNACS1Base.World.WorldDimension.Y,
                "SetupScreen/SetupScreen");
            // A 90%-opaque black panel, 10 units smaller than the world on each axis, which leaves
            // a 5-unit border.
            m_InnerRegion = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y / 2.0f),
                XNACS1Base.World.WorldDimension.X - 10, XNACS1Base.World.WorldDimension.Y - 10);
            m_InnerRegion.Color = new Color(0.0f, 0.0f, 0.0f, 0.9f);

            // Map Selector
            m_MapSelector = new MapSelector(new Vector2(32.0f, XNACS1Base.World.WorldDimension.Y - 11));
            m_MapSelector.AddItem(new Map("Map1", "MapThumbnail/RockOnThumbnail", "MapTerrain/RockTerrain1", "", "SetupScreen/RockOnTexture"));
            m_MapSelector.AddItem(new Map("Map0", "MapThumbnail/NewGrassThumbnail", "MapTerrain/GrassTerrain0", "", "SetupScreen/GrassyGrooveTexture"));
            m_MapSelector.AddItem(new Map("Map2", "MapThumbnail/NewSnowThumbnail", "MapTerrain/SnowTerrain1", "", "SetupScreen/SilverBellsTexture"));
            m_MapSelector.AddItem(new Map("Map5", "MapThumbnail/MoonThumbnail", "MapTerrain/MoonTerrain0", "", "SetupScreen/MoonMadnessTexture"));
            m_MapSelector.AddItem(new Map("Map6", "MapThumbnail/LavaThumbnail", "MapTerrain/LavaTerrain0", "", "SetupScreen/LavaLacrimosaTexture"));

            // Time Selector
            m_TimeSelector = new TimeSelector(new Vector2(36, XNACS1Base.World.WorldDimension.Y - 30.0f));

            // Nineteen time options, from 2 * 30 = 60 up to 20 * 30 = 600 in steps of 30.
            m_TimeSelector.AddItem((2 * 30));
            m_TimeSelector.AddItem((3 * 30));
            m_TimeSelector.AddItem((4 * 30));
            m_TimeSelector.AddItem((5 * 30));
            m_TimeSelector.AddItem((6 * 30));
            m_TimeSelector.AddItem((7 * 30));
            m_TimeSelector.AddItem((8 * 30));
            m_TimeSelector.AddItem((9 * 30));
            m_TimeSelector.AddItem((10 * 30));
            m_TimeSelector.AddItem((11 * 30));
            m_TimeSelector.AddItem((12 * 30));
            m_TimeSelector.AddItem((13 * 30));
            m_TimeSelector.AddItem((14 * 30));
            m_TimeSelector.AddItem((15 * 30));             
            m_TimeSelector.AddItem((16 * 30));             
            m_TimeSelector.AddItem((17 * 30));             
            m_TimeSelector.AddItem((18 * 30));             
            m_TimeSelector.AddItem((19 * 30));             
            m_TimeSelector.AddItem((20 * 30));            

            // Score Selector
            m_ScoreSelector = new IntSelector(new Vector2(33, XNACS1Base.World.WorldDimension.Y - 40.0f));

            // Thirteen score targets: 1 to 10, then 15, 20 and 25.
            m_ScoreSelector.AddItem(1);
            m_ScoreSelector.AddItem(2);
            m_ScoreSelector.AddItem(3);
            m_ScoreSelector.AddItem(4);
            m_ScoreSelector.AddItem(5);
            m_ScoreSelector.AddItem(6);
            m_ScoreSelector.AddItem(7);
            m_ScoreSelector.AddItem(8);
            m_ScoreSelector.AddItem(9);
            m_ScoreSelector.AddItem(10);
            m_ScoreSelector.AddItem(15);
            m_ScoreSelector.AddItem(20);
            m_ScoreSelector.AddItem(25);

            // Map Thumbnail
            m_MapPicture = new XNACS1Rectangle(new Vector2(60.0f, XNACS1Base.World.WorldDimension.Y - 15.0f), 32.0f, 18.0f);

            // Radio Buttons
            m_SelectMap = new ButtonSelector(new Vector2(7.5f, XNACS1Base.World.WorldDimension.Y - 11.0f), "SelectMapTexture");
            m_TimeRadio = new RadioSelector(new Vector2(7.5f, XNACS1Base.World.WorldDimension.Y - 30.0f), "TimeModeTexture");
            m_ScoreRadio = new RadioSelector(new Vector2(7.5f, XNACS1Base.World.WorldDimension.Y - 40.0f), "ScoreModeTexture");

            m_Cursor = new XNACS1Rectangle(new Vector2(4.0f, XNACS1Base.World.WorldDimension.Y - 11.0f), 2, 5, "SetupScreen/Cursor");

            m_PressStart = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X/2, 15.0f), 40, 20);
            m_PressStart.Texture = "CharacterSelect/PressStart";
            m_PressStart.TextureTintColor = Color.DarkTurquoise;
            m_PressStart.Visible = false;

            // The DisplayControls object is created here and only ended in End, so it lasts for
            // the screen's whole life.
            m_DisplayControls = new DisplayControls(new Vector2(0.0f, 0.0f));

            // MISC VARIABLES
            m_SelectedIndex = SELECTOR.MAPSELECT;
            m_SelectedLocation = 0.0f;
            CanContinue = false;

            // Map Thumbnail
            m_MapSelector.Update(0.0f);
            m_SelectedMap = m_MapSelector.SelectedMap;
            m_MapPicture.Texture = m_SelectedMap.Thumbnail;
            m_MapSelector.HideOthers();
            // The map row begins as the last highlighted row, so the first move down to the time
            // row plays a ukulele cue.
            m_MSselected = true; 
            m_TSselected = false; 
            m_LSselected = false; 
            m_SSselected = false;
            m_MSActive = false;
            m_MapChange = false;
            m_ScaleStart = false;
            m_MSCount = 0;

        }


        /// <summary>
        /// These flags record which top-level row was highlighted last. The row being entered plays
        /// a ukulele cue once and clears the flag it finds, so a cue sounds once per row change and
        /// not every frame.
        /// </summary>
        bool m_MSselected;
        bool m_TSselected;
        bool m_LSselected;
        bool m_SSselected;
        /// <summary>
        /// Set while the map list is open and cleared on the time row. Entering the list sets it
        /// and marks the map row as last highlighted.
        /// </summary>
        bool m_MSActive;
        /// <summary>
        /// True only on a frame where the map list's choice differs from the one held before.
        /// </summary>
        bool m_MapChange;
        /// <summary>
        /// Becomes true at the first map change and stays true, so only that first change plays no
        /// note.
        /// </summary>
        bool m_ScaleStart;
        /// <summary>
        /// Counts the notes played so far and picks the next step of the 14-note pattern.
        /// </summary>
        int m_MSCount;

        public override void Update()
        {
            switch (m_CurrentState)
            {
                case STATE.SLIDE_IN:
                    // With a world height of 90, the center drops from 135 to 45 in 18 steps of 5.
                    // The clamp stops it on the middle line even when the height is not a multiple
                    // of 5.
                    if (m_Background.CenterY > XNACS1Base.World.WorldDimension.Y / 2.0f)
                    {
                        m_Background.CenterY -= 5;
                        if (m_Background.CenterY < XNACS1Base.World.WorldDimension.Y / 2.0f)
                            m_Background.CenterY = XNACS1Base.World.WorldDimension.Y / 2.0f;
                    }
                    else
                        m_CurrentState = STATE.SHOW_CONTROLS;
                    break;
                case STATE.SHOW_CONTROLS:
                    m_CurrentState = STATE.SELECT;
                    break;
                case STATE.SELECT:
                    // The stick moves the cursor only while a top-level row is highlighted. Inside
                    // a sub-selector the index holds its mode value, and the stick drives that
                    // selector instead.
                    if (m_SelectedIndex == SELECTOR.MAPSELECT || m_SelectedIndex == SELECTOR.TIMESELECT ||
                        m_SelectedIndex == SELECTOR.LIFESELECT || m_SelectedIndex == SELECTOR.SCORESELECT)
                    {
                        // Pushing the stick up (positive Y) moves toward 0, the map row. At full
                        // tilt the position changes by 0.08 per frame, so crossing one row takes
                        // about 13 frames.
                        m_SelectedLocation += m_Speed * XNACS1Base.GamePad.ThumbSticks.Left.Y;
                        m_SelectedLocation = MathHelper.Clamp(m_SelectedLocation, -2.0f, 0.0f);
                        // The cast truncates toward zero, then Abs makes it positive. For example,
                        // -1.5 becomes -1, then 1, which is TIMESELECT. Only -2 exactly reaches
                        // SCORESELECT.
                        m_SelectedIndex = (SELECTOR)Math.Abs((int)m_SelectedLocation);
                    }
                    switch (m_SelectedIndex)
                    {
                        case SELECTOR.MAPSELECT:
                            m_MSselected = true;
                            // The cursor sits just left of the map button: its center minus the
                            // widget's offset and half the cursor width, plus a 2-unit nudge used
                            // only on this row.
                            m_Cursor.Center = new Vector2(m_SelectMap.Center.X- m_SelectMap.Offset - m_Cursor.Width/2 + 2f, m_SelectMap.Center.Y);
                            if (m_TSselected)
                            {
                                PlayUkulele();
                                m_TSselected = false;
                            }
                            if (XNACS1Base.GamePad.ButtonAClicked())
                            {
                                m_SelectedIndex = SELECTOR.MAPSELECTION;
                                m_MapSelector.Select();
                            }

                            // BBack is true while a top-level row is highlighted and false while a
                            // sub-selector is open.
                            m_BBack = true;
                            break;
                        case SELECTOR.MAPSELECTION:
                            m_Cursor.Center = new Vector2(m_MapSelector.Center.X - m_MapSelector.Offset - m_Cursor.Width / 2.0f, m_MapSelector.Center.Y);

                            if(!m_MSActive)
                            {
                                m_MSselected = true;
                                m_MSActive = true;
                            }

                            if (m_TSselected)
                            {
                                PlayUkulele();
                                m_TSselected = false;
                            }

                            // The map list is scrolled with the stick's Y axis at 0.3 times its
                            // tilt.
                            m_MapSelector.Update(0.3f * XNACS1Base.GamePad.ThumbSticks.Left.Y);

                            // If change in map then we play the music anim
                            if(m_SelectedMap == m_MapSelector.SelectedMap)
                            {
                                m_MapChange = false;
                            }
                            else
                            {
                                m_MapChange = true;
                            }

                            m_SelectedMap = m_MapSelector.SelectedMap;

                            // Each map change after the first plays the next note of a cycle: cues
                            // 1 through 8, then back down 7 through 2. On the 15th note the cycle
                            // restarts at cue 1.
                            if(m_MapChange)
                            {
                                if(!m_ScaleStart)
                                {
                                    m_ScaleStart = true;
                                }
                                else
                                {
                                    // For example, when m_MSCount is 9, 9 % 14 is 9, which plays
                                    // MenuMusic6 on the way back down.
                                    int index = m_MSCount % 14; // Leng of switch
                                    float volume = 0.4f;
                                    switch (index)
                                    {
                                        case 0:
                                            XNACS1Base.PlayACue("Menu/MenuMusic1", volume);
                                            break;
                                        case 1:
                                            XNACS1Base.PlayACue("Menu/MenuMusic2", volume);
                                            break;
                                        case 2:
                                            XNACS1Base.PlayACue("Menu/MenuMusic3", volume);
                                            break;
                                        case 3:
                                            XNACS1Base.PlayACue("Menu/MenuMusic4", volume);
                                            break;
                                        case 4:
                                            XNACS1Base.PlayACue("Menu/MenuMusic5", volume);
                                            break;
                                        case 5:
                                            XNACS1Base.PlayACue("Menu/MenuMusic6", volume);
                                            break;
                                        case 6:
                                            XNACS1Base.PlayACue("Menu/MenuMusic7", volume);
                                            break;
                                        case 7:
                                            XNACS1Base.PlayACue("Menu/MenuMusic8", volume);
                                            break;
                                        case 8:
                                            XNACS1Base.PlayACue("Menu/MenuMusic7", volume);
                                            break;
                                        case 9:
                                            XNACS1Base.PlayACue("Menu/MenuMusic6", volume);
                                            break;
                                        case 10:
                                            XNACS1Base.PlayACue("Menu/MenuMusic5", volume);
                                            break;
                                        case 11:
                                            XNACS1Base.PlayACue("Menu/MenuMusic4", volume);
                                            break;
                                        case 12:
                                            XNACS1Base.PlayACue("Menu/MenuMusic3", volume);
                                            break;
                                        case 13:
                                            XNACS1Base.PlayACue("Menu/MenuMusic2", volume);
                                            break;
                                    }
                                    m_MSCount++;
                                }
                            }

                            // Update map preview picture
                            m_MapPicture.Texture = m_SelectedMap.Thumbnail;
                            m_BBack = false;

                            // A counts only as a click, but B counts while it is held down. Either
                            // one closes the list and returns to the map row.
                            if(XNACS1Base.GamePad.ButtonAClicked() || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                            {
                                m_SelectedIndex = SELECTOR.MAPSELECT;
                                // The position is reset to match the row returned to, so the next
                                // stick move starts from that row. For map this sets 0.
                                m_SelectedLocation = -(int)m_SelectedIndex;
                                m_MapSelector.HideOthers();
                            }
                            break;
                        case SELECTOR.TIMESELECT:
                            m_MSActive = false;
                            m_TSselected = true;
                            if(m_MSselected)
                            {
                                PlayUkulele();
                                m_MSselected = false;
                            }

                            if (m_SSselected)
                            {
                                PlayUkulele();
                                m_SSselected = false;
                            }
                            m_Cursor.Center = new Vector2(m_TimeRadio.Center.X - m_TimeRadio.Offset - m_Cursor.Width / 2.0f, m_TimeRadio.Center.Y);
                            if (XNACS1Base.GamePad.ButtonAClicked())
                            {
                                m_TimeRadio.Select();
                                m_TimeSelector.Select();
                                m_SelectedIndex = SELECTOR.TIMEAMOUNTSELECT;
                                // Picking time mode makes the score controls inactive. Only one
                                // win condition stays active.
                                m_ScoreSelector.MakeInactive();
                                m_ScoreRadio.MakeInactive();

                                // The game type is set when the radio is pressed, before any
                                // amount is confirmed.
                                m_CurrentGameType = GAMETYPE.TIME;
                            }
                            m_BBack = true;
                            break;
                        case SELECTOR.TIMEAMOUNTSELECT:
                            // The time amount is scrolled with the stick's X axis, and m_Time
                            // follows the current item on every frame, even before it is
                            // confirmed.
                            m_TimeSelector.Update(XNACS1Base.GamePad.ThumbSticks.Left.X);
                            m_Time = m_TimeSelector.CurrentItem;
                            m_Cursor.Center = new Vector2(m_TimeSelector.Center.X - m_TimeSelector.Offset - m_Cursor.Width / 2.0f, m_TimeRadio.Center.Y);
                            // The prompt hides while the amount is being changed and shows again
                            // only after A or B confirms it.
                            CanContinue = false;

                            if (XNACS1Base.GamePad.ButtonAClicked() || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                            {
                                m_TimeSelector.HideOthers();
                                m_SelectedIndex = SELECTOR.TIMESELECT;
                                // The position returns to -1, the time row's slot, so leaving the
                                // selector does not jump the cursor.
                                m_SelectedLocation = -(int)m_SelectedIndex;
                                CanContinue = true;
                            }
                            m_BBack = false;
                            break;
                        case SELECTOR.LIFESELECT:
                            m_LSselected = true;
                            if (m_TSselected)
                            {
                                PlayUkulele();
                                m_TSselected = false;
                            }

                            if (m_SSselected)
                            {
                                PlayUkulele();
                                m_SSselected = false;
                            }
                            m_Cursor.Center = new Vector2(m_LifeRadio.Center.X - m_LifeRadio.Offset - m_Cursor.Width / 2.0f, m_LifeSelector.Center.Y);
                            if (XNACS1Base.GamePad.ButtonAClicked())
                            {
                                m_LifeRadio.Select();
                                m_LifeSelector.Select();
                                m_SelectedIndex = SELECTOR.LIFEAMOUNTSELECT;

                                // Picking lives mode makes both the time and score controls
                                // inactive.
                                m_TimeSelector.MakeInactive();
                                m_TimeRadio.MakeInactive();
                                m_ScoreSelector.MakeInactive();
                                m_ScoreRadio.MakeInactive();

                                m_CurrentGameType = GAMETYPE.LIVES;
                            }
                            m_BBack = true;
                            break;
                        case SELECTOR.LIFEAMOUNTSELECT:
                            m_LifeSelector.Update(XNACS1Base.GamePad.ThumbSticks.Left.X);
                            m_Lives = m_LifeSelector.CurrentItem;
                            m_Cursor.Center = new Vector2(m_LifeSelector.Center.X - m_LifeSelector.Offset - m_Cursor.Width / 2.0f, m_LifeSelector.Center.Y);
                            CanContinue = false;

                            if (XNACS1Base.GamePad.ButtonAClicked() || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                            {
                                m_LifeSelector.HideOthers();
                                m_SelectedIndex = SELECTOR.LIFESELECT;
                                m_SelectedLocation = -(int)m_SelectedIndex;
                                CanContinue = true;
                            }
                            m_BBack = false;
                            break;
                        case SELECTOR.SCORESELECT:
                            m_SSselected = true;
                            // The score row plays a cue only when arriving from the time row. That
                            // is the only row next to it on the stick's range of 0 to 2.
                            if (m_TSselected)
                            {
                                PlayUkulele();
                                m_TSselected = false;
                            }
                            m_Cursor.Center = new Vector2(m_ScoreRadio.Center.X - m_ScoreRadio.Offset - m_Cursor.Width / 2.0f, m_ScoreSelector.Center.Y);
                            if (XNACS1Base.GamePad.ButtonAClicked())
                            {
                                m_ScoreRadio.Select();
                                m_ScoreSelector.Select();
                                m_SelectedIndex = SELECTOR.SCOREAMOUNTSELECT;
                                // Picking score mode makes the time controls inactive.
                                m_TimeSelector.MakeInactive();
                                m_TimeRadio.MakeInactive();

                                m_CurrentGameType = GAMETYPE.SCORE;
                            }
                            m_BBack = true;
                            break;
                        case SELECTOR.SCOREAMOUNTSELECT:
                            m_ScoreSelector.Update(XNACS1Base.GamePad.ThumbSticks.Left.X);
                            // m_Score follows the score selector's current item on every frame
                            // while it is open.
                            m_Score = m_ScoreSelector.CurrentItem;
                            m_Cursor.Center = new Vector2(m_ScoreSelector.Center.X - m_ScoreSelector.Offset - m_Cursor.Width / 2.0f, m_ScoreSelector.Center.Y);
                            CanContinue = false;

                            if (XNACS1Base.GamePad.ButtonAClicked() || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                            {
                                m_ScoreSelector.HideOthers();
                                m_SelectedIndex = SELECTOR.SCORESELECT;
                                // Returning to the score row sets the position to -2, its end of
                                // the clamp range.
                                m_SelectedLocation = -(int)m_SelectedIndex;
                                CanContinue = true;
                            }
                            m_BBack = false;
                            break;
                    }

                    // The prompt's visibility follows CanContinue each frame, so it only shows
                    // while an amount is confirmed and no selector is open.
                    if(CanContinue)
                    {
                        m_PressStart.Visible = true;
                    }
                    else
                    {
                        if(m_PressStart.Visible)
                            m_PressStart.Visible = false;
                    }
                    break;
            }
        }

        public override void End()
        {
            base.End();

            // Each rectangle leaves the auto-draw set before its reference is cleared. The
            // selector widgets get their own End calls for the same teardown.
            m_Background.RemoveFromAutoDrawSet();
            m_Background = null;

            m_InnerRegion.RemoveFromAutoDrawSet();
            m_InnerRegion = null;

            m_MapSelector.End();
            m_MapSelector = null;

            m_MapPicture.RemoveFromAutoDrawSet();
            m_MapPicture = null;

            m_TimeSelector.End();
            m_TimeSelector = null;

            m_TimeRadio.End();
            m_TimeRadio = null;

            m_ScoreRadio.End();
            m_ScoreRadio = null;

            m_ScoreSelector.End();
            m_ScoreSelector = null;

            m_Cursor.RemoveFromAutoDrawSet();
            m_Cursor = null;

            m_PressStart.RemoveFromAutoDrawSet();
            m_PressStart = null;

            m_SelectMap.End();
            m_SelectMap = null;

            m_DisplayControls.End();
            m_DisplayControls = null;
        }
        
        public void PlayUkulele()
        {
            // Picks one of the three numbered ukulele cues at random and plays it at volume 0.6.
            int rand = XNACS1Base.RandomInt(1, 3);
            switch(rand)
            {
                case 1:
                    XNACS1Base.PlayACue("Menu/Ukulele1", 0.6f);
                    break;
                case 2:
                    XNACS1Base.PlayACue("Menu/Ukulele2", 0.6f);
                    break;
                case 3:
                    XNACS1Base.PlayACue("Menu/Ukulele3", 0.6f);
                    break;
            }
        }


    }
}
