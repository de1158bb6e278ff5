/*
 * Doubles the target player's armor while the buff lasts. The first Update multiplies armor once,
 * and later Updates only count down. Remove divides by the same factor and marks the buff done.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
namespace CyteRix
{
    public class Buff_Armor : Buff
    {
        protected bool m_HasApplied;
        float m_ArmorIncrease;

        public Buff_Armor(Player target)
        {
            Initialize(target);
            m_CurrentType = BuffType.ARMOR;

            m_HasApplied = false;
            m_ArmorIncrease = 2.0f;
        }

        public override void Update()
        {
            if (m_HasApplied == false)
            {
                m_Target.Armor *= m_ArmorIncrease;
                m_HasApplied = true;
            }

            // With a starting duration of 800, this check sees zero on the 801st Update, after 800
            // decrements.
            if (m_CurrentDuration == 0)
            {
                Remove();
            }

            m_CurrentDuration--;
        }

        public override void Remove()
        {
            // Only a change that Update applied is undone; a buff ended before its first Update
            // leaves the player as it is.
            if (m_HasApplied)
            {
                m_Target.Armor /= m_ArmorIncrease;
            }
            m_IsDone = true;
        }

        /// <summary>
        /// Remove sets IsDone, so ending a buff that already expired does not divide the armor a
        /// second time.
        /// </summary>
        public override void End()
        {
            base.End();
        }
    }
}
