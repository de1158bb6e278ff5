using System.Collections.Generic;
using XNACS1Lib;

namespace CyteRix
{
    /// <summary>
    /// Buff that puts the ICE modifier on the holder's projectiles until its duration runs out.
    /// </summary>
    public class Buff_Ice : Buff
    {
        protected bool m_HasApplied;                    // has the buff been applied
        Projectile.MODIFIER m_Modifier;

        public Buff_Ice(Player target)
        {
            Initialize(target);
            m_CurrentType = BuffType.ICE;
            m_HasApplied = false;
            m_Modifier = Projectile.MODIFIER.ICE;
        }

        public override void Update()
        {
            // Adds the modifier once, on the first update, rather than in the constructor.
            if (!m_HasApplied)
            {
                m_HasApplied = true;
                m_Target.Modifiers.Add(m_Modifier);
            }

            // Remove runs when the count reaches 0, and the count then keeps dropping below zero
            // on later updates.
            if( m_CurrentDuration == 0 )
                Remove();

            --m_CurrentDuration;
        }


        /// <summary>
        /// Removes only the one copy of the modifier that Update added, so a second ice buff running
        /// at the same time keeps its own copy.
        /// </summary>
        public override void Remove()
        {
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
