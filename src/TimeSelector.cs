/*
 * A horizontal picker over a list of durations in seconds, shown three at a time in fixed slots
 * with left and right arrows. A float selection position builds up from each Update's input and is
 * truncated to an index. The three-slot window follows that index, the matching slot gets a
 * border, and each change of index plays the next cue in a rising-then-falling run of menu sounds.
 * HideOthers collapses the picker to one display box holding the chosen label, Select expands it
 * again, and MakeInactive hides everything. Items must be added before the first Update.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

using System.Collections.Generic;

namespace CyteRix
{
    class TimeSelector
    {
        /// <summary>
        /// Durations in seconds; ToTimeString formats them for the slot labels.
        /// </summary>
        private List<int> m_ItemNames;
        private int m_SelectedIndex;
        /// <summary>
        /// A fractional selection. With m_Speed at 0.25 and an input of 1 per call, four calls move
        /// one item.
        /// </summary>
        private float m_SelectionPosition;
        private float m_Speed = 0.25f;
        private Vector2 m_Center;

        private XNACS1Rectangle m_Bounds;
        private XNACS1Rectangle m_Left;
        private XNACS1Rectangle m_Right;

        /// <summary>
        /// Index of the item in the leftmost slot; the window shows items m_MinView to m_MinView+2.
        /// </summary>
        private int m_MinView;
        private XNACS1Rectangle m_Item0;
        private XNACS1Rectangle m_Item1;
        private XNACS1Rectangle m_Item2;

        private XNACS1Rectangle m_Border0;
        private XNACS1Rectangle m_Border1;
        private XNACS1Rectangle m_Border2;

        private Color m_ColorOff = new Color(0.5f, 1.0f, 0.1f);
        private Color m_ColorOn = new Color(1.0f, 1.0f, 0.1f);
        private Color m_ColorInactive = new Color(0.1f, 0.1f, 0.1f);

        public TimeSelector(Vector2 center)
        {
            m_Center = center;
            // 17 units wide, holding three 5-unit slots at -5.5, 0 and +5.5 with gaps between
            // them.
            m_Bounds = new XNACS1Rectangle(m_Center, 17.0f, 4.0f);
            m_Bounds.Color = Color.Black;

            m_Item0 = new XNACS1Rectangle(m_Center + new Vector2(-5.5f, 0.0f), 5.0f, 3.0f, "SetupScreen/ItemSelectTexture");
            m_Border0 = new XNACS1Rectangle(m_Center + new Vector2(-5.5f, 0.0f), 5.0f, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border0.Visible = false;

            m_Item1 = new XNACS1Rectangle(m_Center, 5.0f, 3.0f, "SetupScreen/ItemSelectTexture");
            m_Border1 = new XNACS1Rectangle(m_Center, 5.0f, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border1.Visible = false;

            m_Item2 = new XNACS1Rectangle(m_Center + new Vector2(5.5f, 0.0f), 5.0f, 3.0f, "SetupScreen/ItemSelectTexture");
            m_Border2 = new XNACS1Rectangle(m_Center + new Vector2(5.5f, 0.0f), 5.0f, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border2.Visible = false;

            m_ItemNames = new List<int>();

            m_MinView = 0;
            m_SelectionPosition = 0;
            m_SelectedIndex = 0;
            // Each arrow sits 2.5 beyond a bounds edge, at an x offset of 11 either side of the
            // center.
            m_Left = new XNACS1Rectangle(new Vector2(m_Bounds.CenterX - m_Bounds.Width / 2.0f - 2.5f, m_Bounds.CenterY), 5.0f, 3.0f);
            m_Left.Texture = "SetupScreen/LeftArrow";
            m_Right = new XNACS1Rectangle(new Vector2(m_Bounds.CenterX + m_Bounds.Width / 2.0f + 2.5f, m_Bounds.CenterY), 5.0f, 3.0f);
            m_Right.Texture = "SetupScreen/RightArrow";

            // The collapsed display box sits 8 units left of the first slot; HideOthers fills it
            // in.
            m_Display = new XNACS1Rectangle(m_Item0.Center + new Vector2(-8, 0.0f), 5.0f, 3.0f);
            m_Display.Visible = false;
            m_Display.Color = m_ColorOff;
            m_Display.Label = m_Item0.Label;

            // With the 17-wide bounds and a 5-wide arrow this is 13.5, which is also the outer
            // edge of each arrow.
            m_Offset = m_Bounds.Width / 2 + m_Left.Width;

            // Everything starts hidden until Select is called.
            MakeInactive();
            m_Change = false;
            // Cue numbering starts at 1 and climbs first.
            m_Count = 1;
            m_GoingUp = true;

        }
        public void AddItem(int amount)
        {
            m_ItemNames.Add(amount);
        }
        public void Update(float amount)
        {
            // A slot label is set only when its item exists, so with fewer than three items the
            // spare slots keep their earlier labels.
            if (m_MinView < m_ItemNames.Count)
            {
                m_Item0.Label = ToTimeString(m_ItemNames[m_MinView]);
            }
            if (m_MinView + 1 < m_ItemNames.Count)
            {
                m_Item1.Label = ToTimeString(m_ItemNames[m_MinView + 1]);
            }
            if (m_MinView + 2 < m_ItemNames.Count)
            {
                m_Item2.Label = ToTimeString(m_ItemNames[m_MinView + 2]);
            }


            // This uses the window from before this call's Move, so a scroll shows up in labels
            // and borders on the next Update.
            int i = m_SelectedIndex - m_MinView;
            switch (i)
            {
                case 0:
                    m_Border0.Visible = true;
                    m_Border1.Visible = false;
                    m_Border2.Visible = false;
                    break;
                case 1:
                    m_Border0.Visible = false;
                    m_Border1.Visible = true;
                    m_Border2.Visible = false;
                    break;
                case 2:
                    m_Border0.Visible = false;
                    m_Border1.Visible = false;
                    m_Border2.Visible = true;
                    break;
            }
            // Move indexes m_ItemNames after clamping, so the list must not be empty here.
            Move(amount);
            // The arrows track the ends: no left arrow on the first item and no right arrow on the
            // last. With a single item the first branch wins.
            if (m_SelectedIndex == 0)
            {
                m_Left.Visible = false;
                m_Right.Visible = true;
            }
            else if (m_SelectedIndex == m_ItemNames.Count - 1)
            {
                m_Right.Visible = false;
                m_Left.Visible = true;
            }
            else
            {
                if (!m_Left.Visible)
                {
                    m_Left.Visible = true;
                }
                if (!m_Right.Visible)
                {
                    m_Right.Visible = true;
                }
            }
        }
        public void Move(float amount)
        {
            int previousIndex = m_SelectedIndex;
            m_SelectionPosition += m_Speed * amount;
            // Clamped to the last index, so holding input at an end cannot build up overshoot.
            m_SelectionPosition = MathHelper.Clamp(m_SelectionPosition, 0, m_ItemNames.Count - 1);
            m_SelectedIndex = (int)m_SelectionPosition;
            m_CurrentItem = m_ItemNames[m_SelectedIndex];
            // m_Change is set only when the truncated index changes, so movement within one step
            // plays no sound.
            if (previousIndex != m_SelectedIndex)
            {
                m_Change = true;
            }
            if (m_Change)
            {
                // The cue number bounces between 1 and 8: after 8 the count goes to 7 and falls,
                // and after 1 it goes to 2 and rises, giving 1 to 8, 7 down to 1, then 2 upward.
                XNACS1Base.PlayACue("Menu/MenuMusic" + m_Count, 0.4f);
                if (m_GoingUp)
                {
                    m_Count++;
                }
                else
                {
                    m_Count--;
                }
                if (m_Count < 1)
                {
                    m_Count = 2;
                    m_GoingUp = true;
                }
                else if (m_Count > 8)
                {
                    m_Count = 7;
                    m_GoingUp = false;
                }
                m_Change = false;
            }
            // Scrolls the window just far enough to include the selection. For example, MinView 0
            // with index 3 gives MinView 1.
            if (m_SelectedIndex >= 0 && m_SelectedIndex < m_MinView)
            {
                m_MinView = m_SelectedIndex;
            }
            else if (m_SelectedIndex < m_ItemNames.Count && m_SelectedIndex > m_MinView + 2)
            {
                m_MinView = m_SelectedIndex - 2;
            }
        }
        /// <summary>
        /// Removes all ten shapes from drawing and drops them; the selector cannot be used
        /// afterwards.
        /// </summary>
        public void End()
        {
            m_Item0.RemoveFromAutoDrawSet();
            m_Item0 = null;
            m_Item1.RemoveFromAutoDrawSet();
            m_Item1 = null;
            m_Item2.RemoveFromAutoDrawSet();
            m_Item2 = null;
            m_Left.RemoveFromAutoDrawSet();
            m_Left = null;
            m_Right.RemoveFromAutoDrawSet();
            m_Right = null;
            m_Display.RemoveFromAutoDrawSet();
            m_Display = null;
            m_Bounds.RemoveFromAutoDrawSet();
            m_Bounds = null;
            m_Border0.RemoveFromAutoDrawSet();
            m_Border0 = null;
            m_Border1.RemoveFromAutoDrawSet();
            m_Border1 = null;
            m_Border2.RemoveFromAutoDrawSet();
            m_Border2 = null;
        }
        public Vector2 Center
        {
            get
            {
                return m_Center;
            }
        }
        public void MakeInactive()
        {
            m_Bounds.Visible = false;
            m_Item0.Visible = false;
            m_Item1.Visible = false;
            m_Item2.Visible = false;
            m_Left.Visible = false;
            m_Right.Visible = false;
            m_Display.Visible = false;
            m_Border0.Visible = false;
            m_Border1.Visible = false;
            m_Border2.Visible = false;
        }
        /// <summary>
        /// Shows only the display box, copying the texture and label from whichever slot holds the
        /// selection.
        /// </summary>
        public void HideOthers()
        {
            m_Bounds.Visible = false;
            m_Item0.Visible = false;
            m_Item1.Visible = false;
            m_Item2.Visible = false;
            m_Left.Visible = false;
            m_Right.Visible = false;
            m_Display.Visible = true;
            m_Border0.Visible = false;
            m_Border1.Visible = false;
            m_Border2.Visible = false;
            switch (m_SelectedIndex - m_MinView)
            {
                case 0:
                    m_Display.Texture = m_Item0.Texture;
                    m_Display.Label = m_Item0.Label;
                    break;
                case 1:
                    m_Display.Texture = m_Item1.Texture;
                    m_Display.Label = m_Item1.Label;
                    break;
                case 2:
                    m_Display.Texture = m_Item2.Texture;
                    m_Display.Label = m_Item2.Label;
                    break;
            }
        }
        /// <summary>
        /// Restores the full picker. Each arrow is shown unless the selection sits at that end, and
        /// the display box is hidden.
        /// </summary>
        public void Select()
        {
            m_Bounds.Visible = true;
            m_Item0.Visible = true;
            m_Item1.Visible = true;
            m_Item2.Visible = true;
            if (m_SelectedIndex != 0)
            {
                m_Left.Visible = true;
            }
            if (m_SelectedIndex != m_ItemNames.Count - 1)
            {
                m_Right.Visible = true;
            }
            
            m_Display.Visible = false;
        }
        public float Offset
        {
            get
            {
                return m_Offset;
            }
        }
        /// <summary>
        /// The seconds value of the selected item, refreshed on each Move.
        /// </summary>
        public int CurrentItem
        {
            get
            {
                return m_CurrentItem;
            }
        }
        /// <summary>
        /// Minutes, then seconds padded to two digits: 125 gives 2:05 and 60 gives 1:00.
        /// </summary>
        private string ToTimeString(int seconds)
        {
            int min = seconds / 60;
            return min.ToString() + ":" + ((seconds % 60 < 10) ? "0" : "") + (seconds % 60).ToString();
        }

        private int m_CurrentItem;
        private float m_Offset;
        private XNACS1Rectangle m_Display;

        private bool m_Change;
        int m_Count;

        private bool m_GoingUp;
    }
}
