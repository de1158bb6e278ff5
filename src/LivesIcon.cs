/*
 * Shows the player's remaining lives as a 6-by-6 textured rectangle labelled with the count.
 * Showing and hiding work by adding the rectangle to, or removing it from, the XNACS1 auto-draw
 * set, and m_Visible records which state was last requested.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    public class LivesIcon
    {
        #region DataMemebers
        private Vector2 m_Center;
        private XNACS1Rectangle m_LivesIcon;
        private int m_Lives;
        private bool m_Visible;
        #endregion

        #region contructor
        public LivesIcon(Vector2 center, int lives)
        {
            m_Lives = lives;
            m_Center = center;
            // Created at the given centre and drawn at once, so m_Visible starts as true to match.
            m_LivesIcon = new XNACS1Rectangle(m_Center, 6f, 6f);
            m_LivesIcon.LabelColor = Color.Crimson;
            m_LivesIcon.Texture = "HUD/Lives";
            m_Visible = true;
        }
        #endregion

        #region methods
        /// <summary>
        /// Expected to be called every frame with the player's current count; the label is
        /// rewritten on every call.
        /// </summary>
        public void Update(int lives)
        {
           
            m_Lives = lives;
            m_LivesIcon.Label = m_Lives.ToString();
            // At zero or fewer lives the rectangle leaves the draw set, after its label has
            // already been set to the count.
            if (m_Lives <= 0)
            {
                m_LivesIcon.RemoveFromAutoDrawSet();
            }
                
        }
        #endregion

        #region cleaning up
        public void Clear()
        {
            m_LivesIcon.RemoveFromAutoDrawSet();
            m_Visible = false;
        }

        /// <summary>
        /// After End the rectangle reference is null, so Update, Visible and Texture can no longer
        /// be used.
        /// </summary>
        public void End()
        {
            Clear();
            m_LivesIcon = null;
        }
        #endregion
        #region Properties
        public bool Visible
        {
          get { return m_Visible; }
          set
          {
            // Only a real change touches the draw set, so repeated assignments never add the
            // rectangle twice.
            if (m_Visible != value)
            {
              
              m_Visible = value;

              if (value == true)
              {
                m_LivesIcon.AddToAutoDrawSet();
              }
              else
              {
                m_LivesIcon.RemoveFromAutoDrawSet();
              }
            }
          }
        }

        public string Texture
        {
          get { return m_LivesIcon.Texture; }
          set { m_LivesIcon.Texture = value; }
        }
        #endregion
    }
}
