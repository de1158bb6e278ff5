/*
 * Moves one 3D shot per Update call. The shot can steer toward a target player, and its drawn
 * model spins around a straight centre path. It is marked dead after its lifetime runs out, when
 * it touches terrain, or when it leaves the world box. Collide tests it against one player at a
 * time. A hit subtracts damage divided by armor, shows hit directions on a non-NPC target's HUD,
 * may play a sound picked by the target's model, and adds fire or ice debuffs from the modifier
 * list. Alive reports when the shot is spent, and End takes the model off screen and drops
 * references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    public class Projectile
    {
        #region DataMemebers
        /// <summary>
        /// Lifetime measured in Update calls.
        /// </summary>
        private const int m_DEFAULT_MAX_TIME = 400;
        private Vector3 m_Up;
        private Vector3 m_Position;
        /// <summary>
        /// m_Center follows the straight path along m_Velocity. m_Position is that point plus the
        /// spin offset, and it is what gets drawn and tested against the target and the world
        /// bounds.
        /// </summary>
        private Vector3 m_Center;
        private Vector3 m_Velocity;
        private ModelObject m_Model;
        private float m_Damage;
        private bool m_Alive;
        private Player m_Target;
        private Player m_Owner;
        private int m_Time;
        /// <summary>
        /// Weight given to the target direction each update: 0 keeps the current heading, and 1
        /// turns straight at the target.
        /// </summary>
        private float m_HomingFactor;
        /// <summary>
        /// Magnitude of the starting velocity, restored after every homing blend so steering
        /// changes direction but not speed.
        /// </summary>
        private float m_Speed;
        /// <summary>
        /// NONE is -1, so FIRE is 0 and ICE is 1; HandleModifiers has no case for NONE, so it adds
        /// nothing.
        /// </summary>
        public enum MODIFIER{
            NONE = -1,
            FIRE,
            ICE
        }
        private List<MODIFIER> m_Modifiers;
        private Vector3 m_OriginalPos;
        #endregion

        #region Constructor

        //Used to create a projectile
        public Projectile(Vector3 position, string modelName, Vector3 velocity, float damage, Player target, float homing, List<MODIFIER> modifiers, Player owner)
        {
            m_Center = position;
            m_OriginalPos = m_Center;
            m_Position = position;
            
            // The asset names are built from one base name: a modelName of "X" loads model
            // "XModel" with texture "XTexture".
            m_Model = new ModelObject(modelName + "Model", "Effects", EFFECTS.TECHNIQUES.Textured);
            m_Model.Texture = modelName + "Texture";
            m_Model.Translation = m_Position;
            m_Model.Scale = new Vector3(0.8f, 0.8f, 0.8f);
            // Rotates the model a quarter turn (minus pi/2) about the X axis.
            m_Model.Rotation = new Vector3(-(float)Math.PI / 2, 0.0f, 0);
            m_Up = new Vector3(0.0f, 1.0f, 0.0f);

            m_Velocity = velocity;
            m_Alive = true;
            m_Target = target;
            m_Damage = damage;
            m_Time = 0;
            m_HomingFactor = homing;
            m_Speed = m_Velocity.Length();
            m_Modifiers = modifiers;
            m_Owner = owner;
        }
        #endregion

        #region Update Method
        //update the projectile projectile
        public void Update(BoundingBox worldBounds, Terrain terrain)
        {
            // Homing only happens while the target is alive and not flagged as died. Example:
            // homing 0.25, heading (1,0,0), target direction (0,1,0). The blend is (0.75,0.25,0),
            // which normalizes to about (0.949,0.316,0) and is then scaled back to m_Speed.
            if (m_Target != null && m_Target.Alive && !m_Target.Died)
            {
                Vector3 vectorToTarget = m_Target.Position - m_Position;
                vectorToTarget.Normalize();

                m_Velocity.Normalize();
                m_Velocity = (1.0f - m_HomingFactor) * m_Velocity + m_HomingFactor * vectorToTarget;
                m_Velocity.Normalize();
                m_Velocity *= m_Speed;
            }

            // After End the model is null, and because End also clears the target, Update then
            // does nothing.
            if (m_Model!= null)
            {
                // Two unit axes at right angles to the velocity; the spin offset moves around the
                // path in the plane they span.
                Vector3 crossVelocity = Vector3.Cross(m_Up, m_Velocity);
                crossVelocity.Normalize();
                Vector3 crossVelocity2 = Vector3.Cross(crossVelocity, m_Velocity);
                crossVelocity2.Normalize();

                //calculte how much the laser should spin around its path
                Vector3 spinOffset = 0.5f * (crossVelocity * (float)Math.Cos(0.5f * m_Time) +
                                     crossVelocity2 * (float)Math.Sin(0.5f * m_Time));

                //Update the position of the projectile
                m_Center += m_Velocity;
                // The offset is a circle of radius 0.5 that turns 0.5 radians per update, so one
                // full turn takes about 12.6 updates. After the move, m_Time counts updates; the
                // update after it reaches 400 marks the shot dead. Terrain contact or leaving
                // worldBounds marks it dead on any update, but Update keeps moving a dead shot
                // until the caller acts on Alive.
                m_Position = m_Center + spinOffset;

                m_Model.Translation = m_Position;

                //time to live keeps track of how long the projectile will live for if not collided
                if (m_Time < m_DEFAULT_MAX_TIME)
                    m_Time++;
                else
                    m_Alive = false;


                //check for collision with terrain and world bounds
                if (terrain.Collided(m_Model) != Vector3.Zero || worldBounds.Contains(m_Position) == ContainmentType.Disjoint)
                    m_Alive = false;

            }
        }
        #endregion
        #region Operations

        // method used to check for a collision of the laser with a target
        public bool Collide(Player target)
        {
            // Returns true only for the update that lands the hit; m_Alive is cleared then, so one
            // shot damages at most one target once.
            if (m_Model != null)
            {
                if (m_Model.Collided(target.PlayerModel) && m_Alive)
                {
                    // Damage is divided by armor: for example, damage 20 against armor 2 removes
                    // 10 health.
                    target.Health -= m_Damage / target.Armor;
                    target.Vibrate();
                    m_Alive = false;


                    // NPC targets get damage, sounds and debuffs, but no HUD hit notices.
                    if (target.Type != Player.TYPE.NPC)
                    {
                        // The sign of the Y component of the cross product between the projectile's
                        // offset from the target and the target's facing picks left or right.
                        double dir =  Vector3.Cross(m_Position - target.Position, target.FrontDirection).Y;
                        // A cross-product Y of exactly zero counts as a hit from the left.
                        bool left = true;
                        if (dir < 0)
                            left = false;

                        // Hits at or below the target's height show as BOTTOM. Together with the
                        // left/right call below, each hit raises two notices.
                        if (m_Position.Y > target.Position.Y)
                        {
                          target.HUD.DisplayHit(HitNotifier.DIRECTIONS.TOP);
                        }
                        else if (m_Position.Y <= target.Position.Y)
                        {
                          target.HUD.DisplayHit(HitNotifier.DIRECTIONS.BOTTOM);

                        }
                        if (left)
                        {
                          target.HUD.DisplayHit(HitNotifier.DIRECTIONS.LEFT);
                        }
                        else
                        {
                          target.HUD.DisplayHit(HitNotifier.DIRECTIONS.RIGHT);
                        }
                    }
                            //animals
                            if(target.HitSoundTime==0){
                                // This block runs only when the target's HitSoundTime is zero, and
                                // it sets the value to 10 at the end. A new hit sound therefore
                                // waits until HitSoundTime is zero again.
                                int choice;
                                // The model name is compared with plain string checks, not
                                // else-if. The names differ, so at most one block plays. A model
                                // matching none of them plays nothing but still sets HitSoundTime.
                                if (target.PlayerModel.Model.Equals("PenguinModel"))
                                {
                                    // The random ranges match the case counts (3, 4, 6, 8), so
                                    // each index picks one cue; an index with no case would play
                                    // nothing.
                                    choice = XNACS1Base.RandomInt(0, 3);
                                    switch(choice)
                                    {
                                        case 0:
                                            XNACS1Base.PlayACue("Animals/penguin1",  0.7f);
                                            break;
                                        case 1:
                                            XNACS1Base.PlayACue("Animals/penguin2", 0.7f);
                                            break;
                                        case 2:
                                            XNACS1Base.PlayACue("Animals/penguin3", 0.7f);
                                            break;
                                        }
                                }
                                    
                                if (target.PlayerModel.Model.Equals("AardvarkModel"))
                                {
                                    XNACS1Base.PlayACue("Animals/aardvark1", 0.7f);
                                }
                                if (target.PlayerModel.Model.Equals("MonkeyModel"))
                                {
                                    choice = XNACS1Base.RandomInt(0, 4);
                                    switch(choice)
                                    {
                                        case 0:
                                            // Calls without a volume argument use PlayACue's
                                            // default volume.
                                            XNACS1Base.PlayACue("Animals/monkey1");
                                            break;
                                        case 1:
                                            XNACS1Base.PlayACue("Animals/monkey2");
                                            break;
                                        case 2:
                                            XNACS1Base.PlayACue("Animals/monkey3", 0.5f);
                                            break;
                                        case 3:
                                            XNACS1Base.PlayACue("Animals/monkey4");
                                            break;
                                        }
                                }
                                if (target.PlayerModel.Model.Equals("SquirrelModel"))
                                {
                                    choice = XNACS1Base.RandomInt(0, 6);
                                    switch(choice)
                                    {
                                        case 0:
                                            XNACS1Base.PlayACue("Animals/squirrel1");
                                            break;
                                        case 1:
                                            XNACS1Base.PlayACue("Animals/squirrel2", 0.6f);
                                            break;
                                        case 2:
                                            XNACS1Base.PlayACue("Animals/squirrel3");
                                            break;
                                        case 3:
                                            XNACS1Base.PlayACue("Animals/squirrel4");
                                            break;
                                        case 4:
                                            XNACS1Base.PlayACue("Animals/squirrel5", 0.6f);
                                            break;
                                        case 5:
                                            XNACS1Base.PlayACue("Animals/squirrel6");
                                            break;
                                        }
                                }
                   
                                if (target.PlayerModel.Model.Equals("BearModel"))
                                {
                                    choice = XNACS1Base.RandomInt(0, 8);
                                    switch(choice)
                                    {
                                        case 0:
                                            XNACS1Base.PlayACue("Animals/bear1",  0.7f);
                                            break;
                                        case 1:
                                            XNACS1Base.PlayACue("Animals/bear2",  0.7f);
                                            break;
                                        case 2:
                                            XNACS1Base.PlayACue("Animals/bear3",  0.7f);
                                            break;
                                        case 3:
                                            XNACS1Base.PlayACue("Animals/bear4",  0.5f);
                                            break;
                                        case 4:
                                            XNACS1Base.PlayACue("Animals/bear5", 0.5f);
                                            break;
                                        case 5:
                                            XNACS1Base.PlayACue("Animals/bear6", 0.5f);
                                            break;
                                        case 6:
                                            XNACS1Base.PlayACue("Animals/bear7");
                                            break;
                                        case 7:
                                            XNACS1Base.PlayACue("Animals/bear8");
                                            break;
                                        }
                                }
                                target.HitSoundTime=10;
                             }
                    // Debuffs are applied after damage and only on an actual hit.
                    HandleModifiers(target);
                    return true;
                }
            }

            return false;
        }

        //used to assign any applicable modifiers to the target collided with
        private void HandleModifiers(Player target)
        {
            // Nothing is applied when the shot has no owner. Each list entry adds its own debuff,
            // so duplicate entries stack: [FIRE, FIRE] adds two FireDebuffs.
            if (m_Owner != null)
            {
                foreach (MODIFIER m in m_Modifiers)
                {
                    switch (m)
                    {
                        case MODIFIER.FIRE:
                            target.Debuffs.Add(new FireDebuff(target, m_Owner));
                            break;
                        case MODIFIER.ICE:
                            target.Debuffs.Add(new IceDebuff(target, m_Owner));
                            break;
                    }
                }
            }
        }

        //method to clear projectile links/ call environment cleanup functions
        public void End()
        {
            // Marking the shot dead and clearing the target first makes any later Collide or
            // Update call a no-op.
            m_Alive = false;
            m_Target = null;

            if (m_Model != null)
            {
                m_Model.RemoveFromAutoDrawSet();
            }
            m_Model = null;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Read-only; only Update, Collide and End change it.
        /// </summary>
        public bool Alive
        {
            get { return m_Alive; }
        }
        #endregion
    }
}
