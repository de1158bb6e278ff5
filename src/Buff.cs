/*
 * Timed effects on a player are built on this base. Initialize binds the target and starts the
 * countdown. Subclasses apply the effect in Update and undo it in Remove. End calls Remove only
 * when IsDone is still false, and IsDone is the flag Remove sets, so a buff that has already ended
 * through End or by expiring is not undone a second time.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNACS1Lib;
namespace CyteRix
{
    public abstract class Buff
    {
        #region Data Members
        protected int m_MaxDuration;

        public int Duration
        {
            get { return m_CurrentDuration; }
        }

        protected int m_CurrentDuration;

        protected bool m_IsDone;

        protected Player m_Target;

        public enum BuffType
        {
            ARMOR,
            CHORD,
            DOUBLEDAMAGE,
            FIRE,
            HOMING,
            ICE,
            INVISIBILITY,
            RAPIDFIRE,
            SPEED
        };

        public BuffType Type
        {
            get { return m_CurrentType; }
        }

        protected BuffType m_CurrentType;
        #endregion

        #region Properties
        public bool IsDone
        {
            get { return m_IsDone; }
            set { m_IsDone = value; }
        }
        #endregion

        #region Methods
        public virtual void Initialize(Player target)
        {
            m_IsDone = false;
            m_Target = target;
            // Every buff lasts 800 updates unless a subclass changes this after calling
            // Initialize.
            m_MaxDuration = 800;

            //Setting the base duration so that it is safe to call duration based on max duration
            m_CurrentDuration = m_MaxDuration;
        }

        public abstract void Update();
        public abstract void Remove();
        /// <summary>
        /// Subclasses that override End call this base version so the IsDone guard still applies.
        /// </summary>
        public virtual void End()
        {
            if (m_IsDone == false)
            {
                Remove();
            }
        }
        #endregion
    }
}
