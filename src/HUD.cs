/*
 * Builds and runs the on-screen overlay for one player. The constructor places each widget
 * relative to the HUD rectangle given by its bottom-left and top-right corners. Update then passes
 * the player's current health and lives to the widgets every frame. The radar is created on the
 * first Update rather than up front, so every method that touches it checks for null. Visible
 * sends one flag down to the widgets, and End runs each widget's own End through Clear before
 * dropping the references. The remaining public methods forward game events (messages, buffs,
 * respawn countdown, powerups, hit directions) to the matching widget.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
  public class Hud
  {
        #region Data members
        /// <summary>
        /// Corners of the HUD area in world units; every widget position below is an offset from
        /// one of them.
        /// </summary>
        Vector2 m_BottomLeft;
        Vector2 m_TopRight;

        HealthBar m_HealthBar;
        Radar m_Radar;
        Retical m_Reticle;
        MessageDisplayer m_MessageDisplayer;
        PowerupDisplayer m_PowerupDisplayer;
        LivesIcon m_LivesIcon;
        RespawnDisplayer m_RespawnDisplayer;

        int m_Lives;
        bool m_Visible;
        HitNotifier m_HitNotifier;

        /// <summary>
        /// Derived once in the constructor as top-right minus bottom-left; later changes to the
        /// corners would not update these.
        /// </summary>
        float m_Width;
        float m_Height;
        /// <summary>
        /// Handed to the radar only when it is built on the first Update.
        /// </summary>
        List<Player> m_Players;
        Player m_Self;
        #endregion

        #region Constructor
        /// <summary>
        /// Example: bottomLeft (0,0) and topRight (100,60) give width 100 and height 60. The
        /// reticle lands at (50,30), the lives icon at (96,56), the message displayer at (25,2),
        /// and the health bar at (2,57.5).
        /// </summary>
        public Hud(Vector2 bottomLeft, Vector2 topRight,List<Player> players, Player self)
        {
            m_BottomLeft = bottomLeft;
            m_TopRight = topRight;
            m_Width = topRight.X - bottomLeft.X;
            m_Height = topRight.Y - bottomLeft.Y;
            
            m_Players = players;
            m_Self = self;
            // Lives are read once here only to seed the icon; Update reads m_Self.Lives afresh
            // each frame.
            m_Lives = m_Self.Lives;

            // Health is cast to int, so a fractional value such as 37.9 is shown as 37.
            m_HealthBar = new HealthBar(new Vector2(m_BottomLeft.X + 2f, m_TopRight.Y - 2.5f), (int)m_Self.Health);
            m_Reticle = new Retical(m_BottomLeft + new Vector2(m_Width / 2, m_Height / 2));
            // Placed to the right of the health bar using its Center and Width, so the health bar
            // must be constructed first.
            m_PowerupDisplayer = new PowerupDisplayer(m_HealthBar.Center + new Vector2(m_HealthBar.Width + 2.5f, 0));
            m_LivesIcon = new LivesIcon(m_TopRight + new Vector2(-4f, -4f), m_Lives);
            m_MessageDisplayer = new MessageDisplayer(m_BottomLeft + new Vector2(25f, 2f));
            // The respawn and hit displays are centred on the HUD and sized to cover all of it.
            m_RespawnDisplayer = new RespawnDisplayer((m_BottomLeft + m_TopRight )/2, new Vector2(m_Width,m_Height));
            m_HitNotifier = new HitNotifier((m_BottomLeft + m_TopRight) / 2, new Vector2(m_Width, m_Height));
        
            // Starting true matches the widgets as built, so the Visible setter only has to react
            // to real changes.
            m_Visible=true;
        }

        #endregion

        #region Update Function
        public void Update()
        {
            // The radar is built on the first Update rather than in the constructor, so it is null
            // until then; calls before it pass it by, and it starts as visible as the HUD.
            if (m_Radar == null)
            {
                m_Radar = new Radar(m_BottomLeft + new Vector2(6f, 6f), m_Players, m_Self);
                m_Radar.Visible = m_Visible;
            }
            else
            {
                m_Radar.Update();
            }

            // Health is truncated to int again each frame, as in the constructor.
            m_HealthBar.Update((int)m_Self.Health);
            m_PowerupDisplayer.Update();
            m_LivesIcon.Update(m_Self.Lives);
            m_MessageDisplayer.Update();
            m_RespawnDisplayer.Update();
            m_HitNotifier.Update();
        }
        #endregion

        #region Properties
        public HealthBar HealthBar
        {
            get
            {
                return m_HealthBar;
            }
        }

        /// <summary>
        /// The setter only replaces this field. Once the radar exists, this class does not pass a
        /// newly set list to it.
        /// </summary>
        public List<Player> Players
        {
            get
            {
                return m_Players;
            }
            set
            {
                m_Players = value;
            }
        }
        public LivesIcon Icon
        {
            get { return m_LivesIcon; }
        }

        #endregion
        #region Operations

        /// <summary>
        /// The radar may still be null here if Update never ran.
        /// </summary>
        private void Clear()
        {
          m_HealthBar.End();
          m_LivesIcon.End();
          m_PowerupDisplayer.End();
          if (m_Radar != null)
          {
            m_Radar.End();
          }
          m_Reticle.End();
          m_MessageDisplayer.End();
          m_RespawnDisplayer.End();
          m_HitNotifier.End();
        }

        //use to Remove player with quit from radar
        public void RemoveFromRadar(Player player)
        {
          if (m_Radar != null)
          {
            m_Radar.RemoveFromRadar(player);
          }
        }

        public bool Visible
        {
          get { return m_Visible; }
          set
          {
            // Setting the current value again does nothing. A radar built later takes m_Visible
            // when it is created in Update.
            if (m_Visible != value)
            {
              m_Visible = value;

              if (value == true)
              {
                m_HealthBar.Visible = true;
                if (m_Radar != null)
                {
                  m_Radar.Visible = true;
                }
                m_Reticle.Visible = true;
                m_MessageDisplayer.Visible = true;
                m_PowerupDisplayer.Visible = true;
                m_LivesIcon.Visible = true;
                m_HitNotifier.Visible = true;
              }
              else
              {
                m_HealthBar.Visible = false;
                if (m_Radar != null)
                {
                  m_Radar.Visible = false;
                }
                m_Reticle.Visible = false;
                m_MessageDisplayer.Visible = false;
                m_PowerupDisplayer.Visible = false;
                m_LivesIcon.Visible = false;
                m_HitNotifier.Visible = false;
              }
            }
          }
        }

        /// <summary>
        /// Clear runs first, while the widget references are still valid, so each widget can tear
        /// down its own drawing before the fields are nulled.
        /// </summary>
        public void End()
        {
          Clear();
          m_HealthBar = null;
          m_LivesIcon = null;
          m_PowerupDisplayer = null;
          m_Radar = null;
          m_Reticle = null;
          m_MessageDisplayer = null;
          m_HitNotifier = null;
        }
        /// <summary>
        /// Internal, so only code in this assembly can push text to the message area.
        /// </summary>
        internal void DisplayMessage(string message)
        {
          m_MessageDisplayer.AddNewMessage(message);
        }
        //adds an icon when a user receives a buff
        public void AddIcon(Buff buff)
        {
          m_PowerupDisplayer.AddIcon(buff);
        }
        //displays respawn message upon death
        public void DisplayRespawn(int time)
        {
          m_RespawnDisplayer.Display(time);
        }

        //adds powerup to the radar
        public void AddPowerup(Powerup p)
        {
          // Before the first Update there is no radar, so a powerup passed in then is not recorded
          // anywhere.
          if (m_Radar != null)
          {
            m_Radar.AddPowerup(p);
          }
        }
        //removes a pu from the radar
        public void RemovePowerupFromRadar(Powerup p)
        {
          if (m_Radar != null)
          {
            m_Radar.RemovePowerup(p);
          }
        }
        //removes all icons to power ups upon death
        public void RemoveAllPowerupIcons()
        {
          m_PowerupDisplayer.RemoveAllIcons();

        }
        //display hit when a laser hits the player
        public void DisplayHit(HitNotifier.DIRECTIONS hitDir)
        {
          // Projectile.Collide calls this twice per hit on a non-NPC player: once with TOP or
          // BOTTOM, and once with LEFT or RIGHT.
          m_HitNotifier.Display(hitDir);
        }

        #endregion
    }
}
