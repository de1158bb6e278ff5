/*
 * Keeps a left-to-right row of powerup icons starting at a fixed centre, one slot of
 * PowerupIcon.Width per icon: AddIcon appends at the next free slot, Update ticks every icon and
 * drops finished ones, and the survivors are then shifted left to close the gaps. Visible shows or
 * hides the whole row, and Clear or End dispose of every icon.
 */
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace CyteRix
{
    class PowerupDisplayer
    {
        private Vector2 m_Center;
        private List<PowerupIcon> m_PowerupIcons;
        private bool m_Visible;

        public PowerupDisplayer(Vector2 center)
        {
            m_Center = center;
            m_PowerupIcons = new List<PowerupIcon>();
            m_Visible = true;
        }

        public void Update()
        {
            bool needToMove = false;
            for (int i = 0; i < m_PowerupIcons.Count; ++i)
            {
                m_PowerupIcons[i].Update();

                if (m_PowerupIcons[i].IsDone)
                {
                    m_PowerupIcons[i].End();
                    m_PowerupIcons[i] = null;
                    m_PowerupIcons.RemoveAt(i);
                    // RemoveAt shifts later icons down one place, so the index steps back to
                    // update the icon that moved into slot i.
                    i--;
                    needToMove = true;
                }
            }

            if (needToMove)
                Move();
        }

        public void Clear()
        {
            // No increment: RemoveAt(i) moves the next icon into slot 0, so the loop ends once the
            // list is empty.
            for(int i = 0; i < m_PowerupIcons.Count; )
            {
                m_PowerupIcons[i].End();
                m_PowerupIcons[i] = null;
                m_PowerupIcons.RemoveAt(i);
            }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if(m_Visible != value)
                {
                    m_Visible = value;
                    if (value)
                    {
                        for (int i = 0; i < m_PowerupIcons.Count; ++i)
                        {
                            m_PowerupIcons[i].Visible = true;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < m_PowerupIcons.Count; ++i)
                        {
                            m_PowerupIcons[i].Visible = false;
                        }
                    }
                }
            }
        }

        private void Move()
        {
            for(int i = 0; i < m_PowerupIcons.Count; ++i)
            {
                // Icon i goes to m_Center plus 5 * i on X, so the third icon sits 10 units right.
                m_PowerupIcons[i].Move(m_Center + new Vector2(PowerupIcon.Width * i, 0));
            }
        }

        public void End()
        {
            Clear();
            m_PowerupIcons = null;
        }

        public void AddIcon(Buff buff)
        {
            PowerupIcon icon = new PowerupIcon(m_Center + new Vector2(PowerupIcon.Width * m_PowerupIcons.Count, 0), buff, buff.Duration);
            m_PowerupIcons.Add(icon);
        }

        public void RemoveAllIcons()
        {
            Clear();
        }
    }
}
