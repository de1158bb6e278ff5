/*
 * Draws a circular radar HUD at a fixed screen point, with one coloured blip per player and one
 * blue blip per tracked powerup. The blip lists run parallel to the player list and the powerup
 * list, so index i in each describes the same entity. Each Update maps world X/Z offsets from the
 * own player into the radar disc, rotated so the player's facing points up. Visible, Clear and End
 * add the shapes to or take them out of the library's auto-draw set, and End also drops the
 * references.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    class Radar
    {
        /// <summary>
        /// The radar disc has radius 6, and blip positions are offsets from its center.
        /// </summary>
        private XNACS1Circle m_Radar;
        private Vector2 m_Center;
        /// <summary>
        /// This is the caller's list, stored by reference, so players added to it later get blips
        /// created in Update.
        /// </summary>
        private List<Player> m_Players;
        private List<XNACS1Circle> m_Blips;
        private Player m_Self;
        private Vector2 m_Front;
        /// <summary>
        /// Kept parallel to m_Powerups: AddPowerup and RemovePowerup change both lists at the same
        /// index.
        /// </summary>
        private List<XNACS1Circle> m_PowerupBlips;
        private List<Powerup> m_Powerups;
        private bool m_Visible;
        public Radar(Vector2 center, List<Player> players, Player self)
        {
            m_Center = center;
            m_Players = players;
            m_Self = self;
            m_Blips = new List<XNACS1Circle>();
            m_Radar = new XNACS1Circle(m_Center, 6.0f);
            m_Radar.Texture = "HUD/Radar";
            // The own player is green and others are red. The NPC check runs last, so any NPC is
            // grey, even the own player.
            for (int i = 0; i < m_Players.Count; i++)
            {
                m_Blips.Add(new XNACS1Circle(m_Center, 0.75f));
                if (self == players[i])
                {
                    m_Blips[i].Color = new Color(0.0f, 1.0f, 0.0f, 0.75f);
                }
                else
                {
                    m_Blips[i].Color = new Color(1.0f, 0.0f, 0.0f, 0.75f);
                }
                if (players[i].Type == Player.TYPE.NPC)
                {
                    m_Blips[i].Color = new Color(0.5f, 0.5f, 0.5f, 0.75f);
                }
            }
            m_Front = new Vector2(m_Self.FrontDirection.X, m_Self.FrontDirection.Z);
            m_Visible = true;
            m_PowerupBlips = new List<XNACS1Circle>();
            m_Powerups = new List<Powerup>();
        }
        public void Update()
        {
            // Players appended to the shared list after construction get smaller grey blips here,
            // so m_Blips is at least as long as m_Players before the loop indexes it.
            while (m_Blips.Count < m_Players.Count)
            {
                XNACS1Circle newBlip = new XNACS1Circle(m_Center, 0.5f);
                newBlip.Color = new Color(0.5f, 0.5f, 0.5f, 0.75f);
                m_Blips.Add(newBlip);
            }
            for (int i = 0; i < m_Players.Count; i++)
            {
                // The own blip is never moved, so it stays where the constructor placed it, at the
                // radar center.
                if (m_Players[i] != m_Self)
                {
                    if (m_Players[i].Alive && !m_Players[i].Died)
                    {
                        Vector3 dis = m_Players[i].Position - m_Self.Position;
                        Vector2 offset = new Vector2(dis.X, dis.Z);
                        // Scales world distance so that 512 units reach the rim of the radius-6
                        // disc. A player 256 units away gives 3.0, and anything beyond 512 units
                        // is hidden.
                        float magnitude = 6.0f * offset.Length() / 512.0f;
                        if (magnitude > 6.0f)
                        {
                            m_Blips[i].Visible = false;
                        }
                        else
                        {
                            if (!m_Blips[i].Visible)
                            {
                                m_Blips[i].Visible = true;
                            }
                            // Only the direction is kept here; the distance comes back from
                            // magnitude after the rotation.
                            offset.Normalize();
                            Vector2 front = new Vector2(m_Self.FrontDirection.X, m_Self.FrontDirection.Z);
                            front.Normalize();
                            // Acos only gives 0 to pi, so the sign of the cross product's Z below
                            // decides whether the offset lies to the left or right of the facing.
                            // Rounding can push the dot past 1, so it is clamped first.
                            float theta = (float)Math.Acos(MathHelper.Clamp(Vector2.Dot(front, offset), -1.0f, 1.0f));
                            if (Vector3.Cross(new Vector3(front, 0.0f), new Vector3(offset, 0.0f)).Z < 0.0f)
                            {
                                theta *= -1.0f;
                            }
                            // Rotating UnitY by theta puts a target straight ahead at the top of
                            // the disc; a theta of pi/2 moves it a quarter turn around.
                            Matrix rotZ = Matrix.CreateRotationZ(theta);
                            offset = Vector2.Transform(Vector2.UnitY, rotZ);
                            offset *= magnitude;
                            // Positions are relative to the disc's current center, not the stored
                            // m_Center.
                            m_Blips[i].Center = m_Radar.Center + offset;
                        }
                    }
                    else
                    {
                        m_Blips[i].Visible = false;
                    }
                }
            }
            // Same mapping as the player loop, driven by the powerup list. Powerups have no alive
            // check, so only distance hides them.
            for (int i = 0; i < m_PowerupBlips.Count; i++)
            {
                Vector3 dis = m_Powerups[i].Position - m_Self.Position;
                Vector2 offset = new Vector2(dis.X, dis.Z);
                float magnitude = 6.0f * offset.Length() / 512.0f;
                if (magnitude > 6.0f)
                {
                    m_PowerupBlips[i].Visible = false;
                }
                else
                {
                    if (!m_PowerupBlips[i].Visible)
                    {
                        m_PowerupBlips[i].Visible = true;
                    }
                    offset.Normalize();
                    Vector2 front = new Vector2(m_Self.FrontDirection.X, m_Self.FrontDirection.Z);
                    front.Normalize();
                    float theta = (float)Math.Acos(MathHelper.Clamp(Vector2.Dot(front, offset), -1.0f, 1.0f));
                    if (Vector3.Cross(new Vector3(front, 0.0f), new Vector3(offset, 0.0f)).Z < 0.0f)
                    {
                        theta *= -1.0f;
                    }
                    Matrix rotZ = Matrix.CreateRotationZ(theta);
                    offset = Vector2.Transform(Vector2.UnitY, rotZ);
                    offset *= magnitude;
                    m_PowerupBlips[i].Center = m_Radar.Center + offset;
                }
            }
        }
        /// <summary>
        /// Takes every shape out of drawing but keeps the objects, so setting Visible to true can
        /// add them back.
        /// </summary>
        public void Clear()
        {
            m_Radar.RemoveFromAutoDrawSet();
            for (int i = 0; i < m_Blips.Count; i++)
            {
                m_Blips[i].RemoveFromAutoDrawSet();
            }
            for (int i = 0; i < m_PowerupBlips.Count; i++)
            {
                m_PowerupBlips[i].RemoveFromAutoDrawSet();
            }
        }
        /// <summary>
        /// After End the shapes and the own-player reference are null, so no other member should be
        /// called on this instance.
        /// </summary>
        public void End()
        {
            Clear();
            m_Radar = null;
            for (int i = 0; i < m_Blips.Count; i++)
            {
                m_Blips[i] = null;
            }
            for (int i = 0; i < m_PowerupBlips.Count; i++)
            {
                m_PowerupBlips[i] = null;
            }
            m_Powerups = null;
            m_Self = null;
        }
        /// <summary>
        /// Finds the player's slot in the shared list and removes the blip at that slot. The player
        /// list itself is not changed.
        /// </summary>
        public void RemoveFromRadar(Player player)
        {
            int index = m_Players.IndexOf(player);
            if (index < m_Blips.Count)
            {
                m_Blips[index].RemoveFromAutoDrawSet();
                m_Blips.RemoveAt(index);
            }
        }
        /// <summary>
        /// The setter acts only when the value changes, so repeated sets never add shapes to the
        /// auto-draw set twice.
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                if (m_Visible != value)
                {
                    m_Visible = value;
                    if (value)
                    {
                        m_Radar.AddToAutoDrawSet();
                        for (int i = 0; i < m_Blips.Count; i++)
                        {
                            m_Blips[i].AddToAutoDrawSet();
                        }
                        for (int i = 0; i < m_PowerupBlips.Count; i++)
                        {
                            m_PowerupBlips[i].AddToAutoDrawSet();
                        }
                    }
                    else
                    {
                        m_Radar.RemoveFromAutoDrawSet();
                        for (int i = 0; i < m_Blips.Count; i++)
                        {
                            m_Blips[i].RemoveFromAutoDrawSet();
                        }
                        for (int i = 0; i < m_PowerupBlips.Count; i++)
                        {
                            m_PowerupBlips[i].RemoveFromAutoDrawSet();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The blip starts at the powerup's world X/Z and is moved into the disc on the next
        /// Update.
        /// </summary>
        public void AddPowerup(Powerup p)
        {
            m_Powerups.Add(p);
            XNACS1Circle blip = new XNACS1Circle(new Vector2(p.Position.X, p.Position.Z), 0.25f);
            blip.Color = Color.CornflowerBlue;
            m_PowerupBlips.Add(blip);
        }
        /// <summary>
        /// An unknown powerup is ignored. Otherwise its blip leaves drawing, and both parallel
        /// lists drop the same index.
        /// </summary>
        public void RemovePowerup(Powerup p)
        {
            int index = m_Powerups.IndexOf(p);
            if (index != -1)
            {
                m_PowerupBlips[index].RemoveFromAutoDrawSet();
                m_PowerupBlips[index] = null;
                m_PowerupBlips.RemoveAt(index);
                m_Powerups[index] = null;
                m_Powerups.RemoveAt(index);
            }
        }
    }
}
