/*
 * Places three controller hints on screen, each a button image with a text image just below it, at
 * fixed offsets from a given bottom-left corner, and takes them all away again in End.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace CyteRix
{
    class DisplayControls
    {
        private XNACS1Rectangle m_BackButton;
        private XNACS1Rectangle m_BackText;
        private XNACS1Rectangle m_StartButton;
        private XNACS1Rectangle m_StartText;
        private XNACS1Rectangle m_AButton;
        private XNACS1Rectangle m_AText;
        private Vector2 m_BottomLeft;

        /// <summary>
        /// Offsets are in world units from bottomLeft: each button sits at height 12 with its label
        /// at 8, and the Back, A and Start pairs sit near x 10, 30 and 90.
        /// </summary>
        public DisplayControls(Vector2 bottomLeft)
        {
            m_BottomLeft = bottomLeft;
            m_BackButton = new XNACS1Rectangle(m_BottomLeft + new Vector2(9, 12), 5, 3);
            m_BackButton.Texture = "BackButton";

            m_BackText = new XNACS1Rectangle(m_BottomLeft + new Vector2(10, 8), 16, 4);
            m_BackText.Texture = "BackText";

            m_StartButton = new XNACS1Rectangle(m_BottomLeft + new Vector2(90, 12), 6, 4);
            m_StartButton.Texture = "StartButton";

            m_StartText = new XNACS1Rectangle(m_BottomLeft + new Vector2(88, 8), 16, 4);
            m_StartText.Texture = "StartText";

            m_AButton = new XNACS1Rectangle(m_BottomLeft + new Vector2(30, 12), 6, 4);
            m_AButton.Texture = "AButton";

            m_AText = new XNACS1Rectangle(m_BottomLeft + new Vector2(29, 8), 16, 4);
            m_AText.Texture = "SelectText";
        }

        /// <summary>
        /// Each rectangle leaves the auto-draw set before its field is nulled, and every field is
        /// null afterwards, so End can run only once per instance.
        /// </summary>
        public void End()
        {
            m_AButton.RemoveFromAutoDrawSet();
            m_AButton = null;

            m_AText.RemoveFromAutoDrawSet();
            m_AText = null;

            m_BackButton.RemoveFromAutoDrawSet();
            m_BackButton = null;

            m_BackText.RemoveFromAutoDrawSet();
            m_BackText = null;

            m_StartButton.RemoveFromAutoDrawSet();
            m_StartButton = null;

            m_StartText.RemoveFromAutoDrawSet();
            m_StartText = null;
        }
    }
}
