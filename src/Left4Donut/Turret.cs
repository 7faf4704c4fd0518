/*
 * A turret that one player at a time can occupy. While it is empty, each update flags players
 * within 1000 units as near a turret unless FatManager.ClimaxFinished is set. It also seats the
 * first player within 75 units who wants in. Entering saves the player's weapon, switches them to
 * the turret weapon and posts a notification. While occupied, the player is pinned to the turret
 * and returned to the saved weapon once they no longer want to stay.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DynamicShadows;
using Left4Donut.Shadow;
using Avatar_Jetpack;

namespace Left4Donut
{
    class Turret : InteractiveObject
    {
        Player playerInTurret;
        /// <summary>
        /// Weapon restored by LeaveTurret, captured on each GetInTurret call.
        /// </summary>
        WeaponManager.WeaponType LastWeapon;
        Vector2 OffsetPosition;

        public Turret(Vector2 Position) : base(Position,true)
        {
       
            SomeOneInTurret = false;
        }

        public void GetInTurret(Player play)
        {
            SomeOneInTurret = true;
            playerInTurret = play;
            play.inTurret = true;
            // Captured before the switch. When Update re-enters a player whose weapon was changed
            // away from the turret, the replacement weapon becomes the one restored on leaving.
            LastWeapon = play.ActiveWeapon;
            Notification.AddNote(playerInTurret.Name + " Is Manning The Turret", Color.Green);
            play.ChangeWeapon(WeaponManager.WeaponType.turret);
            // Occupants are held at Position + (25, 25).
            OffsetPosition = Position + new Vector2(25, 25);
        }

        public void LeaveTurret()
        {
            SomeOneInTurret = false;
            playerInTurret.inTurret = false;
            playerInTurret.ChangeWeapon(LastWeapon);
        }

        public override void Update(List<Player> playList)
        {
            turret = true;
            if (SomeOneInTurret)
            {  
                // A player who is not down and no longer holds the turret weapon is re-seated,
                // which forces the turret weapon back.
                if (!playerInTurret.PlayerDown)
                { if (!(playerInTurret.ActiveWeapon == WeaponManager.WeaponType.turret))
                    { GetInTurret(playerInTurret); } }

                // Setting both Position and DesiredPosition keeps movement from pulling the
                // occupant off the seat.
                playerInTurret.Position = OffsetPosition;
                playerInTurret.DesiredPosition = OffsetPosition;
                // Leaving is checked after pinning, so the player exits from the seat position.
                if (!playerInTurret.WantsToGetInTurret)
                {
                    LeaveTurret();
                }
            }
            else
            {
                for (int i = 0; i < playList.Count; i++)
                {
                    if(Vector2.Distance(Position,playList[i].Position)<1000)
                    {  
                        // TurretClose is only written for players within 1000 units; those farther
                        // away keep whatever value they had.
                        if(!MainGame.FatManager.ClimaxFinished)
                           playList[i].TurretClose = true;
                        else
                            playList[i].TurretClose =false;
                           
                        
                    }

                    if(Vector2.Distance(Position,playList[i].Position)<75)
                    {
                        // Re-checked inside the loop so that, once one player is seated, later
                        // players in the same update are not.
                        if (!SomeOneInTurret)
                        {
                            if (playList[i].WantsToGetInTurret)
                            {
                                GetInTurret(playList[i]);
                            }
                        }
                    }
                }
                
            }
        }

        public override void Draw(SpriteBatch sprite,Camera cam)
        {
            light.Position = Position - cam.Position;
           
            // The full turret sprite shows while empty and the base sprite while someone is in it.
            if (!SomeOneInTurret)
            {
                sprite.Draw(GlobalResourceLibrary.TurretFull, Position - cam.Position, Color.White);
            }
            else
            {
                sprite.Draw(GlobalResourceLibrary.TurretBase, Position - cam.Position, Color.White);
            }
        }
    }

    
    
}
