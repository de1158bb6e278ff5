/*
 * Shows a respawn countdown image, sized from a given screen dimension, whose texture is picked by
 * the number passed to Display; a 0 keeps the image up for 40 more Updates before Update hides it.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace CyteRix
{
    class RespawnDisplayer
    {
        private XNACS1Rectangle m_Message;
        private bool m_Visible;
        private int m_Time;
        private int m_Counter;
        private Vector2 m_Dimension;
        private Vector2 m_Center;

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if(m_Visible != value)
                {
                    m_Visible = value;
                    if(value == true)
                    {
                        m_Message.Visible = true;
                    }
                    else
                    {
                        m_Message.Visible = false;
                    }
                }
            }
        }

        public RespawnDisplayer(Vector2 center, Vector2 dimension)
        {
            m_Center = center;
            m_Dimension = dimension;
            // The message is two thirds of the width and a quarter of the height of dimension.
            m_Message = new XNACS1Rectangle(m_Center, m_Dimension.X / 1.5f, m_Dimension.Y / 4.0f);
            m_Visible = false;
            m_Message.Visible = false;
            m_Time = -1;
            m_Counter = -1;
        }

        public void Update()
        {
            // m_Counter -1 means no hide is pending; reaching 0 hides the message once and returns
            // to -1.
            if(m_Counter == 0)
            {
                Visible = false;
                m_Counter = -1;
            }
            else if(m_Counter > 0)
            {
                m_Counter--;
            }
        }

        public void Display(int time)
        {
            m_Time = time;
            Visible = true;
            m_Message.Texture = "HUD/RespawnIn" + m_Time;
            // A time of 0 shows HUD/RespawnIn0 and arms the 40-Update hide timer; other times
            // leave the message up until the next Display.
            if(m_Time == 0)
            {
                m_Time = -1;
                m_Counter = 40;
            }
        }

        public void End()
        {
            m_Message.RemoveFromAutoDrawSet();
            m_Message = null;
        }
    }
}
