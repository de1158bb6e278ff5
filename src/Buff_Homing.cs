/*
 * Strengthens a player's projectile homing while the buff lasts. The first Update adds 30 to
 * HomingRadius and multiplies HomingRate by 5, then each Update counts m_CurrentDuration down. At
 * zero, Remove subtracts and divides by the same amounts and marks the buff done.
 */
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    public class Buff_Homing : Buff
    {
        protected bool m_HasApplied;

        float m_HomingRadiusIncrease;

        float m_HomingRateIncrease;

        public Buff_Homing(Player target)
        {
            this.Initialize(target);
            m_CurrentType = BuffType.HOMING;
            // The countdown starts from m_MaxDuration. m_HasApplied keeps the bool default of
            // false, so the first Update applies the change.
            m_CurrentDuration = m_MaxDuration;
           
            m_HomingRadiusIncrease = 30.0f;

            m_HomingRateIncrease= 5.0f;
        }

        public override void Update()
        {
            if (!m_HasApplied)
            {
                m_Target.HomingRadius += m_HomingRadiusIncrease;
                m_Target.HomingRate *= m_HomingRateIncrease;
               
                m_HasApplied = true;
            }
            if (m_CurrentDuration == 0)
            {
                this.Remove();
            }
            this.m_CurrentDuration--;

        }

        public override void Remove()
        {
            // Only a change that Update applied is undone; a buff ended before its first Update
            // leaves the player as it is.
            if (m_HasApplied)
            {
                m_Target.HomingRadius -= m_HomingRadiusIncrease;
                m_Target.HomingRate /= m_HomingRateIncrease;
            }
            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }
    }
}
