/*
 * Timed status effects that one player puts on another. Debuff holds the target, the owner who is
 * credited with a kill, the effect type and a done flag. Each subclass counts frames down in
 * Update, which the target's HandleDebuff calls once per frame, and calls Remove when its time
 * runs out. End calls Remove only for a debuff that is not yet done, so a debuff cut short still
 * undoes its effect and an expired one is not removed twice. FireDebuff is the burn: it drains
 * health on a fixed beat, tints the model and restores the tint when removed.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;


namespace CyteRix
{
    abstract public class Debuff
    {
        public enum DebuffType { FREEZE, BURN }

        /// <summary>
        /// Length of the effect in frames. A subclass sets it and starts m_CurrentDuration from it.
        /// </summary>
        protected int m_MaxDuration;
        protected Boolean m_IsDone;
        protected int m_CurrentDuration;
        protected Player m_Target;
        protected DebuffType m_CurrentType;
        /// <summary>
        /// The player credited through HandleDeath when the effect kills m_Target.
        /// </summary>
        protected Player m_Owner;
        #region Helper Functions

        public DebuffType Type
        {
            get { return m_CurrentType; }
        }
        public Boolean IsDone
        {
            get { return m_IsDone; }
            set { m_IsDone = value; }
        }

        #endregion

        abstract public void Update();

        /// <summary>
        /// Subclass constructors call this first, because they read m_Target as soon as it returns.
        /// </summary>
        public virtual void Initialize(Player target, Player owner)
        {
            m_IsDone = false;
            m_Target = target;
            m_Owner = owner;
        }

        /// <summary>
        /// Ends the current instance of the debuff
        /// </summary>
        public virtual void End()
        {
            if (!m_IsDone)
            {
                Remove();
            }
        }

        /// <summary>
        /// Removes the debuff from the player
        /// </summary>
        abstract public void Remove();
    }
    public class FireDebuff : Debuff
    {
        private Color m_OriginalColor;

        /// <summary>
        /// Frames run from 360 down to 0, so a burn lasts 360 target updates unless it is ended
        /// early.
        /// </summary>
        public FireDebuff(Player target, Player owner)
        {
            base.Initialize(target, owner);
            m_CurrentType = DebuffType.BURN;
            m_MaxDuration = 360;
            m_CurrentDuration = m_MaxDuration;
            // Read after Initialize has set m_Target. Remove puts this tint back.
            m_OriginalColor = m_Target.PlayerModel.Tint;
        }
        public override void Update()
        {
            // The countdown starts at 360, a multiple of 40, so the first hit lands on the first
            // frame and the rest follow every 40 frames: at 360, 320 and so on down to 40, nine
            // hits of 0.25. A target that has died or is out of lives takes no tick damage.
            if (m_CurrentDuration % 40 == 0 && !m_Target.Died && m_Target.Alive)
            {
                m_Target.Health -= 0.25f;

                if (m_Target.Health <= 0.0f)
                {
                    m_Target.HandleDeath(m_Owner);
                }
            }
            m_Target.PlayerModel.Tint = Color.Firebrick;
            m_CurrentDuration--;
            // Remove runs on the frame the count reaches 0 and sets IsDone, so the owner's
            // HandleDebuff then drops this debuff.
            if (m_CurrentDuration == 0)
            {
                Remove();
            }
        }

        public override void Remove()
        {
            m_Target.PlayerModel.Tint = m_OriginalColor;
            // Expiring costs one more 0.25, so a full burn takes 2.5 health in all, and this hit
            // can kill as the ticks do.
            m_Target.Health -= 0.25f;
            if (m_Target.Health <= 0.0f && !m_Target.Died && m_Target.Alive)
            {
                m_Target.HandleDeath(m_Owner);
            }

            m_IsDone = true;
        }

        public override void End()
        {
            base.End();
        }
    }
}
