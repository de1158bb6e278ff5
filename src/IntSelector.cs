/*
 * Lets the player pick a whole number from a list by sweeping left and right, showing three values
 * at a time with a border on the chosen one. AddItem fills the list. Update writes the three
 * visible values and the border from the current state, then calls Move, which advances a
 * fractional selection position, scrolls the three-slot window, sets the arrows and plays a menu
 * cue when the chosen index changes. MakeInactive hides everything, HideOthers collapses the view
 * to one box showing the chosen value, and Select shows the full row again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;
namespace CyteRix
{
    class IntSelector
    {
        /// <summary>
        /// Holds the values in the order they were added. At least one must be present before
        /// Update or Move, since Move reads the value at the selected index.
        /// </summary>
        List<int> m_ItemNames;

        int m_SelectedIndex;
        /// <summary>
        /// Sets the fraction of an item moved per unit of input. At an amount of 1 per call, the
        /// selection moves one item every four calls.
        /// </summary>
        float m_Speed=  .25f;
        float m_SelectionPosition;

        Vector2 m_Center;

        XNACS1Rectangle m_Bounds;
        XNACS1Rectangle m_Left, m_Right;
        /// <summary>
        /// Index of the list value shown in the leftmost of the three slots.
        /// </summary>
        int m_MinView;

        XNACS1Rectangle m_Item0, m_Item1, m_Item2;

        XNACS1Rectangle m_Border0, m_Border1, m_Border2;

       int m_CurrentItem;

       float m_Offset;

       public float Offset
       {
           get { return m_Offset; }
       }

        /// <summary>
        /// Returns the chosen value itself, not its index; it stays 0 until the first Move.
        /// </summary>
        public int CurrentItem
        {
            get { return m_CurrentItem; }
        }

       XNACS1Rectangle m_Display;
       Color m_ColorOff = new Color(0.5f, 1.0f, 0.1f);
       Color m_ColorOn = new Color(1.0f, 1.0f, 0.1f);
       Color m_ColorInactive = new Color(0.1f, 0.1f, 0.1f);
       bool m_Change;
       int m_Count;
       bool m_GoingUp;
       
        public IntSelector(Vector2 center)
        {
            this.m_Center = center;

            m_Bounds  = new XNACS1Rectangle(m_Center, 11.0f, 4.0f);
            m_Bounds.Color = Color.Black;

            m_Item0 = new XNACS1Rectangle(m_Center + new Vector2(-3.5f, 0.0f),
                3.0f, 3.0f, "SetupScreen/ItemSelectTexture");
            m_Border0 = new XNACS1Rectangle(m_Center + new Vector2(-3.5f, 0.0f),
                3.0f, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border0.Visible = false;

            m_Item1 = new XNACS1Rectangle(m_Center,
                3.0f, 3.0f, "SetupScreen/ItemSelectTexture");
            m_Border1 = new XNACS1Rectangle(m_Center,
                3.0f, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border1.Visible = false;

            m_Item2 = new XNACS1Rectangle(m_Center + new Vector2(3.5f, 0.0f),
                3.0f, 3.0f, "SetupScreen/ItemSelectTexture");
            m_Border2 = new XNACS1Rectangle(m_Center + new Vector2(3.5f, 0.0f),
                3.0f, 3.0f, "SetupScreen/MapSelectedTexture");
            m_Border2.Visible = false;
            m_ItemNames = new List<int>();
            m_MinView = 0;
            m_SelectionPosition = 0.0f;
            m_SelectedIndex = 0;

            // Each arrow is centered 8 from the bounds center (the box's 5.5 half-width plus the
            // arrow's own 2.5 half-width), so it sits just outside the box.
            m_Left = new XNACS1Rectangle(new Vector2(m_Bounds.CenterX - (m_Bounds.Width / 2) - 2.5f, m_Bounds.CenterY), 5.0f, 3.0f);
            m_Left.Texture = "SetupScreen/LeftArrow";

            m_Right = new XNACS1Rectangle(new Vector2(m_Bounds.CenterX + (m_Bounds.Width / 2) + 2.5f, m_Bounds.CenterY), 5.0f, 3.0f);
            m_Right.Texture = "SetupScreen/RightArrow";

            m_Display = new XNACS1Rectangle(m_Item0.Center + new Vector2(-8.0f, 0.0f), 3.0f, 3.0f, "SetupScreen/ItemSelectTexture");
            m_Display.Visible = false;

            m_Display.Color = m_ColorOff;
            m_Display.Label = m_Item0.Label;

            // With the sizes set here this is 5.5 + 5 = 10.5, the distance from the center to the
            // outer edge of an arrow.
            m_Offset = (m_Bounds.Width / 2) + m_Left.Width;
            this.MakeInactive();
            m_Change = false;
            m_Count = 1;
            m_GoingUp = true;
        }

    

        public void AddItem(int amount)
        {
            m_ItemNames.Add(amount);
        }

        public void Update(float amount)
        {
            if (m_MinView < m_ItemNames.Count)
            {
                // A slot past the end of the list keeps whatever label it had, so a list shorter
                // than three leaves the remaining slots unchanged.
                m_Item0.Label = m_ItemNames[m_MinView].ToString();
            }
            if (m_MinView+1 < m_ItemNames.Count)
            {
                m_Item1.Label = m_ItemNames[m_MinView+ 1].ToString();
            }
            if (m_MinView+2 < m_ItemNames.Count)
            {
                m_Item2.Label = m_ItemNames[m_MinView+2].ToString();
            }

            // The border follows the selection as it stood before this call, since Move runs
            // afterwards; a scroll made by Move shows on the next Update.
            switch (m_SelectedIndex - m_MinView)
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
            this.Move(amount);
        }

        public void Move(float amount)
        {
            int previousIndex = m_SelectedIndex;
            // From position 0.75 with an amount of 1, the position becomes 1.0 and the index 1. A
            // negative amount moves left, and the clamp holds the position between the first and
            // last item.
            m_SelectionPosition += m_Speed*amount;
            m_SelectionPosition = MathHelper.Clamp(m_SelectionPosition, 0.0f, m_ItemNames.Count - 1);
            m_SelectedIndex = (int)m_SelectionPosition;
            m_CurrentItem = m_ItemNames[m_SelectedIndex];
            if (previousIndex != m_SelectedIndex)
            {
                m_Change = true;
            }

            if (m_Change)
            { 
                // m_Count walks through cues 1 to 8 and back: after 8 it turns to 7, and after 1
                // it turns to 2, so each end plays once per sweep.
                XNACS1Base.PlayACue("Menu/MenuMusic" + m_Count, 0.3f);
                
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

            
            // Keeps the selection inside the three slots. Selecting item 3 while the window starts
            // at 0 moves the window to start at 1, showing items 1 to 3 with the border on the
            // last slot.
            if (m_SelectedIndex >= 0 && m_SelectedIndex < m_MinView)
            {
                m_MinView = m_SelectedIndex;
            }
            else if (m_SelectedIndex < m_ItemNames.Count &&
                m_SelectedIndex > m_MinView + 2)
            {
                m_MinView = m_SelectedIndex - 2;
            }
            // At the first item the left arrow hides and the right shows, and at the last the
            // reverse; a one-item list hides just the left arrow.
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

        /// <summary>
        /// Removes every rectangle from drawing and drops it. The value list is kept, but no other
        /// member may be used afterwards.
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
            get { return m_Center; }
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

        public void HideOthers()
        {
            m_Bounds.Visible = false;

            m_Item0.Visible = false;
            m_Item1.Visible = false;
            m_Item2.Visible = false;
            m_Left.Visible = false;
            m_Right.Visible = false;
            // The display box takes the texture and label of the slot holding the selection,
            // giving a one-box view of the chosen value.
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

        public void Select()
        {
            m_Bounds.Visible = true;

            m_Item0.Visible = true;
            m_Item1.Visible = true;
            m_Item2.Visible = true;
            // Arrows appear only on a side where more items remain. The borders stay hidden until
            // the next Update.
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
    }
}
