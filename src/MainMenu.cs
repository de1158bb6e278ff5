/*
 * Runs the title screen as a four-stage state machine stepped once per Update: the scene fades in
 * from black, the title drops in, three menu items slide into a row, and then the left thumbstick
 * moves a highlight across them while a penguin and notes swing across the screen. Initialize
 * builds every rectangle and path and must run before Update, and End removes them from the
 * auto-draw set. Stick input reaches the chosen item only through the SelectionLocation setter,
 * and NumPlayers turns that item into a player count.
 */
using System;
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;


namespace CyteRix
{
    class MainMenu : Screen
    {
        /// <summary>
        /// Stages run in declared order, each switching to the next from inside Update; SELECT_ITEM
        /// never leaves by itself, and only A or Start ends the screen.
        /// </summary>
        private enum STATE
        {
            FADE_IN,
            SHOW_TITLE,
            SHOW_MENU,
            SELECT_ITEM
        }
        
        /// <summary>
        /// Top of the selection range; SelectionLocation clamps to 0..100 and divides it into bands
        /// of 34, giving indices 0, 1 and 2.
        /// </summary>
        private const int MAX_SELECTION_LOC = 100;
        /// <summary>
        /// Sizes m_MenuItems and m_MenuPaths and bounds their loops; the textures numbered 0 to 2
        /// and the divisor of 34 assume exactly three.
        /// </summary>
        private const int NUM_MENU_ITEMS = 3;

        private STATE m_CurrentState;
        /// <summary>
        /// Shared timer: a path parameter stepped by 0.1 in SHOW_TITLE and SHOW_MENU, then a swing
        /// angle in radians in SELECT_ITEM; each stage change resets it to 0.
        /// </summary>
        private float m_Time;
        private XNACS1Rectangle m_Background;
        private float m_BgValue;
        private XNACS1Rectangle m_Title;
        private Path m_TitlePath;
        /// <summary>
        /// m_PlayStartChord1 and m_PlayStartChord3 keep the gong and boing cues to the first frame
        /// of FADE_IN and SHOW_TITLE.
        /// </summary>
        private bool m_PlayStartChord1;
        private bool m_PlayStartChord2;
        private bool m_PlayStartChord3;

        /// <summary>
        /// Band edges at 34 and 68 are used only to pick the crossing cues; the selected index
        /// comes from the setter's own division.
        /// </summary>
        private float m_SelectionEnd1;
        private float m_SelectionEnd2;
        private float m_SelectionLocation;
        private int m_SelectedIndex;

        private XNACS1Rectangle[] m_MenuItems;
        private Path[] m_MenuPaths;
        private XNACS1Rectangle m_Penguin;
        private Path m_PenguinPath;
        /// <summary>
        /// Tracks which penguin texture is showing, so it is swapped once each time the swing angle
        /// crosses pi.
        /// </summary>
        private bool m_FacingRight;
        private XNACS1Rectangle m_Note1;
        private Path m_Note1Path;
        private XNACS1Rectangle m_Note2;
        private Path m_Note2Path;
        private XNACS1Rectangle m_Note3;
        private Path m_Note3Path;
        private XNACS1Rectangle m_Note4;
        private Path m_Note4Path;
        /// <summary>
        /// Holds the backdrop, castle and trees, so the fade tints them together and End removes
        /// them together.
        /// </summary>
        private List<XNACS1Rectangle> m_BackgroundObjects;

        public override void Initialize()
        {
            base.Initialize();
            m_CurrentState = STATE.FADE_IN;

            m_BackgroundObjects = new List<XNACS1Rectangle>();

            m_Background = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y / 2.0f), XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y, "Splash1/Splash1");
            m_BackgroundObjects.Add(m_Background);

            m_BgValue = 0.0f;

