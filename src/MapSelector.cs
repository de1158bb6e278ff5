/*
 * A scrolling picker that shows three maps at a time from a list, moves a highlight through them
 * from a continuous input value, and can collapse to a single image of the chosen map. Maps are
 * added with AddItem; each Update paints the three visible slots and the highlight border, then
 * Move turns the input into a selected index and scrolls the window. Select shows the list,
 * HideOthers swaps it for the single image, and MakeInactive hides everything; the constructor
 * ends inactive, so nothing shows until Select.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    public class MapSelector
    {
        List<Map> m_MapList;
        /// <summary>
        /// Index into m_MapList; Move keeps it between m_MinView and m_MinView + 2.
        /// </summary>
        int m_SelectedIndex;
        /// <summary>
        /// Continuous value whose truncation is m_SelectedIndex; keeping the fraction lets small
        /// inputs add up over several updates.
        /// </summary>
        float m_SelectionPosition;

        Vector2 m_Center;
        public float Offset
        {
            get { return m_Offset; }
        }
        XNACS1Rectangle m_Bounds;

        /// <summary>
        /// Index of the map in the top slot; the slots show maps m_MinView, m_MinView + 1 and
        /// m_MinView + 2.
        /// </summary>
        int m_MinView;

        XNACS1Rectangle m_Map0;
        XNACS1Rectangle m_Map1;
        XNACS1Rectangle m_Map2;

        XNACS1Rectangle m_Border0;
        XNACS1Rectangle m_Border1;
        XNACS1Rectangle m_Border2;

        float m_Offset;

        Map m_SelectedMap;
        XNACS1Rectangle m_Display;

        XNACS1Rectangle m_Up;
        XNACS1Rectangle m_Down;

        float m_Speed = .5f;


        // Color Options
        Color m_ColorOff = new Color(1, 1, 1, 1);
        Color m_ColorOn = new Color(1, 1, .01f, 1);

        public MapSelector(Vector2 center)
        {
            m_Center = center;

            m_Bounds = new XNACS1Rectangle(m_Center, 20, 11);
            m_Bounds.Color = Color.Black;

            // Slots are stacked 3.5 apart inside the 11-high bounds; each border overlays its slot
            // and is shown only on the selected one.
            m_Map0 = new XNACS1Rectangle(m_Center + new Vector2(0, 3.5f), 19, 3.0f);
            m_Border0 = new XNACS1Rectangle(m_Center + new Vector2(0, 3.5f), 19, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border0.Visible = false;

            m_Map1 = new XNACS1Rectangle(m_Center, 19, 3.0f);
            m_Border1 = new XNACS1Rectangle(m_Center, 19, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border1.Visible = false;

            m_Map2 = new XNACS1Rectangle(m_Center - new Vector2(0, 3.5f), 19, 3.0f);
            m_Border2 = new XNACS1Rectangle(m_Center - new Vector2(0, 3.5f), 19, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border2.Visible = false;

            m_MapList = new List<Map>();

            m_MinView = 0;
            m_SelectionPosition = 0;
            m_SelectedIndex = 0;


            m_Up = new XNACS1Rectangle(new Vector2(m_Bounds.CenterX, m_Bounds.CenterY + m_Bounds.Height / 2 + 2.5f), 5, 3);
            m_Up.Texture = "SetupScreen/UpArrow";

            m_Down = new XNACS1Rectangle(new Vector2(m_Bounds.CenterX, m_Bounds.CenterY - m_Bounds.Height / 2 - 2.5f), 5, 3);
            m_Down.Texture = "SetupScreen/DownArrow";

            // Sits 2 units left of the middle slot; HideOthers copies the selected slot's texture
            // into it, so this first texture is only a starting value.
            m_Display = new XNACS1Rectangle(m_Map1.Center - new Vector2(2, 0), 19, 3.0f);
            m_Display.Visible = false;
            m_Display.Texture = m_Map0.Texture;

            m_Offset = m_Bounds.Width / 2;

            MakeInactive();
        }

        public void AddItem(Map name)
        {
            m_MapList.Add(name);
        }

        public void Update(float amount)
        {
            // A slot is repainted only when a map exists for it, so with fewer than three maps the
            // unused slots keep whatever texture they had.
            if (m_MinView < m_MapList.Count)
            {
                m_Map0.Texture = m_MapList[m_MinView].Title;
            }

            if (m_MinView + 1 < m_MapList.Count)
            {
                m_Map1.Texture = m_MapList[m_MinView + 1].Title;
            }

            if (m_MinView + 2 < m_MapList.Count)
            {
                m_Map2.Texture = m_MapList[m_MinView + 2].Title;
            }

            // Textures and borders here use the selection from the previous call, because Move
            // runs only afterwards.
            int slot = m_SelectedIndex - m_MinView;
            switch (slot)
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
                default:
                    break;
            }

            Move(amount);
        }

        private void Move(float amount) 
        {
            // A positive amount lowers the position and so moves the highlight up the list: at
            // speed 0.5 and amount 1, a position of 3.0 becomes 2.5 (index 2), then 2.0 (index 2),
            // then 1.5 (index 1), so two updates per map.
            m_SelectionPosition -= m_Speed * amount;
            // The upper limit Count - 1 keeps the truncated index inside the list; the list must
            // hold at least one map, since the selected map is read by index below.
            m_SelectionPosition = MathHelper.Clamp(m_SelectionPosition, 0, m_MapList.Count - 1);

            m_SelectedIndex = (int)m_SelectionPosition;

            // Scrolls just far enough to keep the selection in view: with m_MinView 0, moving to
            // index 3 sets m_MinView to 1, so the slots show maps 1 to 3 and the highlight sits on
            // slot 2.
            if (m_SelectedIndex >= 0 && m_SelectedIndex < m_MinView)
            {
                m_MinView = m_SelectedIndex;
            }
            else if (m_SelectedIndex < m_MapList.Count && m_SelectedIndex > m_MinView + 2)
            {
                m_MinView = m_SelectedIndex - 2;
            }

            m_SelectedMap = m_MapList[m_SelectedIndex];

            // An index at either end hides that arrow and shows the other. With a single map only
            // the up arrow is hidden, because the index equals both 0 and Count - 1.
            if (m_SelectedIndex == 0)
            {
                m_Up.Visible = false;
                m_Down.Visible = true;
            }
            else if (m_SelectedIndex == m_MapList.Count - 1)
            {
                m_Down.Visible = false;
                m_Up.Visible = true;
            }
            else
            {
                if (!m_Down.Visible)
                {
                    m_Down.Visible = true;
                }

                if (!m_Up.Visible)
                {
                    m_Up.Visible = true;
                }
            }
        }

        public void End()
        {
            // Every rectangle is taken off the draw set and the list is dropped; the selector
            // can't be used after this.
            m_Map0.RemoveFromAutoDrawSet();
            m_Map0 = null;

            m_Map1.RemoveFromAutoDrawSet();
            m_Map1 = null;

            m_Map2.RemoveFromAutoDrawSet();
            m_Map2 = null;

            m_MapList = null;

            m_Up.RemoveFromAutoDrawSet();
            m_Up = null;

            m_Down.RemoveFromAutoDrawSet();
            m_Down = null;

            m_Display.RemoveFromAutoDrawSet();
            m_Display = null;

            m_Border0.RemoveFromAutoDrawSet();
            m_Border0 = null;

            m_Border1.RemoveFromAutoDrawSet();
            m_Border1 = null;

            m_Border2.RemoveFromAutoDrawSet();
            m_Border2 = null;

            m_Bounds.RemoveFromAutoDrawSet();
            m_Bounds = null;

        }

        public Vector2 Center
        {
            get { return m_Center; }
        }

        public Map SelectedMap
        {
            get { return m_SelectedMap; }
        }

        public void MakeInactive()
        {
            m_Bounds.Visible = false;
            m_Map0.Visible = false;
            m_Map1.Visible = false;
            m_Map2.Visible = false;
            m_Up.Visible = false;
            m_Down.Visible = false;
            m_Display.Visible = false;

            m_Border0.Visible = false;
            m_Border1.Visible = false;
            m_Border2.Visible = false;
        }

        public void HideOthers()
        {
            m_Bounds.Visible = false;
            m_Map0.Visible = false;
            m_Map1.Visible = false;
            m_Map2.Visible = false;
            m_Up.Visible = false;
            m_Down.Visible = false;
            m_Display.Visible = true;

            m_Border0.Visible = false;
            m_Border1.Visible = false;
            m_Border2.Visible = false;

            // Move keeps this slot between 0 and 2, so the image takes the texture of the
            // highlighted slot.
            int localSelected = m_SelectedIndex - m_MinView;
            switch (localSelected)
            {
                case 0:
                    m_Display.Texture = m_Map0.Texture;
                    break;
                case 1:
                    m_Display.Texture = m_Map1.Texture;
                    break;
                case 2:
                    m_Display.Texture = m_Map2.Texture;
                    break;
                default:
                    break;
            }
        }

        public void Select()
        {
            m_Bounds.Visible = true;
            m_Map0.Visible = true;
            m_Map1.Visible = true;
            m_Map2.Visible = true;

            // Arrows appear only where there is further to scroll; borders aren't set here and
            // stay hidden until the next Update paints them.
            if (m_SelectedIndex != 0)
            {
                m_Up.Visible = true;
            }

            if (m_SelectedIndex != m_MapList.Count -1)
            {
                m_Down.Visible = true;
            }

            m_Display.Visible = false;
        }
    }
}
