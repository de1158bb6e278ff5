/*
 * Adds a round radio marker at the selector's center, beside the inherited text box.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    public class RadioSelector : ButtonSelector
    {
        XNACS1Circle m_RadioButton;

        public RadioSelector(Vector2 center, string text)
            : base(center, text)
        {
            m_RadioButton = new XNACS1Circle(center, 1.0f);
            m_RadioButton.Texture = "SetupScreen/RadioOff";
            m_Offset = 0.5f;
        }

        public override void End()
        {
            m_RadioButton.RemoveFromAutoDrawSet();
            m_RadioButton = null;
            m_Textbox.RemoveFromAutoDrawSet();
            m_Textbox = null;
        }

        /// <summary>
        /// Unlike the base, greys nothing: it resets the marker and gives the box its normal color.
        /// </summary>
        public override void MakeInactive()
        {
            m_RadioButton.Texture = "SetupScreen/RadioOff";
            m_Textbox.Color = m_ColorOff;
            m_Selected = false;
        }

        /// <summary>
        /// Only the marker changes and the box keeps its color; the inherited Unselect recolors the
        /// box but leaves the marker on.
        /// </summary>
        public override void Select()
        {
            m_RadioButton.Texture = "SetupScreen/RadioOn";
            m_Selected = true;
        }
    }
}
