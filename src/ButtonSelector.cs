/*
 * A labelled on-screen option whose textured box sits to the right of its center and changes color
 * with its state. Select highlights it and marks it chosen, Unselect restores the normal color
 * without clearing the chosen flag, and MakeInactive greys it out and clears the flag. End removes
 * the box from drawing, so Select, Unselect and MakeInactive can't be used afterwards.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    public class ButtonSelector
    {
        protected Vector2 m_Center;
        protected XNACS1Rectangle m_Textbox;

        protected bool m_Selected;
        public float Offset
        {
            get { return m_Offset; }
        }
        /// <summary>
        /// Stays 0 here; subclasses set it.
        /// </summary>
        protected float m_Offset;

        public bool IsSelected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }

        // Options for textbox
        protected Color m_ColorOff = new Color(0.5f, 1, 0.1f);
        protected Color m_ColorOn = new Color(1, 1, 0.1f);
        protected Color m_ColorInactive = new Color(0.1f, 0.1f, 0.1f);

        public ButtonSelector(Vector2 center, string text)
        {
            m_Center = center;
            // The box is 10 wide, so it spans 2 to 12 units right of the center, leaving the
            // center itself free for a marker.
            m_Textbox = new XNACS1Rectangle(center + new Vector2(7, 0), 10f, 3.0f);
            m_Textbox.Texture = "SetupScreen/" + text;
            m_Textbox.Color = m_ColorOff;
        }

        public void Update()
        {

        }

        public void Move(float amount)
        {

        }

        public virtual void End()
        {
            m_Textbox.RemoveFromAutoDrawSet();
            m_Textbox = null;
        }

        public Vector2 Center
        {
            get { return m_Center; }
        }

        public virtual void MakeInactive()
        {
            m_Textbox.Color = m_ColorInactive;
            m_Selected = false;
        }

        public virtual void Select()
        {
            m_Textbox.Color = m_ColorOn;
            m_Selected = true;
        }

        public virtual void Unselect()
        {
            m_Textbox.Color = m_ColorOff;
        }
    }
}
