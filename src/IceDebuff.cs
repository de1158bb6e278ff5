/*
 * Freezes a target player for 80 updates. The first Update halves the target's acceleration and
 * top speed, and every Update tints the model cadet blue. Remove puts back the tint saved at
 * construction and doubles the speeds back.
 */
using Microsoft.Xna.Framework;


namespace CyteRix
{
    public class IceDebuff : Debuff
    {
        protected bool m_HasApplied;
        Color m_OriginalColor;

        public IceDebuff(Player target, Player owner)
        {
            Initialize(target, owner);
            m_MaxDuration = 80;
            m_CurrentType = DebuffType.FREEZE;
            m_CurrentDuration = m_MaxDuration;
            m_HasApplied = false;
            // The tint is saved before Update first recolors the model, so Remove can restore it.
            m_OriginalColor = m_Target.PlayerModel.Tint;
            
        }

        public override void Update()
        {
            if (!m_HasApplied)
            {
                m_Target.Acceleration /= 2;
                m_Target.MaxSpeed /= 2;
                m_HasApplied = true;
            }
            // The count goes down before the check, so Remove runs on the 80th update: 80 becomes
            // 79 on the first call and reaches 0 on the 80th.
            --m_CurrentDuration;
            m_Target.PlayerModel.Tint = Color.CadetBlue;
            if (m_CurrentDuration == 0) Remove();
        }

        public override void Remove()
        {
            m_Target.PlayerModel.Tint = m_OriginalColor;
            // Only a slow that Update applied is undone; a debuff removed before its first Update
            // leaves the speed as it is.
            if (m_HasApplied)
            {
                m_Target.Acceleration *= 2;
                m_Target.MaxSpeed *= 2;
            }
            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }

    }
}
