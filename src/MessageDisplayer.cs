/*
 * Shows short text messages in a stack of four label rectangles, each message lasting a fixed
 * number of updates. AddNewMessage appends a message with a time of 100. Update counts down the
 * times of the first four messages, drops a message together with its time once it reaches zero,
 * and writes the first four messages into the rectangles. End takes the rectangles off the screen
 * and drops them, so no member may be used after End.
 */
using System;
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    /// <summary>
    /// Message displayer shows at most 4 messages at a time
    /// </summary>
    public class MessageDisplayer
    {
        const int DEFAULT_MSG_TIME = 100;
        const int NUM_RECTANGLES = 4;

        private List<string> m_Messages;

        private List<int> m_Times;

        private XNACS1Rectangle[] m_Rectangles = new XNACS1Rectangle[NUM_RECTANGLES];

        private bool m_Visible;

        public MessageDisplayer(Vector2 center)
        {   
            // m_Messages and m_Times are kept in step, with a message and its time at the same
            // index.
            m_Times = new List<int>(NUM_RECTANGLES);
            m_Messages = new List<string>(NUM_RECTANGLES);
            for (int i = 0; i < NUM_RECTANGLES; i++)
            {
                
                // Rectangles stack upward 1.5 apart, the first at the center.
                m_Rectangles[i] = new XNACS1Rectangle(center + new Vector2(0, 1.5f*i), 15.0f, 3.0f);
                m_Rectangles[i].Color = Color.Transparent;
                m_Rectangles[i].LabelColor = Color.White;
                m_Rectangles[i].Label = "";
                
            }
            m_Visible = true;

        }

        public void Update()
        {
            //first decrement the time on each message that was added
            for (int i = 0; i < NUM_RECTANGLES && i < m_Times.Count; i++)
            {
                if ((m_Times[i] = m_Times[i] - 1) <= 0)
                {
                    //RESET TIME WILL KILL THE MESSAGE
                    m_Times.RemoveAt(i);
                    m_Messages.RemoveAt(i);
                }
            }

            //update all the rectangles
            for (int i = 0; i < NUM_RECTANGLES; i++)
            {
                // A null message and an empty slot both show as an empty label.
                if (i < m_Messages.Count && m_Messages[i] != null)
                {
                    m_Rectangles[i].Label = m_Messages[i];
                }
                else
                {
                    m_Rectangles[i].Label = "";
                }
            }
        }

        /// <summary>
        /// Controls the visibility of the uncleared messages
        /// </summary>
        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if (m_Visible != value)
                {
                    m_Visible = value;
                    // Hiding only stops drawing; Update still runs the timers, so messages can
                    // expire while hidden.
                    if (value)
                    {
                        for (int i = 0; i < NUM_RECTANGLES; i++)
                        {
                            m_Rectangles[i].AddToAutoDrawSet();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < NUM_RECTANGLES; i++)
                        {
                            m_Rectangles[i].RemoveFromAutoDrawSet();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Adds a new message. Messages beyond the displayed max wait until older ones expire
        /// </summary>
        /// <param name="message"></param>
        public void AddNewMessage(String message)
        {
            m_Messages.Add(message);
            m_Times.Add(DEFAULT_MSG_TIME); //default time
            
        }

        public void End()
        {
            this.Clear();
        }

        private void Clear()
        {
            for (int i = 0; i < NUM_RECTANGLES; i++)
            {
                m_Rectangles[i].RemoveFromAutoDrawSet();
                m_Rectangles[i] = null;
            }
            m_Rectangles = null;
        }
    }
}
