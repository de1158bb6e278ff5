/*
 * Flashes a bar along one edge of a rectangular area to show the side a hit came from. The
 * constructor builds four hidden bars, and Display turns one on and starts its countdown. Update,
 * called once per frame, counts each bar down and hides it when its count runs out. End removes
 * the bars, after which no member may be used.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
namespace CyteRix
{
    public class HitNotifier
    {
        const int m_NUMDIRECTIONS = 4;
        /// <summary>
        /// The enum order matches the order of m_Direction, so a value cast to int indexes its bar.
        /// </summary>
        public enum DIRECTIONS { TOP, LEFT, BOTTOM, RIGHT }; 
        DIRECTIONS m_HitDirection;
        bool m_Visible;
        int m_Time;
        int[] m_Counter;

        Vector2 m_Dimension, m_Center;

        XNACS1Rectangle[] m_Direction;

        XNACS1Rectangle m_Top, m_Left, m_Bottom, m_Right;
        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                if (m_Visible != value)
                {
                    m_Visible = value;
                    // Turning visibility on shows no bar; a bar appears only on the next Display.
                    if (value)
                    {
                    }
                    else
                    {
                        for (int i = 0; i < m_NUMDIRECTIONS; i++)
                        {
                            m_Direction[i].Visible = false;
                        }
                    }
                }
            }
        }

        public HitNotifier(Vector2 center, Vector2 dimension)
        {
            this.m_Center = center;
            m_Dimension = dimension;

            // Each bar is pulled in from its edge by 5% of the area. With a dimension of (100,
            // 60), the top bar is centered 27 above the center and is 100 wide and 5 tall.
            float insetX = m_Dimension.X * 0.05f;
            float insetY = m_Dimension.Y * 0.05f;
            m_Visible = true;
            m_Direction = new XNACS1Rectangle[m_NUMDIRECTIONS];
            m_Direction[0] = new XNACS1Rectangle(center + new Vector2(0.0f, (m_Dimension.Y / 2) - insetY),
                m_Dimension.X, 5.0f, "HUD/Top");
            m_Direction[1] = new XNACS1Rectangle(center - new Vector2((m_Dimension.X / 2) - insetX, 0.0f),
                5.0f, m_Dimension.Y, "HUD/Left");
            m_Direction[2] = new XNACS1Rectangle(center - new Vector2(0.0f, (m_Dimension.Y/2) - insetY),
                m_Dimension.X, 5.0f, "HUD/Bottom");
            m_Direction[3] = new XNACS1Rectangle(center + new Vector2((m_Dimension.X / 2) - insetX, 0.0f),
                5.0f, m_Dimension.Y, "HUD/Right");
            for (int i = 0; i < m_NUMDIRECTIONS; i++)
            {
                m_Direction[i].Visible = false;
            }

            // A counter of -1 means the bar is idle.
            m_Time = -1;
            m_Counter = new int[m_NUMDIRECTIONS];
            for (int i = 0; i < m_NUMDIRECTIONS; i++)
            {
                m_Counter[i] = -1;
            }
        }

        public void Update()
        {
            for (int i = 0; i < m_NUMDIRECTIONS; i++)
            {
                if (m_Counter[i] == 0)
                {
                    m_Direction[i].Visible = false;
                    m_Counter[i] = -1;
                }
                else if (m_Counter[i] > 0)
                {
                    m_Counter[i]--;
                }
            }
        }
        /// <summary>
        /// This will display the border
        /// </summary>
        /// <param name="hit"></param>
        public void Display(DIRECTIONS hit)
        {
            if (Visible)
            {
                m_Direction[(int)hit].Visible = true;
                // The bar shows for 11 Updates: 10 decrements bring the counter to 0, and the next
                // Update hides it. Another hit on the same side restarts the count at 10.
                m_Counter[(int)hit] = 10;
            }
        }

        public void End()
        {
            for (int i = 0; i < m_NUMDIRECTIONS; i++)
            {
                m_Direction[i].RemoveFromAutoDrawSet();
                m_Direction[i] = null;
            }
            m_Direction = null;
        }
      
    }
}
