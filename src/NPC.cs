/*
 * Drives a computer-controlled opponent built on Player. It has no movement step of its own; it
 * picks the nearest living human player within range, turns toward it a fixed step per frame and
 * fires leading projectiles on a reload timer. Update, called once per frame, runs the current
 * state step, then checks for death, counts down the reload, and handles debuffs and projectiles.
 * The player list passed to the constructor is shared and is used both for targeting and for
 * checking projectile hits. A projectile that takes a human player to zero health resets that
 * player and costs it a life.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CyteRix
{
    public class NPC : Player
    {
        /// <summary>
        /// NORMAL looks for a target and INRANGE tracks and shoots it. Update enters DEAD once
        /// health reaches zero, and no code in this class leaves it.
        /// </summary>
        enum STATE
        {
            NORMAL,
            INRANGE,
            DEAD
        };

        private STATE m_CurrentState;
        private Player m_Target;
        /// <summary>
        /// Detection distance in world units, set to 200 in the constructor; firing needs the
        /// target 50 units closer than this.
        /// </summary>
        private float m_Range;
        private float m_Rotate;
        /// <summary>
        /// Starting health, copied into m_Health by the constructor.
        /// </summary>
        private float m_MAXHEALTH = 2;
        private Vector3 m_ProjectileDirection;
        private Vector3 m_ProjectileVelocity;
        private bool m_CanShoot;
        /// <summary>
        /// Sets no fields; the other constructor is the one that prepares the lists, model and
        /// state.
        /// </summary>
        public NPC(){}
        /// <summary>
        /// Loads model and texture names built from modelName plus fixed suffixes. m_Front is taken
        /// from the normalized rotation vector, so (-pi/2, 0, 0) becomes (-1, 0, 0).
        /// </summary>
        public NPC( string modelName, Vector3 startingPosition, List<Player> players ) 
        {
            m_Alive = true;
            m_Position = startingPosition;

            m_Rotation = new Vector2( -MathHelper.PiOver2, 0.0f );
            m_PlayerModel = new ModelObject( modelName + "Model","Effects", EFFECTS.TECHNIQUES.DIFFUSE );
            m_PlayerModel.Texture = modelName + "Texture";
            m_PlayerModel.Scale = new Vector3( 0.5f, 0.5f, 0.5f );
            m_PlayerModel.Translation = m_Position;
            m_PlayerModel.Rotation = new Vector3( m_Rotation.X, m_Rotation.Y, 0.0f );

            m_Front = m_PlayerModel.Rotation;
            m_Front.Normalize();

            m_AccelerationRate = m_DEFAULT_ACCELERATION;

            // Reload time is counted in Update calls, since Update decrements m_ReloadCount once
            // per call.
            m_ReloadTime        = 60.0f;
            m_ReloadCount       = 0;
            m_Damage            = 1.0f;
            m_Health            = m_MAXHEALTH;
            m_ProjectileName    = "QuarterNote";
            m_ProjectileSpeed   = 1.0f;
            m_HomingFactor      = m_DEFAULT_HOMING;
            m_HomingRadius      = 50.0f;
            m_Projectiles       = new List<Projectile>();
            m_Radius            = 5.0f;
            // Kept by reference, so changes to the caller's list are seen here. The list may
            // include NPCs, which targeting skips by type.
            m_OtherPlayers      = players;

            m_CurrentState      = STATE.NORMAL;
            m_Type              = TYPE.NPC;
            m_Range             = 200;
            m_Rotate            = 0;
            m_ProjectileDirection = Vector3.Zero;
            m_ProjectileVelocity = Vector3.Zero;
            m_CanShoot          = false;
            m_Modifiers         = new List<Projectile.MODIFIER>();
            m_Debuffs           = new List<Debuff>();
            m_Armor             = 1.0f;

        }
        /// <summary>
        /// Order matters: the state step can fire before the death check, and the reload countdown
        /// runs after firing in the same frame.
        /// </summary>
        public void Update( BoundingBox worldBounds, Terrain terrain )
        {
            switch ( m_CurrentState )
            {
                case STATE.NORMAL:
                    NormalState();
                    break;
                case STATE.INRANGE:
                    InRangeState();
                    break;
                case STATE.DEAD:
                    // do nothing!
                    break;
            }
            // Clear removes the model and ends projectiles, and the DEAD state stops the state step
            // from aiming and firing on later frames.
            if ( m_Health <= 0 )
            {
                m_Alive = false;
                m_CurrentState = STATE.DEAD;
                Clear();
            }

            // Counts down once per frame in every state; firing needs it at zero.
            if ( m_ReloadCount > 0 )
            {
                m_ReloadCount--;
            }

            HandleDebuff();
            HandleProjectiles( worldBounds, terrain );

        }
        /// <summary>
        /// Checks every other player. A qualifying one switches the state to INRANGE, and because
        /// continue does not leave the loop, the last qualifying player in list order becomes the
        /// target until ReaquireTarget finds a closer one.
        /// </summary>
        private void NormalState()
        {
            for ( int p = 0; p < m_OtherPlayers.Count; p++ )
            {
                if ( ( m_OtherPlayers[p].Position - m_Position ).Length() < m_Range &&
                    m_OtherPlayers[p].Type != TYPE.NPC && m_OtherPlayers[p].Alive )
                {
                    m_CurrentState = STATE.INRANGE;
                    m_Target = m_OtherPlayers[p];
                    continue;
                }
            }
            HandleMoving();
        }
        /// <summary>
        /// Retargets first so the turn and the shot use the nearest valid player. Falls back to
        /// NORMAL once the target is at or beyond m_Range or no longer alive, and NORMAL searches
        /// again on the next frame.
        /// </summary>
        private void InRangeState()
        {
            ReaquireTarget();
            HandleLooking();
            HandleTargeting();
            HandleFiring();
            if ( ( m_Target.Position - m_Position ).Length() >= m_Range || !m_Target.Alive )
            {
                m_CurrentState = STATE.NORMAL;
            }
        }
        
        private void HandleFiring()
        {
            if ( m_ReloadCount == 0 )
            {
                // Fires only within m_Range - 50, which is 150 units with the constructor's
                // values.
                if ( ( m_Target.Position - m_Position ).Length() < m_Range - 50.0f )
                {
                    Vector3 targetdir = m_Target.Position - ( m_Position + new Vector3( 0.0f, 1.0f, 0.0f ) );
                    // Leads the target by a quarter of the distance it would cover during the
                    // shot's flight, taking flight time as distance over speed. With speed 1, a
                    // target 100 units away moving at (1, 0, 0) shifts the aim by (25, 0, 0)
                    // before normalizing.
                    m_ProjectileDirection = targetdir + 0.25f * m_Target.Velocity * ( targetdir.Length() / m_ProjectileSpeed );
                    m_ProjectileDirection.Normalize();
                    m_ProjectileVelocity = m_ProjectileDirection * m_ProjectileSpeed;


                    // Spawns the shot one unit above the NPC, the same point used to compute the
                    // aim, and passes along the target and this NPC.
                    Projectile p = new Projectile( m_Position + new Vector3( 0.0f, 1.0f, 0.0f ),
                                                  m_ProjectileName,
                                                  m_ProjectileVelocity,
                                                  m_Damage,
                                                  m_Target, 0.01f, m_Modifiers,
                                                  this);
                    m_Projectiles.Add( p );
                    float volume = 0.6f;
                    // Picks one of the pop cues at random for each shot.
                    int sound = XNACS1Base.RandomInt(0,7);
                    switch ( sound)
                    {
                        case 0:
                            XNACS1Base.PlayACue( "SFX/Pop1", volume );
                            break;
                        case 1:
                            XNACS1Base.PlayACue( "SFX/Pop2",volume  );
                            break;
                        case 2:
                            XNACS1Base.PlayACue( "SFX/Pop3", volume );
                            break;
                        case 3:
                            XNACS1Base.PlayACue( "SFX/Pop4", volume  );
                            break;
                        case 4:
                            XNACS1Base.PlayACue( "SFX/Pop5", volume  );
                            break;
                        case 5:
                            XNACS1Base.PlayACue( "SFX/Pop6", volume  );
                            break;
                        case 6:
                            XNACS1Base.PlayACue( "SFX/Pop7", volume  );
                            break;
                        case 7:
                            XNACS1Base.PlayACue( "SFX/Pop8", volume  );
                            break;
                    }
                    // Because Update decrements right after this in the same frame, the count
                    // reads 59 at the end of the frame and reaches 0 on frame 59, so shots come 60
                    // frames apart.
                    m_ReloadCount = (int)m_ReloadTime;
                }
            }
        }
        private void HandleProjectiles( BoundingBox worldBounds, Terrain terrain )
        {
            // Each projectile moves once per frame, then is tested against every living human
            // player.
            foreach ( Projectile m in m_Projectiles )
            {
                m.Update( worldBounds, terrain );
            }
            foreach ( Player p in m_OtherPlayers )
            {
                if ( p.Alive && p.Type == TYPE.PLAYER )
                {
                    foreach ( Projectile m in m_Projectiles )
                    {

                        if ( m.Collide( p ) )
                        {
                            // A human deafened by a hit is reset in place rather than marked dead:
                            // health is refilled, powerups and debuffs are cleared, Died is
                            // flagged, one deaf is added and one life is taken.
                            if ( p.Health <= 0.0f && p.Alive && p.Type == TYPE.PLAYER )
                            {
                                p.ResetHealth();
                                p.RemoveAllPowerups();
                                p.RemoveAllDebuffs();
                                p.Died = true;
                                p.Deafs += 1;
                                p.Lives -= 1;
                                p.Display( "A bear has deafened you." );


                                XNACS1Base.PlayACue( "SFX/Death1" );
                                // Every player except this NPC and the victim gets a notice naming
                                // the victim's number.
                                foreach ( Player o in m_OtherPlayers )
                                {
                                    if ( o != this && o != p )
                                    {
                                        o.Display( "A bear has deafened player " + p.PlayerNumber );
                                    }
                                }

                            }

                        }
                    }
                }
            }


            // RemoveAt shifts later items down, so p steps back to check the one moved into its
            // slot.
            for ( int p = 0; p < m_Projectiles.Count; p++ )
            {
                if ( !m_Projectiles[p].Alive )
                {
                    // End runs on each finished projectile before it leaves the list.
                    m_Projectiles[p].End();
                    m_Projectiles[p] = null;
                    m_Projectiles.RemoveAt( p );
                    p--;
                }
            }

            
        }
        /// <summary>
        /// Empty: the NPC has no movement of its own.
        /// </summary>
        private void HandleMoving()
        {}
        /// <summary>
        /// Turns m_Front and the model's Y rotation by the same step so the aim direction and the
        /// drawn model stay aligned. When side is exactly 0, Math.Sign gives 0, so the turn is by
        /// nothing even if the target is directly behind.
        /// </summary>
        private void HandleLooking()
        {
            Vector3 front = m_Front;
            front.Normalize();
            Vector3 targetvector = m_Target.Position - m_Position;
            targetvector.Normalize();
            float dot = Vector3.Dot( targetvector, front );
            // The cross product's Y tells on which side the target lies. Turns by the fixed step
            // m_DEFAULT_HOMING toward that side while the target is off to it or behind.
            float side = Vector3.Cross( front, targetvector ).Y;
            if ( Math.Abs( side ) > m_DEFAULT_HOMING || dot < 0 )
            {
                Matrix transform = Matrix.CreateRotationY( Math.Sign(side) * m_DEFAULT_HOMING );
                m_Front = Vector3.Transform( front, transform );
                m_PlayerModel.Rotation += new Vector3( 0.0f, Math.Sign(side) * m_DEFAULT_HOMING, 0.0f );
            }
        }
        /// <summary>
        /// Empty; InRangeState still calls it every frame.
        /// </summary>
        private void HandleTargeting() 
        {}
        /// <summary>
        /// Resolves overlap between two spheres as an elastic collision. The value distance is the
        /// overlap depth; each body is pushed apart by distance/1.9, so together they move about
        /// 1.05 times the overlap and end slightly separated. Velocities are split into a part
        /// along the line of centers and a tangent part; the along-line parts follow the
        /// one-dimensional elastic formula with masses, and the tangent parts are kept.
        /// </summary>
        public override void HandleCollision( Player other )
        {
            float distance = m_Radius + other.Radius - ( m_Position - other.Position ).Length();
            if ( distance > 0.0f )
            {

                //calculate the outward normal
                Vector3 outvec = other.Position - m_Position;
                outvec.Normalize();
                float a1 = Vector3.Dot( m_Velocity, outvec );
                Vector3 tangent1 = m_Velocity - a1 * outvec;
                if ( tangent1.Length() > 0.0f ) tangent1.Normalize();
                float a1b = Vector3.Dot( m_Velocity, tangent1 );

                Vector3 backvec = -outvec;
                float a2 = Vector3.Dot( other.Velocity, backvec );
                Vector3 tangent2 = other.Velocity - a2 * backvec;
                if ( tangent2.Length() > 0.0f ) tangent2.Normalize();
                float a2b = Vector3.Dot( other.Velocity, tangent2 );

                m_Position -= outvec * distance / 1.9f;
                other.Position -= backvec * distance / 1.9f;

                // With equal masses the along-line components simply swap: this NPC takes other's
                // a2 along backvec and keeps its own tangent a1b.
                Velocity = ( ( 2.0f * other.Mass * a2 * backvec + ( Mass - other.Mass ) * a1 * outvec ) / ( Mass + other.Mass ) ) + ( a1b * tangent1 );
                other.Velocity = ( ( 2.0f * Mass * a1 * outvec + ( other.Mass - Mass ) * a2 * backvec ) / ( Mass + other.Mass ) ) + ( a2b * tangent2 );
            }
        }
        /// <summary>
        /// Removes the model from drawing and ends every projectile but leaves them in the list;
        /// Update's health check, HandleDeath and End all call it.
        /// </summary>
        public override void Clear()
        {
            m_PlayerModel.RemoveFromAutoDrawSet();
            for ( int p = 0; p < m_Projectiles.Count; p++ )
            {
                m_Projectiles[p].End();
            }
        }
        /// <summary>
        /// Runs Clear, then drops the model and all projectile references; Update must not run
        /// afterward, since the projectile list is null.
        /// </summary>
        public override void End()
        {
            Clear();
            m_PlayerModel = null;
            for ( int p = 0; p < m_Projectiles.Count; p++ )
            {
                m_Projectiles[p] = null;
            }
            m_Projectiles = null;
        }
         /// <summary>
         /// Switches to any living non-NPC in range that is closer than the current target. Because
         /// m_Target changes during the loop, the result is the nearest qualifying player, or the
         /// old target if none is closer. Needs a non-null m_Target, which NormalState sets before
         /// entering INRANGE.
         /// </summary>
         private void ReaquireTarget()
        {
            for ( int p = 0; p < m_OtherPlayers.Count; p++ )
            {
                if ( ( m_OtherPlayers[p].Position - m_Position ).Length() < ( m_Target.Position - m_Position ).Length() )
                {
                    if ( ( m_OtherPlayers[p].Position - m_Position ).Length() < m_Range && m_OtherPlayers[p].Type != TYPE.NPC && m_OtherPlayers[p].Alive )
                    {
                        m_Target = m_OtherPlayers[p];
                    }
                }
            }
        }
         /// <summary>
         /// Messages sent to an NPC are dropped.
         /// </summary>
         protected override void DisplayMessage( string message )
        {
        }
        /// <summary>
        /// Marks the NPC not alive and clears its model and projectiles; it does not change
        /// m_CurrentState.
        /// </summary>
        public override void HandleDeath( Player deafer )
        {
            m_Alive = false;
            Clear();
        }
    }
}
