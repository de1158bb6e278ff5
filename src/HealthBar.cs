/*
 * Shows a player's health as a row of note sprites, one per point, and hides notes from the right
 * as health falls. The constructor builds every note, Update only lowers the count, and Reset
 * draws the notes again and restores the count to the full row. Clear and End take all notes off
 * the screen, and End also drops them, so no member may be used after End.
 */
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    public class HealthBar
    {
        List<XNACS1Rectangle> m_HealthNotes;
        Vector2 m_Center;
        int m_CurrentHealth;

        bool m_Visible;

        public float Width
        {
            get { return 24.0f; }
        }

        public Vector2 Center
        {
            get { return m_Center; }
        }

        public HealthBar(Vector2 center, int health)
        {
            this.m_Center = center;
            m_HealthNotes = new List<XNACS1Rectangle>();
            this.m_CurrentHealth = health;
            for (int i = 0; i < health; i++)
            {
                // Notes are 3 wide but spaced 2.95 apart, so each overlaps the one before it by
                // 0.05. With 10 health the last note sits 26.55 to the right of the center.
                XNACS1Rectangle note = new XNACS1Rectangle(m_Center + new Vector2(2.95f*i, 0f), 3.0f, 3.0f);
                // Textures repeat every four notes: positions 0, 1, 2 and 3 take HealthNote0,
                // HealthNote1, HealthNote1 and HealthNote2.
                switch (i % 4)
                {
                    case 0:
                        note.Texture = "HUD/HealthNote0";
                        break;
                    case 1:
                        note.Texture = "HUD/HealthNote1";
                        break;
                    case 2:
                        note.Texture = "HUD/HealthNote1";
                        break;
                    case 3:
                        note.Texture = "HUD/HealthNote2";
                        break;
                }

                m_HealthNotes.Add(note);
            }
            m_Visible = true;
        }

        public void Update(int health)
        {
            // Steps down one point at a time, hiding the last shown note and retexturing the new
            // last one; a health at or above the current count changes nothing. From 8 to 6, note
            // 7 is hidden and note 6 gets HealthNote2, then note 6 is hidden and note 5 gets
            // HealthNote2.
            while (health < m_CurrentHealth)
            {
                // Together with the inner check, this hides a note only while the count is above
                // 1. The first note therefore stays drawn even at 0 health, and the count can fall
                // below zero without indexing the list.
                if (m_CurrentHealth > 1 || m_CurrentHealth <= 0)
                {
                    if (m_CurrentHealth > 0)
                    {
                        m_HealthNotes[m_CurrentHealth - 1].RemoveFromAutoDrawSet();
                    }
                }
                m_CurrentHealth--;
                // The note left at the end of the row is marked HealthNote3 when 5 or 1 points
                // remain.
                if (m_CurrentHealth == 5)
                {
                    m_HealthNotes[m_CurrentHealth - 1].Texture = "HUD/HealthNote3";
                }
                else if (m_CurrentHealth == 1)
                {
                    m_HealthNotes[m_CurrentHealth - 1].Texture = "HUD/HealthNote3";
                }
                else if (m_CurrentHealth > 0)
                {
                    m_HealthNotes[m_CurrentHealth - 1].Texture = "HUD/HealthNote2";
                }
            }
        }

        public void Reset(int health)
        {
            // health must not exceed the number of notes the constructor built, since each index
            // up to it is read. The count is set to the full row whatever health is passed.
            for (int i = 0; i < health; i++)
            {
                m_HealthNotes[i].AddToAutoDrawSet();
                switch (i % 4)
                {
                    case 0:
                        m_HealthNotes[i].Texture = "HUD/HealthNote0";
                        break;
                    case 1:
                        m_HealthNotes[i].Texture = "HUD/HealthNote1";
                        break;
                    case 2:
                        m_HealthNotes[i].Texture = "HUD/HealthNote1";
                        break;
                    case 3:
                        m_HealthNotes[i].Texture = "HUD/HealthNote2";
                        break;

                }
            }
            this.m_CurrentHealth = m_HealthNotes.Count;
        }

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if (m_Visible != value)
                {
                    m_Visible = value;
                    if (value)
                    {
                        // Only notes up to the current health are shown again, so lost notes stay
                        // hidden. The first note, which damage never hides, counts at any health.
                        for (int i = 0; i < MathHelper.Max(m_CurrentHealth, 1); i++)
                        {
                            m_HealthNotes[i].AddToAutoDrawSet();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < MathHelper.Max(m_CurrentHealth, 1); i++)
                        {
                            m_HealthNotes[i].RemoveFromAutoDrawSet();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Takes every note off the screen without changing m_Visible, so setting Visible to true
        /// afterwards does nothing until it has first been set to false.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < m_HealthNotes.Count; i++)
            {
                m_HealthNotes[i].RemoveFromAutoDrawSet();
            }
        }

        public void End()
        {
            this.Clear();
            for (int i = 0; i < m_HealthNotes.Count; i++)
            {
                m_HealthNotes[i] = null;
            }
            m_HealthNotes = null;
        }
    }
}
