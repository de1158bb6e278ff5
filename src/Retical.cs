/*
 * Draws a fixed 6 by 9 reticle sprite at the given center. The caller hides or shows it through
 * Visible, which takes the sprite off the drawn set or puts it back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
namespace CyteRix
{
    class Retical
    {
        Vector2 m_Center;
        XNACS1Rectangle m_Reticle;
        Boolean m_Visible;

        public Retical(Vector2 center)
        {
            m_Center = center;
            m_Reticle = new XNACS1Rectangle(m_Center, 6f, 9.0f);
            m_Reticle.Texture = "HUD/Reticle";
            m_Visible = true;        
        }

        public void Update()
        {
      
        }

        /// <summary>
        /// Does not change m_Visible, so setting Visible to true after Clear does not draw the
        /// reticle again until Visible has first been set to false.
        /// </summary>
        public void Clear()
        {
            m_Reticle.RemoveFromAutoDrawSet();
        }

        public void End()
        {
            this.Clear();
            m_Reticle = null;
        }

        public Boolean Visible
        {
            get
            {
                return this.m_Visible;
            }
            set
            {
                if (this.m_Visible != value)
                {
                    m_Visible = value;
                    if (value == true)
                    {
                        m_Reticle.AddToAutoDrawSet();
                    }
                    else
                    {
                        m_Reticle.RemoveFromAutoDrawSet();    
                    }
                }
            }
        }
    }
}
