/*
 * Shows a vertical list of names through a three-row window and tracks which one is selected. Move
 * turns analog input into a fractional position clamped to the item range and truncates it into
 * the selected index. It also slides the window start so the selection stays in view. Update then
 * writes the three visible labels and shows only the border behind the selected row. Items are
 * added with AddItem, and End removes every shape from drawing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;

namespace CyteRix
{
    class ScrollSelector
    {
        private List<string>    m_ItemNames;
        private int             m_SelectedIndex;
        /// <summary>
        /// Fractional selection in [0, Count - 1]; its integer part becomes m_SelectedIndex.
        /// </summary>
        private float           m_SelectionPosition;
        private float           m_Speed = 0.5f;
        
        private Vector2 m_Center;
        private XNACS1Rectangle m_Bounds;
        /// <summary>
        /// Index of the item shown in the top row; the window covers m_MinView to m_MinView + 2.
        /// </summary>
        private int m_MinView;
        private XNACS1Rectangle m_Item0;
        private XNACS1Rectangle m_Item1;
        private XNACS1Rectangle m_Item2;

        private XNACS1Rectangle m_Border0;
        private XNACS1Rectangle m_Border1;
        private XNACS1Rectangle m_Border2;



        private Color m_ColorOff = new Color( 0.5f, 1.0f, 0.1f );
        private Color m_ColorOn = new Color( 1.0f, 1.0f, 0.1f );

        /// <summary>
        /// Half the bounds width, 10 units.
        /// </summary>
        private float m_Offset;
        public float Offset { get { return m_Offset; } }
        
        public ScrollSelector( Vector2 center )
        {
            m_Center = center;
            // An 11-unit-high black panel holding three 3-unit rows spaced 3.5 units apart.
            m_Bounds = new XNACS1Rectangle( m_Center, 20.0f, 11.0f );
            m_Bounds.Color = Color.Black;
            // One border behind each row, a little larger than it; Update shows the selected one.
            m_Border0 = new XNACS1Rectangle( m_Center + new Vector2( 0.0f, 3.5f ), 19.5f, 3.5f );
            m_Border1 = new XNACS1Rectangle( m_Center, 19.5f, 3.5f );
            m_Border2 = new XNACS1Rectangle( m_Center + new Vector2( 0.0f, -3.5f ), 19.5f, 3.5f );
            m_Border0.Color = m_Border1.Color = m_Border2.Color = Color.White;
            m_Item0 = new XNACS1Rectangle( m_Center + new Vector2(0.0f, 3.5f ), 19.0f, 3.0f );
            // Row colors are fixed here: the top row always uses the on color, whichever row is
            // selected.
            m_Item0.Color = m_ColorOn;
            m_Item0.LabelColor = Color.Black;
            m_Item1 = new XNACS1Rectangle( m_Center, 19.0f, 3.0f );
            m_Item1.Color = m_ColorOff;
            m_Item1.LabelColor = Color.Black;
            m_Item2 = new XNACS1Rectangle( m_Center + new Vector2( 0.0f, -3.5f ), 19.0f, 3.0f );
            m_Item2.Color = m_ColorOff;
            m_Item2.LabelColor = Color.Black;
            m_ItemNames = new List<string>();
            m_MinView = 0;
            m_SelectionPosition = 0;
            m_SelectedIndex = 0;
            m_Offset = m_Bounds.Width / 2.0f;

        }
        public void AddItem( string name )
        {
            m_ItemNames.Add( name );
        }
        public void Update()
        {
            // A row label is set only when an item exists for it, so with fewer than three items
            // the unused rows keep their previous label.
            if ( m_MinView < m_ItemNames.Count )
            {
                m_Item0.Label = m_ItemNames[m_MinView];
            }
            if ( m_MinView + 1 < m_ItemNames.Count )
            {
                m_Item1.Label = m_ItemNames[m_MinView + 1];
            }
            if ( m_MinView + 2 < m_ItemNames.Count )
            {
                m_Item2.Label = m_ItemNames[m_MinView + 2];
            }

            // The slot is the selected row within the window, 0 to 2 while Move keeps the window
            // around the selection; any other value leaves the borders unchanged.
            int slot = m_SelectedIndex - m_MinView;
            switch ( slot )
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
        }
        public void Move( float amount )
        {

            // Subtracting makes a positive amount move toward index 0, the top row. Example with
            // five items: an amount of -1 each call adds 0.5, so after six calls the position is
            // 3.0. Index 3 then exceeds m_MinView + 2 = 2, and the window shifts to start at 1.
            m_SelectionPosition -= m_Speed * amount;
            m_SelectionPosition = MathHelper.Clamp( m_SelectionPosition, 0, m_ItemNames.Count - 1);
            m_SelectedIndex = (int)m_SelectionPosition;
            
            // Scrolls the window up when the selection rises above its top row, or down so the
            // selection becomes the bottom row when it falls below.
            if ( m_SelectedIndex >= 0 && m_SelectedIndex < m_MinView )
            {
                m_MinView = m_SelectedIndex;
            }
            else if ( m_SelectedIndex < m_ItemNames.Count && m_SelectedIndex > ( m_MinView + 2 ) )
            {
                m_MinView = m_SelectedIndex - 2;
            }
            
        }
        /// <summary>
        /// Removes every shape from drawing and drops them; Update cannot run afterward.
        /// </summary>
        public void End()
        {
            m_Item0.RemoveFromAutoDrawSet();
            m_Item0 = null;
            m_Item1.RemoveFromAutoDrawSet();
            m_Item1 = null;
            m_Item2.RemoveFromAutoDrawSet();
            m_Item2 = null;
            m_Border0.RemoveFromAutoDrawSet();
            m_Border0 = null;
            m_Border1.RemoveFromAutoDrawSet();
            m_Border1 = null;
            m_Border2.RemoveFromAutoDrawSet();
            m_Border2 = null;
            m_Bounds.RemoveFromAutoDrawSet();
            m_Bounds = null;
        }
        public Vector2 Center { get { return m_Center; } }
        
    }
}