            // The title starts 10 units above the world's top edge and its path ends 10 units
            // below it, so it drops into view.
            m_Title = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y + 10), 70, 10, "Splash1/Splash1_Title");
            m_TitlePath = new Path(m_Title.Center, new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y - 10));
            m_Time = 0.0f;

            m_MenuItems = new XNACS1Rectangle[NUM_MENU_ITEMS];
            // Items 0 and 1 start left of x = 0 and item 2 at x = 110; item 0 begins On to match
            // m_SelectedIndex 0.
            m_MenuItems[0] = new XNACS1Rectangle(new Vector2(-10, 50), 25, 5, "Splash1/Splash1_Menu0_On");
            m_MenuItems[1] = new XNACS1Rectangle(new Vector2(-10, 50), 25, 5, "Splash1/Splash1_Menu1_Off");
            m_MenuItems[2] = new XNACS1Rectangle(new Vector2(110, 50), 25, 5, "Splash1/Splash1_Menu2_Off");

            for (int i = 0; i < NUM_MENU_ITEMS; ++i)
            {
                // Hidden right after creation so they stay off screen until the title has landed
                // and SHOW_TITLE adds them back.
                m_MenuItems[i].RemoveFromAutoDrawSet();
            }

            m_SelectedIndex = 0;

            m_SelectionLocation = 0.0f;

            m_MenuPaths = new Path[NUM_MENU_ITEMS];
            m_MenuPaths[0] = new Path(m_MenuItems[0].Center, new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y / 2.0f));
            m_MenuPaths[1] = new Path(m_MenuItems[1].Center, new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y / 2.0f));
            m_MenuPaths[2] = new Path(m_MenuItems[2].Center, new Vector2(XNACS1Base.World.WorldDimension.X / 2.0f, XNACS1Base.World.WorldDimension.Y / 2.0f));

            // Each menu path gets a third point after the world centre, at height 5 and x 10, 35
            // or 60.
            m_MenuPaths[0].AppendPoint(new Vector2(10, 5));
            m_MenuPaths[1].AppendPoint(new Vector2(35, 5));
            m_MenuPaths[2].AppendPoint(new Vector2(60, 5));

            // The penguin walks between x = -6 and x = 106 at height 50, driven back and forth by
            // SELECT_ITEM.
            m_Penguin = new XNACS1Rectangle(new Vector2(-6, 50), 10, 12, "/Splash1/PenguinSideRight");
            m_PenguinPath = new Path(m_Penguin.Center, new Vector2(106, 50));
            m_FacingRight = true;

            m_Note1 = new XNACS1Rectangle(new Vector2(-6, 50), 3, 4, "/Splash1/MainNote");
            m_Note1Path = new Path(m_Note1.Center, new Vector2(106, 50));
            // Notes stay hidden until the title finishes; note 1 shares the penguin's path, while
            // notes 2 to 4 end at x 95, 90 and 85.
            m_Note1.Visible = false;

            m_Note2 = new XNACS1Rectangle(new Vector2(12, 50), 1, 2, "/Splash1/MainNote");
            m_Note2Path = new Path(m_Note2.Center, new Vector2(95, 45));
            m_Note2.Visible = false;

            m_Note3 = new XNACS1Rectangle(new Vector2(7, 50), 1, 2, "/Splash1/MainNote");
            m_Note3Path = new Path(m_Note3.Center, new Vector2(90, 46));
            m_Note3.Visible = false;

            m_Note4 = new XNACS1Rectangle(new Vector2(2, 50), 1, 2, "/Splash1/MainNote");
            m_Note4Path = new Path(m_Note4.Center, new Vector2(85, 47));
            m_Note4.Visible = false;

            // background objects
            XNACS1Rectangle tree1 = new XNACS1Rectangle(new Vector2(40,17), 5,8,"/Splash1/Tree1");
            m_BackgroundObjects.Add(tree1);

            XNACS1Rectangle tree2 = new XNACS1Rectangle(new Vector2(40, 17), 5, 8, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree2);

            XNACS1Rectangle tree3 = new XNACS1Rectangle(new Vector2(35, 14), 4, 7, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree3);

            XNACS1Rectangle tree4 = new XNACS1Rectangle(new Vector2(37, 12), 4, 7, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree4);

            XNACS1Rectangle tree5 = new XNACS1Rectangle(new Vector2(32, 13), 5, 8, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree5);
            
            XNACS1Rectangle tree6 = new XNACS1Rectangle(new Vector2(20, 15), 3, 6, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree6);

            XNACS1Rectangle tree7 = new XNACS1Rectangle(new Vector2(22, 13), 5, 8, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree7);

            XNACS1Rectangle castle = new XNACS1Rectangle(new Vector2(75, 16), 24, 12, "/Splash1/Castle");
            m_BackgroundObjects.Add(castle);

            XNACS1Rectangle tree8 = new XNACS1Rectangle(new Vector2(63, 14), 4, 7, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree8);

            XNACS1Rectangle tree9 = new XNACS1Rectangle(new Vector2(75, 12), 4, 7, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree9);

            XNACS1Rectangle tree10 = new XNACS1Rectangle(new Vector2(79, 11), 5, 8, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree10);

            XNACS1Rectangle tree11 = new XNACS1Rectangle(new Vector2(81, 11), 3, 6, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree11);

            XNACS1Rectangle tree12 = new XNACS1Rectangle(new Vector2(87, 13), 6, 6, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree12);

            XNACS1Rectangle tree13 = new XNACS1Rectangle(new Vector2(70, 12), 6, 9, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree13);

            XNACS1Rectangle tree14 = new XNACS1Rectangle(new Vector2(85, 13), 6, 10, "/Splash1/Tree1");
            m_BackgroundObjects.Add(tree14);

            foreach (XNACS1Rectangle g in m_BackgroundObjects)
            {
                // Every scene object starts fully black so FADE_IN can raise its tint toward
                // white.
                g.TextureTintColor = new Color(0.0f, 0.0f, 0.0f); 
            }

            // initialize
            m_PlayStartChord1 = false;
            m_PlayStartChord2 = false;
            m_PlayStartChord3 = false;
            // Rounded up, 100 / 3 gives 34, so the crossing sounds play at 34 and 68, where
            // SelectionLocation's divisor of 34 changes the index.
            m_SelectionEnd1 = (MAX_SELECTION_LOC + NUM_MENU_ITEMS - 1) / NUM_MENU_ITEMS;
            m_SelectionEnd2 = 2.0f * m_SelectionEnd1;
        }

        public override void Update()
        {
            switch (m_CurrentState)
            {
                case STATE.FADE_IN:
                    if (!m_PlayStartChord1)
                    {
                        XNACS1Base.PlayACue("SFX/gong", 0.7f);
                        m_PlayStartChord1 = true;
                    }
                    if (!m_PlayStartChord2)
                    {
                        m_PlayStartChord2 = true;
                    }

                    // m_BgValue grows inside the loop, so each of the 16 objects is slightly
                    // lighter than the one before and the value rises 0.032 per frame; it passes 1
                    // after 32 frames, and the 33rd Update switches stage.
                    if (m_BgValue <= 1.0f)
                    {
                        foreach (XNACS1Rectangle obj in m_BackgroundObjects)
                        {
                            obj.TextureTintColor = new Color(m_BgValue, m_BgValue, m_BgValue);
                            m_BgValue += 0.002f;
                        }
                    }
                    else
                        m_CurrentState = STATE.SHOW_TITLE;

                    break;
                case STATE.SHOW_TITLE:
                    if (!m_PlayStartChord3)
                    {
                        XNACS1Base.PlayACue("SFX/boing1", 0.8f);
                        m_PlayStartChord3 = true;
                    }

                    // The title is placed at t = 0, 0.1, ... 0.9 on successive Updates before the
                    // final placement below.
                    if (m_Time < 1.0f)
                    {
                        m_Title.Center = m_TitlePath.GetPointOnPath(m_Time);
                        m_Time += 0.1f;
                    }
                    else
                    {
                        // The summed steps pass 1.0 just after 0.9, so the title is set at the
                        // path's end here.
                        m_Title.Center = m_TitlePath.GetPointOnPath(1.0f);
                        m_Note1.Visible = true;
                        m_Note2.Visible = true;
                        m_Note3.Visible = true;
                        m_Note4.Visible = true;

                        m_CurrentState = STATE.SHOW_MENU;
                        m_Time = 0.0f;

                        for (int i = 0; i < NUM_MENU_ITEMS; ++i)
                        {
                            m_MenuItems[i].AddToAutoDrawSet();
                        }
                    }

                    break;
                case STATE.SHOW_MENU:
                    // Items are placed at t = 0, 0.1, ... until the summed steps pass 2.1; nothing
                    // moves them afterwards.
                    if (m_Time <= 2.1f)
                    {
                        for (int i = 0; i < NUM_MENU_ITEMS; ++i)
                        {
                            m_MenuItems[i].Center = m_MenuPaths[i].GetPointOnPath(m_Time);
                        }
                        m_Time += 0.1f;
                    }
                    else
                    {
                        // Entering SELECT_ITEM starts the menu music and resets m_Time, so the
                        // swing begins at angle 0 with the penguin at its left end.
                        m_CurrentState = STATE.SELECT_ITEM;
                        XNACS1Base.PlayBackgroundAudio(null, 0.0f);
                        XNACS1Base.PlayBackgroundAudio("Menu/MenuMusic", 0.9f);
                        m_Time = 0.0f;
                    }
                    break;
                case STATE.SELECT_ITEM:
                    // Movement and animation run only while the screen isn't done; the A/Start
                    // check below is outside this guard.
                    if (!m_IsDone)
                    {
                       
                        float lastLoc = SelectionLocation;

                        // Stick X lies in -1..1, so a full push moves 7 units a frame and crosses
                        // 0..100 in 15 frames; steps that small can't skip a 34-wide band.
                        SelectionLocation += 7.0f * XNACS1Base.GamePad.ThumbSticks.Left.X;

                        // Upward across 34 plays Peew7, upward across 68 Peew4, downward across 68
                        // Peew5 and downward across 34 Peew6; moving from 30 to 37 plays Peew7
                        // only.
                        if (lastLoc < m_SelectionEnd1 && SelectionLocation >= m_SelectionEnd1)
                        {
                            XNACS1Base.PlayACue("SFX/Peew7", 0.5f);
                        }
                        if (lastLoc > m_SelectionEnd1 && lastLoc < m_SelectionEnd2 && SelectionLocation >= m_SelectionEnd2)
                        {
                            XNACS1Base.PlayACue("SFX/Peew4", 0.5f);
                        }
                        if (lastLoc > m_SelectionEnd2 && SelectionLocation <= m_SelectionEnd2)
                        {
                            XNACS1Base.PlayACue("SFX/Peew5", 0.5f);
                        }
                        if (lastLoc > m_SelectionEnd1 && lastLoc < m_SelectionEnd2 && SelectionLocation <= m_SelectionEnd1)
                        {
                            XNACS1Base.PlayACue("SFX/Peew6", 0.5f);
                        }

                        // The angle advances 0.01 radian per frame and wraps at 2 pi, about 629
                        // frames per full swing.
                        m_Time += 0.01f;
                        if (m_Time >= 2 * (float)Math.PI)
                        {
                            m_Time = 0.0f;
                        }

                        // Facing right, the flip comes once the angle reaches pi, the right end;
                        // facing left, it comes when the wrap brings the angle back to 0, the left
                        // end.
                        if ((m_FacingRight && m_Time >= (float)Math.PI) || (!m_FacingRight && m_Time <= (float)Math.PI))
                        {
                            m_FacingRight = !m_FacingRight;
                            if (m_FacingRight)
                            {
                                m_Penguin.Texture = "/Splash1/PenguinSideRight";
                            }
                            else
                            {
                                m_Penguin.Texture = "/Splash1/PenguinSideLeft";
                            }
                        }
                        // 0.5 * (1 - cos t) is 0 at t = 0 and 1 at t = pi, so the penguin eases
                        // from x = -6 to 106 and back; Note1's 0.9 factor drives its parameter up
                        // to 1.8 instead.
                        m_Penguin.Center = m_PenguinPath.GetPointOnPath(0.5f * (1 - (float)Math.Cos(m_Time)));
                        m_Note1.Center = m_Note1Path.GetPointOnPath(0.9f * (1 - (float)Math.Cos(m_Time)));
                        m_Note2.Center = m_Note2Path.GetPointOnPath(0.5f * (1 - (float)Math.Cos(m_Time)));
                        m_Note3.Center = m_Note3Path.GetPointOnPath(0.5f * (1 - (float)Math.Cos(m_Time)));
                        m_Note4.Center = m_Note4Path.GetPointOnPath(0.5f * (1 - (float)Math.Cos(m_Time)));
                    }

                    if (XNACS1Base.GamePad.ButtonAClicked() || XNACS1Base.GamePad.ButtonStartClicked())
                    {
                        End();
                    }

                    break;
            }
        }

        /// <summary>
        /// Maps the highlighted item to a player count: index 0, 1, 2 gives 2, 3, 4, and any other
        /// index gives -1.
        /// </summary>
        public int NumPlayers
        {
            get 
            {
                if ((m_SelectedIndex < 0) || (m_SelectedIndex > 2))
                {
                    return -1;
                }
                return m_SelectedIndex + 2;
            }
        }

        public override void End()
        {
            // base.End runs before the rectangles are released; most fields Update uses are null
            // afterwards, so End follows Initialize and runs once.
            base.End();
            m_Title.RemoveFromAutoDrawSet();
            m_Title = null;
            m_TitlePath = null;

            for(int i = 0; i < NUM_MENU_ITEMS; ++i)
            {
                m_MenuItems[i].RemoveFromAutoDrawSet();
                m_MenuItems[i] = null;
                m_MenuPaths[i] = null;
            }

            m_MenuItems = null;
            m_MenuPaths = null;

            m_Penguin.RemoveFromAutoDrawSet();
            m_Penguin = null;
            m_PenguinPath = null;

            m_Note1.RemoveFromAutoDrawSet();
            m_Note1 = null;
            m_Note1Path = null;

            m_Note2.RemoveFromAutoDrawSet();
            m_Note2 = null;
            m_Note2Path = null;

            m_Note3.RemoveFromAutoDrawSet();
            m_Note3 = null;
            m_Note3Path = null;

            m_Note4.RemoveFromAutoDrawSet();
            m_Note4 = null;
            m_Note4Path = null;

            // The backdrop is in this list, so it is removed here too; the list keeps its 16
            // slots, each now null.
            for (int i = 0; i < m_BackgroundObjects.Count; ++i)
            {
                m_BackgroundObjects[i].RemoveFromAutoDrawSet();
                m_BackgroundObjects[i] = null;
            }
        }

        private float SelectionLocation
        {
            get { return m_SelectionLocation; }
            set
            {
                // Clamping first keeps the index in 0..2: 70 / 34 = 2.06 gives index 2, and the
                // top value 100 gives 2.94, still 2.
                m_SelectionLocation = MathHelper.Clamp(value, 0.0f, MAX_SELECTION_LOC);
                m_SelectedIndex = (int)(m_SelectionLocation / 34.0f);

                // Every item is reset to Off before the selected one is set On, so exactly one
                // item shows its On texture.
                for (int i = 0; i < NUM_MENU_ITEMS; ++i)
                {
                    m_MenuItems[i].Texture = "Splash1/Splash1_Menu" + i + "_Off";
                }

                m_MenuItems[m_SelectedIndex].Texture = "Splash1/Splash1_Menu" + m_SelectedIndex + "_On";
            }
        }
    }
}
