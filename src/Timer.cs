/*
 * Counts down a textured on-screen timer. The constructor turns seconds into ticks at 40 per
 * second. Each Update shows the remaining whole seconds as m:ss and removes one tick, and TimeUp
 * turns true on the first Update after the count reaches zero.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    class Timer
    {
        #region Data Members
        private Vector2 m_Center;
        private XNACS1Rectangle m_Timer;
        private int m_Time;
        private bool m_TimeUp;
        #endregion

        #region Constructor
        public Timer(Vector2 center, int time)
        {
            // Stored in ticks: 90 seconds becomes 3600.
            m_Time = time*40;
            m_Center = center;
            m_TimeUp = false;
            
            m_Timer = new XNACS1Rectangle(m_Center, 6f, 3f); 
            m_Timer.Texture = "HUD/Timer";
        }
        #endregion

        #region Update Function
        public void Update()
        {

            if(m_Time > 0)
            {
                // The label shows whole seconds rounded down: 3599 ticks is 89 seconds, shown as
                // "1:29".
                m_Timer.Label = ToTimeString(m_Time/40);
                m_Time --;
            }
            else
            {
                m_TimeUp =  true;
            }

        }

        //used to convert a value in secends to a time string
        private string ToTimeString(int seconds)
        {
            int minutes = seconds/60;

            // The remainder gets a leading zero below 10: 65 seconds gives "1:05".
            return minutes.ToString() + ":" + ((seconds % 60)<10 ? "0":"") + (seconds%60).ToString();
        }
        #endregion

        #region Properties
        public bool TimeUp
        {
            get { return m_TimeUp; }
        }
        #endregion

        #region Clean up
        public void Clear()
        {
            m_Timer.RemoveFromAutoDrawSet();
        }

        public void End()
        {
            Clear();
            m_Timer = null;
        }
        #endregion

        /// <summary>
        /// Static, with the same format as ToTimeString, so callers can format seconds without a
        /// Timer.
        /// </summary>
        public static string ConvertToTime(int seconds)
        {
            int minutes = seconds / 60;

            return minutes.ToString() + ":" + ((seconds % 60) < 10 ? "0" : "") + (seconds % 60).ToString();
        }
    }
}
