/*
 * A per-player carousel cycles a list of model textures on one display rectangle. Update moves a
 * fractional position by the given amount until a model is selected. SelectModel locks in the
 * current model and shows the chosen marker, and UnselectModel lets it move again. SetInverted
 * switches a Y-inversion value between 1 and -1, with a cooldown that Update counts down. End
 * takes the rectangles out of drawing and empties the model list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNACS1Lib;
namespace CyteRix
{
    class ModelSelector
    {
        List<string> m_ModelList;
        int m_SelectedIndex;
        float m_SelectionPosition;
        string m_SelectedModel;
        bool m_Selected;
        XNACS1Rectangle m_Display;
        XNACS1Rectangle m_Chosen;
        int m_Inverted;
        XNACS1Rectangle m_InvertedDisplay;
        int m_Cooldown;
        Vector2 m_Center;
        string m_CurrentModel;

        /// <summary>
        /// The position moves 0.2 per unit of amount, so an amount of 1 each update shows each
        /// model for five updates.
        /// </summary>
        float m_Speed = 0.2f;

        public string SelectedModel
        {
            get { return m_SelectedModel; }
        }

        public bool Selected
        {
            get { return m_Selected; }
        }

        public int Inverted
        {
            get { return m_Inverted; }
        }

        /// <summary>
        /// The list needs at least one entry, since the first one is shown at once. The list is
        /// stored as given, not copied.
        /// </summary>
        public ModelSelector(Vector2 center, List<string> modelList)
        {
            m_Center = center;
            m_ModelList = modelList;
            m_SelectionPosition = 0.0f;
            m_SelectedIndex = 0;
            m_CurrentModel = m_ModelList[0];

            m_Display = new XNACS1Rectangle(m_Center, 20.0f, 30.0f);
            m_Display.Texture = m_CurrentModel;

            m_Chosen = new XNACS1Rectangle(m_Center, 16.0f, 16.0f);
            m_Chosen.Texture = "CharacterSelect/Chosen";
            m_Chosen.Visible = false;

            m_Inverted = 1;

            // The inversion prompt sits 15 left and 10 below the model display's center.
            m_InvertedDisplay = new XNACS1Rectangle(m_Display.Center - new Vector2(15.0f, 10.0f), 15.0f, 7.5f);
            m_InvertedDisplay.Texture = "CharacterSelect/PressToInvertY";

            m_Cooldown = 0;
        }

        public void AddModel(string model)
        {
            m_ModelList.Add(model);
        }

        public void Update(float amount)
        {
            if (m_Selected == false)
            {
                Move(amount);
                m_Display.Texture = m_CurrentModel;
            }
            // The cooldown counts down even after a model is selected, so inversion can still be
            // changed then.
            if (m_Cooldown > 0)
            {
                m_Cooldown--;
            }
        }

        public void Move(float amount)
        {
            m_SelectionPosition += (m_Speed * amount);

            // Example with three models: 2.9 plus 0.2 is 3.1, which wraps to 0; 0 minus 0.2 wraps
            // to 2.99, which truncates to index 2.
            if (m_SelectionPosition >= m_ModelList.Count)
            {
                m_SelectionPosition = 0.0f;
            }
            else if (m_SelectionPosition < 0.0f)
            {
                m_SelectionPosition = m_ModelList.Count - 0.01f;
            }

            m_SelectedIndex = (int)m_SelectionPosition;

            m_CurrentModel = m_ModelList[m_SelectedIndex];
        }

        public void End()
        {
            // Clearing also empties the list the caller passed to the constructor, because that
            // same list was stored.
            m_ModelList.Clear();
            m_ModelList = null;

            m_Display.RemoveFromAutoDrawSet();
            m_Display = null;

            m_Chosen.RemoveFromAutoDrawSet();
            m_Chosen = null;

            m_InvertedDisplay.RemoveFromAutoDrawSet();
            m_InvertedDisplay = null;
        }

        public Vector2 Center
        {
            get { return m_Center; }
        }

        public void SelectModel()
        {
            // SelectedModel keeps this value after UnselectModel; only Selected tells whether the
            // choice still stands.
            m_SelectedModel = m_CurrentModel;
            m_Selected = true;
            m_Chosen.Visible = true;
        }

        public void UnselectModel()
        {
            m_Selected = false;
            m_Chosen.Visible = false;
        }

        /// <summary>
        /// The current value is returned whether or not it switched. After a switch, ten Updates
        /// must pass before the next one can happen.
        /// </summary>
        public int SetInverted()
        {
            if (m_Cooldown == 0)
            {
                if (m_Inverted < 0)
                {
                    m_Inverted = 1;
                    m_InvertedDisplay.Texture = "CharacterSelect/PressToInvertY";
                    m_Cooldown = 10;
                }
                else
                {
                    m_Inverted = -1;
                    m_InvertedDisplay.Texture = "CharacterSelect/PressToDefaultY";
                    m_Cooldown = 10;
                }
            }

            return m_Inverted;
        }
    }
}
