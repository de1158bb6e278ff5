/*
 * A pickup that sits in the world as a spinning, textured model until a living player of type
 * PLAYER touches it. On touch it plays a random sound and builds the Buff matching its type. It
 * adds that buff to the player's buff list and icon bar, then ends itself. The constructor picks
 * the texture from the type. Update spins the model and, while the pickup is alive, checks each
 * player for a collision in list order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    public class Powerup
    {
        /// <summary>
        /// NONE sits at -1, so the nine real types take the values 0 to 8.
        /// </summary>
        public enum POWERUPTYPE
        {
            NONE = -1,

            DAMAGE,
            FIRERATE,
            SPEED,
            HOMING,
            INVISIBILITY,
            CHORD,
            ARMOR,
            ICE,
            FIRE
        }

        private Vector3 m_Position;

        private ModelObject m_Model;
        private bool m_Alive;

        private POWERUPTYPE m_CurrentType;
        private int m_Life;
        /// <summary>
        /// Texture name prefix for the type. It stays unset for NONE, because the constructor's
        /// switch has no case for that value.
        /// </summary>
        private string m_ModelName;

        private int m_Duration;


		public Powerup( Vector3 center, POWERUPTYPE powerupType )
		{
            m_CurrentType = powerupType;
            switch (m_CurrentType)
            {
                case POWERUPTYPE.DAMAGE:
                    m_ModelName = "DoubleDamage";
                    break;
                case POWERUPTYPE.CHORD:
                    m_ModelName = "Chord";
                    break;
                case POWERUPTYPE.FIRERATE:
                    m_ModelName = "RapidFire";
                    break;
                case POWERUPTYPE.HOMING:
                    m_ModelName = "Homing";
                    break;
                case POWERUPTYPE.INVISIBILITY:
                    m_ModelName = "Invisibility";
                    break;
                case POWERUPTYPE.SPEED:
                    m_ModelName = "Speed";
                    break;
                case POWERUPTYPE.ARMOR:
                    m_ModelName = "Armor";
                    break;
                case POWERUPTYPE.FIRE:
                    m_ModelName = "Fire";
                    break;
                case POWERUPTYPE.ICE:
                    m_ModelName = "Ice";
                    break;
                default:
                    break;
            }
            // Read only through Duration, which is fixed at 800 for every type.
            m_Duration = 800;

			m_Position = center;
            m_Model = new ModelObject("PowerupModel", "Effects", EFFECTS.TECHNIQUES.ForwardLighting);
            // The texture key is the type's name plus the suffix; for ICE it is "IceTexture".
            m_Model.Texture = m_ModelName + "Texture";
			m_Model.Translation = m_Position;
			m_Model.Scale = new Vector3(5.0f, 5.0f, 5.0f);
			// A rotation of -π/2 radians about X is a quarter turn, which stands the model
			// upright; Update then spins it about Y.
			m_Model.Rotation = new Vector3(-MathHelper.PiOver2, 0.0f, 0.0f);

			m_Alive = true;
			// 200 * 20 gives a life value of 4000.
			m_Life = 200*20;
        }

        public void Update(List<Player> players)
        {
           // Each call turns the model by 0.05 radians about Y, so a full turn takes about 2π /
           // 0.05 ≈ 126 updates.
           m_Model.Rotation += new Vector3(0.0f, -0.05f, 0.0f);

            foreach(var p in players)
            {
                // Alive is checked for each player, because a pickup taken by an earlier player in
                // the list has already ended and nulled its model.
                if(Alive)
                {
                    Collide(p);
                }
            }
        }
    
        public void Collide(Player target)
        {                         
            // A touch counts only when the models overlap and the player is alive and of type
            // PLAYER.
            if(m_Model.Collided(target.PlayerModel) && (target.Alive && target.Type == Player.TYPE.PLAYER))
            {
                float volume = 0.3f; // 30% Volume
                // The random number picks one of the numbered pickup sounds at 30% volume.
                int rand = XNACS1Base.RandomInt(0, 6);

                switch(rand)
                {
                    case 0:
                        XNACS1Base.PlayACue("SFX/Peew1", volume);
                        break;
                    case 1:
                        XNACS1Base.PlayACue("SFX/Peew2", volume);
                        break;
                    case 2:
                        XNACS1Base.PlayACue("SFX/Peew3", volume);
                        break;
                    case 3:
                        XNACS1Base.PlayACue("SFX/Peew4", volume);
                        break;
                    case 4:
                        XNACS1Base.PlayACue("SFX/Peew5", volume);
                        break;
                    case 5:
                        XNACS1Base.PlayACue("SFX/Peew6", volume);
                        break;
                    case 6:
                        XNACS1Base.PlayACue("SFX/Peew7", volume);
                        break;
                }

                Buff newBuff = null;

                // Each real type maps to one Buff subclass built for the touching player, along
                // with an on-screen message.
                switch (m_CurrentType)
                {
                    case POWERUPTYPE.DAMAGE:
                        newBuff = new Buff_DoubleDamage(target);
                        target.Display("You received the Double Damage Powerup");
                        break;
                    case POWERUPTYPE.CHORD:
                        newBuff = new Buff_Chord(target);
                        target.Display("You received the Chord Powerup");
                        break;
                    case POWERUPTYPE.FIRERATE:
                        newBuff = new Buff_RapidFire(target);
                        target.Display("You received the Rapid Fire Powerup");
                        break;
                    case POWERUPTYPE.HOMING:
                        newBuff = new Buff_Homing(target);
                        target.Display("You received the Homing Powerup");
                        break;
                    case POWERUPTYPE.INVISIBILITY:
                        newBuff = new Buff_Invisibility(target);
                        target.Display("You received the Invisibility Powerup");
                        break;
                    case POWERUPTYPE.SPEED:
                        newBuff = new Buff_Speed(target);
                        target.Display("You received the Speed Powerup");
                        break;
                    case POWERUPTYPE.ARMOR:
                        newBuff = new Buff_Armor(target);
                        target.Display("You received the Armor Powerup");
                        break;
                    case POWERUPTYPE.FIRE:
                        newBuff = new Buff_Fire(target);
                        target.Display("You received the Fire Powerup");
                        break;
                    case POWERUPTYPE.ICE:
                        newBuff = new Buff_Ice(target);
                        target.Display("You received the Ice Powerup");
                        break;

                }
                // The buff goes into both the player's buff list and its icon display.
                target.Buffs.Add(newBuff);
                target.AddIcon(newBuff);
                // Ending right away means the same pickup cannot be collected again on a later
                // update.
                End();
            }
        }

        public void End()
        {
            m_Alive = false;
            // The model leaves the auto-draw set before its reference is dropped, so it stops
            // rendering.
            m_Model.RemoveFromAutoDrawSet();
            m_Model = null;
        }

        public bool Alive
        {
            get { return m_Alive; }
        }

        public Powerup.POWERUPTYPE CurrentType
        {
            get { return m_CurrentType; }
        }

        public int Duration
        {
            get { return m_Duration; }
        }

        /// <summary>
        /// Nine matches the number of POWERUPTYPE values other than NONE.
        /// </summary>
        static public int Count         // Currently no of Powerups
        {
            get { return 9; }
        }
        public Vector3 Position
        {
            get { return m_Position; }
        }
    }
}
