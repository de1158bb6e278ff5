/*
 * Draws one buff on the HUD: a 5 by 5 image chosen from the buff's type and, directly below it, a
 * timer whose label counts down the remaining duration one tick per Update until IsDone turns
 * true. Move, Visible, Clear and End act on both rectangles together.
 */
using System;
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace CyteRix
{
    class PowerupIcon
    {
        private Vector2 m_Center;
        private XNACS1Rectangle m_PowerupIcon;
        private Buff m_Buff;
        private int m_Duration;
        private bool m_IsDone;
        private float m_Width;
        private XNACS1Rectangle m_Timer;
        private bool m_Visible;

        public bool IsDone
        {
            get { return m_IsDone; }
            set { m_IsDone = value; }
        }
        /// <summary>
        /// Fixed slot width PowerupDisplayer uses to space icons; it matches the 5-unit icon built
        /// in the constructor.
        /// </summary>
        public static float Width
        {
            get { return 5; }
        }
        public PowerupIcon(Vector2 center, Buff buff, int duration)
        {
            m_Center = center;
            m_PowerupIcon = new XNACS1Rectangle(m_Center, 5, 5);
            m_Duration = duration;
            m_Buff = buff;
            m_IsDone = false;
            m_Width = m_PowerupIcon.Width;
            // Offset 3.75 is half the icon's height plus half the timer's, 2.5 + 1.25, so the
            // timer sits right under the icon.
            m_Timer = new XNACS1Rectangle(m_Center - new Vector2(0, 3.75f), 5, 2.5f);
            m_Timer.Texture = "HUD/Timer";
            // Integer division by 40: a duration of 230 gives 5, so the label steps down once
            // every 40 ticks.
            m_Timer.Label = Timer.ConvertToTime(m_Duration / 40);

            // A type not listed here leaves the icon without a texture.
            switch(buff.Type)
            {
                case Buff.BuffType.CHORD:
                    m_PowerupIcon.Texture = "HUD/Powerup/ChordIcon";
                    break;
                case Buff.BuffType.DOUBLEDAMAGE:
                    m_PowerupIcon.Texture = "HUD/Powerup/DoubleDamageIcon";
                    break;
                case Buff.BuffType.RAPIDFIRE:
                    m_PowerupIcon.Texture = "HUD/Powerup/RapidFireIcon";
                    break;
                case Buff.BuffType.HOMING:
                    m_PowerupIcon.Texture = "HUD/Powerup/HomingIcon";
                    break;
                case Buff.BuffType.INVISIBILITY:
                    m_PowerupIcon.Texture = "HUD/Powerup/InvisibilityIcon";
                    break;
                case Buff.BuffType.SPEED:
                    m_PowerupIcon.Texture = "HUD/Powerup/SpeedIcon";
                    break;
                case Buff.BuffType.ARMOR:
                    m_PowerupIcon.Texture = "HUD/Powerup/ArmorIcon";
                    break;
                case Buff.BuffType.ICE:
                    m_PowerupIcon.Texture = "HUD/Powerup/IceIcon";
                    break;
                case Buff.BuffType.FIRE:
                    m_PowerupIcon.Texture = "HUD/Powerup/FireIcon";
                    break;
            }
            m_Visible = true;
        }

        public void Update()
        {
            // The label shows the count before the decrement; a duration of 3 finishes on the
            // third Update, while a start of 0 or less never hits 0 here.
            m_Timer.Label = Timer.ConvertToTime(m_Duration / 40);
            --m_Duration;

            if(m_Duration == 0)
            {
                m_IsDone = true;
            }
        }

        public void Clear()
        {
            m_PowerupIcon.RemoveFromAutoDrawSet();
            m_Timer.RemoveFromAutoDrawSet();
        }

        public void End()
        {
            Clear();
            m_PowerupIcon = null;
            m_Timer = null;
        }

        /// <summary>
        /// Only X changes, keeping Y, since the row is horizontal.
        /// </summary>
        public void Move(Vector2 newPos)
        {
            m_Center = newPos;
            m_PowerupIcon.CenterX = m_Center.X;
            m_Timer.CenterX = m_Center.X;
        }

        public bool Visible
        {
            get { return m_Visible; }

            set
            {
                // Acting only on a real change keeps each rectangle from being added to or removed
                // from the draw set twice.
                if (m_Visible != value)
                {
                    m_Visible = value;

                    if (value)
                    {
                        m_PowerupIcon.AddToAutoDrawSet();
                        m_Timer.AddToAutoDrawSet();
                    }
                    else
                    {
                        m_PowerupIcon.RemoveFromAutoDrawSet();
                        m_Timer.RemoveFromAutoDrawSet();
                    }
                }
            }
        }
    }
}
