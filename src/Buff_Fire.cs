using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    public class Buff_Fire : Buff
    {
        protected bool m_HasApplied;

        Projectile.MODIFIER m_Modifier;

        public Buff_Fire(Player target)
        {
            this.Initialize(target);
            m_CurrentType = BuffType.FIRE;
            m_HasApplied = false;
            m_Modifier = Projectile.MODIFIER.FIRE;
        }

        public override void Update()
        {
            if (!m_HasApplied)
            {
                //add it to the modifiers!
                m_HasApplied = true;
                // Adds one modifier entry; Remove takes out one matching entry, so stacked fire
                // buffs each hold their own copy.
                m_Target.Modifiers.Add(m_Modifier);
            }
            // As with the other buffs, the duration is checked before it is decremented, so Remove
            // runs once when the count reaches zero.
            if (m_CurrentDuration == 0)
            {
                this.Remove();
            }
            this.m_CurrentDuration--;

        }

        public override void Remove()
        {
            // Only a change that Update applied is undone; a buff ended before its first Update
            // leaves another fire buff's entry in place.
            if (m_HasApplied)
            {
                m_Target.Modifiers.Remove(m_Modifier);
            }
            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }
    }
}
