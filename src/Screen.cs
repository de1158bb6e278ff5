/*
 * Base for screens: a done flag that Initialize clears and End sets, plus an abstract Update for
 * subclasses.
 */
namespace CyteRix
{
    public abstract class Screen
    {
        protected bool m_IsDone;
        public abstract void Update();
        public bool IsDone
        {
            get { return m_IsDone; }
            set { m_IsDone = value; }
        }

        public virtual void Initialize()
        {
            m_IsDone = false;
        }

        public virtual void End()
        {
            m_IsDone = true;
        }
    }
}
