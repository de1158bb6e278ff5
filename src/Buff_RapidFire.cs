/*
 * Trades damage for fire rate on a player for a span of updates. The first Update divides
 * ReloadTime by 4 and Damage by 2. When m_CurrentDuration reaches zero, Remove multiplies both
 * back and marks the buff done.
 */
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    public class Buff_RapidFire : Buff
    {
        protected bool m_HasApplied;

        float m_ReloadTimeDecrease;

        float m_DamageReduction;

        bool m_DidSomething;

        public Buff_RapidFire(Player target)
        {
            this.Initialize(target);
            m_CurrentType = BuffType.RAPIDFIRE;
            m_HasApplied = false;
            m_ReloadTimeDecrease = 4.0f; //4 times less reload time

            m_DamageReduction = 2.0f; //1/2 damage reduction
            m_DidSomething = false;
        }

        public override void Update()
        {
            if (!m_HasApplied)
            {
                m_Target.ReloadTime /= m_ReloadTimeDecrease;
                m_Target.Damage /= m_DamageReduction;
                m_DidSomething = true;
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
            // m_DidSomething is set together with m_HasApplied, so only a change that Update made
            // is reversed. A reload time of 20 and damage of 10 become 5 and 5, then 20 and 10
            // again.
            if (m_DidSomething)
            {
                m_Target.ReloadTime *= m_ReloadTimeDecrease;
                m_Target.Damage *= m_DamageReduction;
            }
            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }
    }
}
