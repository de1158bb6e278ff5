/*
 * Temporarily doubles a player's top speed and acceleration: the first Update multiplies both by
 * 2, each Update counts the duration down, and Remove divides the boost back out and marks the
 * buff done.
 */
namespace CyteRix
{
    public class Buff_Speed : Buff
    {
        protected bool m_HasApplied;
        float m_SpeedIncrease;
        float m_AccelerationIncrease;
        
        public Buff_Speed(Player target)
        {
            Initialize(target);
            m_CurrentType = Buff.BuffType.SPEED;

            // Adjustments
            m_SpeedIncrease = 2f;
            m_AccelerationIncrease = 2f;
            m_HasApplied = false;
        }

        public override void Update()
        {
            if( !m_HasApplied )
            {
                m_Target.MaxSpeed *= m_SpeedIncrease;
                m_Target.Acceleration *= m_AccelerationIncrease;
                m_HasApplied = true;
            }

            // A duration of N at the first Update removes the buff on call N+1, because the
            // decrement runs after this check; e.g. a MaxSpeed of 10 becomes 20, then returns to
            // 10.
            if (m_CurrentDuration == 0)
            {   
                Remove();
            }
            
            m_CurrentDuration--;
        }

        public override void Remove()
        {
            if (m_HasApplied)
            {
                m_Target.MaxSpeed /= m_SpeedIncrease;
                m_Target.Acceleration /= m_AccelerationIncrease;
            }
            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }
    }
}
