/*
 * One row of a score table: three 15-by-6 boxes for a name, a score and a Deafs count, laid side
 * by side from the given center. The score and count are copied from the player when the row is
 * built, so later changes to the player don't show; End takes the boxes off screen and drops the
 * player reference.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;
using Microsoft.Xna.Framework.Input;

namespace CyteRix
{
    class EndMatchTableEntry
    {
        Player m_Player;
        XNACS1Rectangle m_PlayerNameBox;
        XNACS1Rectangle m_ScoreBox;

        string m_PlayerName;
        int m_Score;

        XNACS1Rectangle m_DeafsBox;

        int m_Deafs;

        Vector2 m_Center;

        public float Bottom
        {
            // The lower edge lies half the box height below the center.
            get { return m_PlayerNameBox.CenterY - m_PlayerNameBox.Height / 2; }
        }

        public EndMatchTableEntry(Vector2 center, Player player, string playerName)
        {
            m_Center = center;
            m_Player = player;
            m_PlayerNameBox = new XNACS1Rectangle(m_Center, 15, 6);

            // Centers 15 apart match the 15-unit width, so the boxes touch edge to edge; a row
            // centered at (16, y) has boxes at x = 16, 31 and 46.
            m_ScoreBox = new XNACS1Rectangle(m_PlayerNameBox.Center + new Vector2(15,0), 15, 6);
            m_DeafsBox = new XNACS1Rectangle(m_ScoreBox.Center + new Vector2(15, 0), 15, 6);

            m_PlayerName = playerName;
            m_Score = player.Scores;
            m_Deafs = player.Deafs;

            m_PlayerNameBox.Texture = "EndMatchScreen/Box";
            m_PlayerNameBox.Label = m_PlayerName;

            m_ScoreBox.Texture = "EndMatchScreen/Box";
            m_ScoreBox.Label = m_Score.ToString();

            m_DeafsBox.Texture = "EndMatchScreen/Box";
            m_DeafsBox.Label = m_Deafs.ToString();
        }

        public void Update()
        {

        }

        public void End()
        {
            m_PlayerNameBox.RemoveFromAutoDrawSet();
            m_PlayerNameBox = null;

            m_ScoreBox.RemoveFromAutoDrawSet();
            m_ScoreBox = null;

            m_DeafsBox.RemoveFromAutoDrawSet();
            m_DeafsBox = null;

            m_Player = null;
        }

        public Vector2 Center
        {
            get { return m_Center; }
        }
    }
}
