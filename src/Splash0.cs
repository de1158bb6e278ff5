/*
 * Plays the intro splash as a state machine that advances one step per Update. Title mask pieces
 * pop in at random, a swoosh image brightens, four letter layers appear one at a time, the screen
 * fades to black, and a presents image fades in and out before End is called. Initialize creates
 * every full-screen rectangle and takes it off the draw set, and each state adds back the ones it
 * needs. m_Tick is a delay counter shared by the states and reset to 0 when leaving each of the
 * first three. End removes every rectangle from drawing and drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;


namespace CyteRix
{
  class Splash0 : Screen
  {
    #region Data Memebers
    //containes list of individual letters, each with seprate probabilities of surfacing
    private float m_PieceProbability = 0.025f;
    /// <summary>
    /// m_PieceIndicesLeft holds the indices of pieces not yet shown. Each pick removes its index,
    /// so no piece is shown twice, and the list is empty after all 30.
    /// </summary>
    private const int NUM_PIECES = 30;
    private List<XNACS1Rectangle> m_Pieces = new List<XNACS1Rectangle>(NUM_PIECES);
    //containes order of indices from m_Pieces
    private List<int> m_PieceIndicesLeft = new List<int>(NUM_PIECES);

    private const int NUM_TITLE_PIECES = 4;
    private XNACS1Rectangle[] m_TitlePieces = new XNACS1Rectangle[NUM_TITLE_PIECES];

    private XNACS1Rectangle m_BlackFade;
    private float m_FadeTransparency;

    private XNACS1Rectangle m_Presents;
    private float m_PresentsTransparency;

    enum STATE
    {
      PIECES, SWOOSH, TITLE, FADEOUT, PRESENTS_IN, PRESENTS_OUT
    };

    private STATE m_CurrentState;

    /// <summary>
    /// Shared wait counter; each state that uses it counts up and resets it before handing off.
    /// </summary>
    private int m_Tick;
    private int m_PieceCount;

    //Swoosh
    private XNACS1Rectangle m_Swoosh;
    /// <summary>
    /// Starts at 0 and drives the swoosh tint up to full.
    /// </summary>
    private float m_SwooshValue;
    private bool m_PlaySwoosh;

    //Title
    private int m_TitlePieceCount;

    //Presents in fade
    private bool m_PlayPresents;

    #endregion

    #region Virtual Methods
    public override void Initialize()
    {
      base.Initialize();

      //add all the titler letters in their correct postion
      for (int i = 0; i < NUM_PIECES; i++)  
      {
        // Builds a two-digit suffix: i = 7 gives "07" and i = 23 gives "23", so the textures run
        // Splash0_Mask00 to Splash0_Mask29.
        int first = i / 10;

        string suffix = first.ToString() + (i % 10).ToString();

        // Every piece covers the whole world, so the pieces stack as full-screen overlays.
        XNACS1Rectangle newPiece = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 2),XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y, "Splash0/Splash0_Mask" + suffix);
        newPiece.RemoveFromAutoDrawSet();
        m_Pieces.Add(newPiece);
        m_PieceIndicesLeft.Add(i);
      }

      #region swoosh
      //add swoosh
      m_Swoosh = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 2), XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y, "Splash0/Splash0_Swoosh");
      // An all-zero tint starts the swoosh texture invisible; the SWOOSH state raises it.
      m_Swoosh.TextureTintColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
      m_Swoosh.RemoveFromAutoDrawSet();
      m_PlaySwoosh = false;

      #endregion

      #region refined letters
      //add refined letters
      for (int i = 0; i < NUM_TITLE_PIECES; i++)
      {
        XNACS1Rectangle newPiece = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 2), XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y, "Splash0/Splash0_Letters" + i);
        newPiece.RemoveFromAutoDrawSet();
        m_TitlePieces[i] = newPiece;
      }
      #endregion
    
      #region fade and Present img
      //fade
      m_BlackFade = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 2), XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y);
      m_BlackFade.RemoveFromAutoDrawSet();
      // Plain black at zero alpha; FADEOUT raises the alpha to darken the screen.
      m_BlackFade.Color = new Color(0.0f, 0.0f, 0.0f, 0.0f);

      //presents
      m_Presents = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, XNACS1Base.World.WorldDimension.Y / 2), 70, 20, "Splash0/Splash0_Presents");
      // Starts black so PRESENTS_IN can brighten it from nothing.
      m_Presents.TextureTintColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
      m_Presents.RemoveFromAutoDrawSet();
      m_PlayPresents = false;
      #endregion
    }

    public override void Update()
    {
      // Once m_IsDone is set, Update does nothing.
      if (!m_IsDone)
      {
        switch (m_CurrentState)
        {
          default:
            break;
          case STATE.PIECES:
            if (m_PieceCount < NUM_PIECES)
            {
              float prob = XNACS1Base.RandomFloat(0, 1);
              // For the first piece the draw comes from [0, 10p] instead of [0, 1], so the chance
              // per update is 1 in 10 rather than p. With p at 0.025 that is 10% against 2.5%, so
              // the sequence starts sooner.
              if (m_PieceCount == 0)
                prob = XNACS1Base.RandomFloat(0, 10*m_PieceProbability);
              
              if (prob <= m_PieceProbability)
              {
                // Picks a random piece among those left.
                int index = XNACS1Base.RandomInt(0, m_PieceIndicesLeft.Count);
                m_Pieces[m_PieceIndicesLeft[index]].AddToAutoDrawSet();
                m_PieceIndicesLeft.RemoveAt(index);
                m_PieceCount++;
                // The same ping cue at one of five volumes, from 0.2 to 0.7.
                int choose = XNACS1Base.RandomInt(0, 5);
                switch (choose)
                {
                  case 0:
                    XNACS1Base.PlayACue("Menu/Ping1", 0.2f);
                    break;
                  case 1:
                    XNACS1Base.PlayACue("Menu/Ping1", 0.3f);
                    break;
                  case 2:
                    XNACS1Base.PlayACue("Menu/Ping1", 0.4f);
                    break;
                  case 3:
                    XNACS1Base.PlayACue("Menu/Ping1", 0.6f);
                    break;
                  case 4:
                    XNACS1Base.PlayACue("Menu/Ping1", 0.7f);
                    break;
                }
                // Each shown piece raises the chance by 0.005, and every update in this state adds
                // 0.0001 more, so later pieces come faster.
                m_PieceProbability += 0.005f;
              }
              m_PieceProbability += 0.0001f;
            }
            else
            {
              // After all 30 pieces the state waits 20 updates before the swoosh.
              m_Tick++;
              if (m_Tick >= 20)
              {
                m_Tick = 0;
                m_CurrentState = STATE.SWOOSH;
                m_Swoosh.AddToAutoDrawSet();
              }
            }
            break;
          case STATE.SWOOSH:
            // The tint rises by 0.05 per update, reaching 1 after about 20 updates. m_PlaySwoosh
            // makes the sound play only on the first step.
            if (m_SwooshValue < 1.0f)
            {
              m_Swoosh.TextureTintColor = new Color(m_SwooshValue, m_SwooshValue, m_SwooshValue, m_SwooshValue);
              m_SwooshValue += 0.05f;
              if (!m_PlaySwoosh)
              {
                XNACS1Base.PlayACue("SFX/Warp1",0.7f);
                m_PlaySwoosh = true;
              }
            }
            else
            {
              m_Tick++;
              if (m_Tick >= 20)
              {
                m_Tick = 0;
                m_CurrentState = STATE.TITLE;
              }
            }
            break;
          case STATE.TITLE:
            if (m_TitlePieceCount < NUM_TITLE_PIECES)
            {
              // m_Tick starts at 0, so the letters appear at ticks 0, 20, 40 and 60. m_Tick is
              // reset to 0 right after the fourth so the following wait starts fresh.
              if (m_Tick % 20 == 0)
              {
                m_TitlePieces[m_TitlePieceCount].AddToAutoDrawSet();
                m_TitlePieceCount++;
                XNACS1Base.PlayACue("Menu/Tink1",0.5f);
              }
              m_Tick++;
              if (m_TitlePieceCount == NUM_TITLE_PIECES)
                m_Tick = 0;
            }
            else
            {
              // The check comes before the increment, so the fade starts on the 22nd update after
              // the last letter (ticks 0 to 21).
              if (m_Tick > 20)
              {
                m_BlackFade.AddToAutoDrawSet();
                m_CurrentState = STATE.FADEOUT;
                m_Tick = 0;
              }
              m_Tick++;
            }
            break;
          case STATE.FADEOUT:
            // The alpha rises by 0.01 per update, so the fade takes about 100 updates. The last
            // value applied is just under 1, and the black overlay stays drawn.
            m_BlackFade.Color = new Color(0.0f, 0.0f, 0.0f, m_FadeTransparency);
            m_FadeTransparency += 0.01f;
            if (m_FadeTransparency >= 1.0f)
            {
              m_CurrentState = STATE.PRESENTS_IN;
              m_Presents.AddToAutoDrawSet();
            }
            break;
          case STATE.PRESENTS_IN:
            if (!m_PlayPresents)
            {
              XNACS1Base.PlayACue("SFX/tympaniroll", 0.5f);
              XNACS1Base.PlayACue("SFX/wind1", 0.2f);
              m_PlayPresents = true;
            }
            // The three-argument Color is opaque, so this fades the image from black to full
            // brightness: 0.02 per update, about 50 updates in. PRESENTS_OUT then takes about 100
            // updates at 0.01.
            m_Presents.TextureTintColor = new Color(m_PresentsTransparency, m_PresentsTransparency, m_PresentsTransparency);
            m_PresentsTransparency += 0.02f;
            if (m_PresentsTransparency >= 1.0f)
            {
              m_CurrentState = STATE.PRESENTS_OUT;
            }
            break;
          case STATE.PRESENTS_OUT:
            m_Presents.TextureTintColor = new Color(m_PresentsTransparency, m_PresentsTransparency, m_PresentsTransparency);
            m_PresentsTransparency -= 0.01f;
            if (m_PresentsTransparency <= 0.0f)
            {
              // End is called from within Update once the image is back to black.
              End();
            }
            break;
        }
      }
    }

    /// <summary>
    /// Every rectangle made in Initialize is removed from drawing here whether or not it was ever
    /// shown.
    /// </summary>
    public override void End()
    {
      base.End();

      for (int i = 0; i < NUM_PIECES; i++)
      {
        m_Pieces[i].RemoveFromAutoDrawSet();
      }
      m_Pieces = null;

      m_Swoosh.RemoveFromAutoDrawSet();
      m_Swoosh = null;
      for (int i = 0; i < NUM_TITLE_PIECES; i++)
      {
        m_TitlePieces[i].RemoveFromAutoDrawSet();
        m_TitlePieces[i] = null;
      }
      m_TitlePieces = null;

      m_BlackFade.RemoveFromAutoDrawSet();
      m_BlackFade = null;
      m_Presents.RemoveFromAutoDrawSet();
      m_Presents = null;
    }
    #endregion
  }
}
