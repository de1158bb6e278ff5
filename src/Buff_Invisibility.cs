/*
 * Hides a player's model: the first Update takes it out of the auto-draw set, and Remove puts it
 * back and marks the buff done.
 */
using XNACS1Lib;

namespace CyteRix
{
    public class Buff_Invisibility : Buff
    {
        protected bool m_HasApplied;

        public Buff_Invisibility(Player target)
        {
            Initialize(target);
            m_CurrentType = BuffType.INVISIBILITY;
            m_HasApplied = false;
        }

        public override void Update()
        {
            if (!m_HasApplied)
            {
                m_Target.PlayerModel.RemoveFromAutoDrawSet();
                m_HasApplied = true;
            }

            // The check comes before the decrement, so a duration of 3 is seen as 3, 2, 1, 0 and
            // Remove runs on the fourth Update.
            if (m_CurrentDuration == 0)
                Remove();

            m_CurrentDuration--;
        }

        public override void Remove()
        {
            if (m_HasApplied)
            {
                m_Target.PlayerModel.AddToAutoDrawSet();
            }
            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }
    }
}
