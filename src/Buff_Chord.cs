/*
 * Changes a player's shooting for a span of updates. On the first Update it adds 9 to
 * AmountToShoot, doubles ReloadTime and divides Damage by 3. When the m_CurrentDuration countdown
 * reaches zero, Remove reverses those three changes and marks the buff done.
 */
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    public class Buff_Chord : Buff
    {
        protected bool m_HasApplied;

        int m_AmountIncrease, m_ReloadDecrease;
        
        float m_DamageDecrease;

        public Buff_Chord(Player target)
        {
            this.Initialize(target);
            m_CurrentType = BuffType.CHORD;
            m_HasApplied = false;
            m_AmountIncrease = 9;

            m_ReloadDecrease = 2;

            m_DamageDecrease = 3.0f;
        }

        public override void Update()
        {
            if (!m_HasApplied)
            {
                m_Target.AmountToShoot += this.m_AmountIncrease;
                m_Target.ReloadTime *= m_ReloadDecrease;
                m_Target.Damage /= m_DamageDecrease;        
                m_HasApplied = true;
            }
            // The check comes before the decrement, so Remove runs on the update that finds the
            // counter at 0, and later updates see -1 and skip it. A counter of 3 gives three
            // updates with the change applied, and the fourth update removes it.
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
                m_Target.AmountToShoot -= m_AmountIncrease;
                m_Target.ReloadTime /= m_ReloadDecrease;
                m_Target.Damage *= m_DamageDecrease;
            }
            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }
    }
}
