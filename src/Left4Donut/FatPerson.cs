/*
 * Drives a roaming enemy that wanders in idle state and switches permanently to charging once a
 * player comes within 350 units or a pipe bomb within 500. Each Update runs the state machine,
 * moves the shadow hull into screen space, checks collisions and then calls Unit.Update; Draw
 * picks the idle or charge frame from one sprite sheet. Every behaviour method has two overloads
 * with the same logic, one for Player lists and one for MenuPlayer lists. The index and MinDist
 * fields are scratch values shared by the nearest-target searches, and three frame counters set
 * how often direction and target are re-chosen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;
namespace Left4Donut
{
    public class FatPerson: Unit
    {
        public enum FatPersonState {idle, Charge}

        private int Type;
        /// <summary>
        /// Only the constructor and the idle checks assign this, and the idle checks only ever set
        /// Charge, so once charging the unit never returns to idle.
        /// </summary>
        private FatPersonState state;

        private Vector2 Offset;
        private Rectangle SourceRectangle;
        private Rectangle ChargeSourceRectangle;

        /// <summary>
        /// Frames left before idle wandering picks a new random direction; starting at 0 means the
        /// first re-roll happens on the second idle frame.
        /// </summary>
        int PositionChangeCount = 0;

        /// <summary>
        /// Scratch values reused by every nearest-target search below; each search resets them
        /// before looping, so nothing carries over from one call to the next.
        /// </summary>
        float MinDist;
        int index;

        /// <summary>
        /// Index of the chased player. 5 doubles as the no-target value: FindNewPerson returns it
        /// when no player is within 10000 units, and the bounds check against Players.Count rejects
        /// it for lists shorter than six.
        /// </summary>
        int PersonIndex = 5;

        /// <summary>
        /// Frames until the chased player is re-chosen; reset to 100-999.
        /// </summary>
        int PersonLockCount = 0;

        /// <summary>
        /// Frames until the heading toward the chased player is recomputed; reset to 20-59.
        /// </summary>
        int UpdateDirectionCount = 0;

        public FatPerson(Vector2 Position, int health, FatPersonState state):base(Position, new Vector2(1,-1))
        {
            this.SourceRectangle = new Rectangle(0, 0, 75, 75);
            this.ChargeSourceRectangle = new Rectangle(0, 75, 75, 75);
            
            // Pivot at the frame centre; integer division makes it (37, 37) for the 75-pixel
            // frame.
            this.Offset= new Vector2(SourceRectangle.Width/2, SourceRectangle.Height/2);

            this.Type = 0;
            this.state = state;
            this.LastHitIndex = 0;

            // Next's upper bound is exclusive, so speed is 3, 4 or 5.
            this.Speed = MainGame.FatManager.rand.Next(3, 6);
            this.health = health;

            Vector2[] hull = new Vector2[] {
                new Vector2(0,0),
                new Vector2(0, 50),
                new Vector2(50, 50),
                new Vector2(50, 0)
            }; //Create Shadow hull

            sType = Unit.SpecialType.regular;
            cHull = new DynamicShadows.ConvexHull(Game1.graphics.GraphicsDevice, hull, Color.Black, new Vector2(640, 140));
        }

        public override void Update(Camera camera, List<Player> Players)
        {
            // State logic runs first so the heading it sets is in place before collision checking
            // and the base update.
            this.UpdateState(Players);
            // Uses the same camera subtraction as Draw, so the shadow outline stays in screen
            // space with the sprite, shifted by Unit's Origin.
            cHull.Position = Position - camera.Position - Origin;
            this.CheckCollsion();
            base.Update(camera);
        }

        /// <summary>
        /// Same sequence as the Player overload; only the list type differs.
        /// </summary>
        public override void Update(Camera camera, List<MenuPlayer> Players)
        {
            this.UpdateState(Players);
            cHull.Position = Position - camera.Position - Origin;
            this.CheckCollsion();
            base.Update(camera);
        }

        public void DrawShadows(DynamicShadows.LightSource light)
        {
        }

        public override void Draw(SpriteBatch sprite, Camera camera)
        {
            // Both frames come from one sheet, the row at y=0 for idle and the row at y=75 for
            // charging; adding Pi turns the sprite half a circle from Rotation.
            if (this.state == FatPersonState.idle)
            {
                sprite.Draw(GlobalResourceLibrary.EnemyImage, this.Position-camera.Position, SourceRectangle, Color.White, Rotation + MathHelper.Pi, Offset, 1.0f, SpriteEffects.None, 0);
            }
            else
            {
                sprite.Draw(GlobalResourceLibrary.EnemyImage, this.Position - camera.Position, ChargeSourceRectangle, Color.White, Rotation + MathHelper.Pi, Offset, 1.0f, SpriteEffects.None, 0);
            }
            base.Draw(sprite, camera);
        }

        public void UpdateState(List<MenuPlayer> Players)
        {
            // With only two enum values, the default branch never runs.
            switch (this.state)
            {
                case FatPersonState.idle:
                    this.UpdateIdle(Players);
                    break;
                case FatPersonState.Charge:
                    this.UpdateCharge(Players);
                    break;
                default:
                    break;
            }
        }

        public void UpdateState(List<Player> Players)
        {
            switch (this.state)
            {
                case FatPersonState.idle:
                    this.UpdateIdle(Players);
                    break;
                case FatPersonState.Charge:
                    this.UpdateCharge(Players);
                    break;
                default:
                    break;
            }
        }

        public void UpdateIdle(List<MenuPlayer> Players)
        {
            // The post-decrement compares the old value, so after a reset to N the next re-roll
            // happens on the (N+2)th call.
            if (PositionChangeCount-- < 0)
            {
                this.DesiredDirection = Vector2.Zero;
                // Next(-100, 100)/200f gives -0.5 to 0.495 per axis, e.g. a roll of 40 yields 0.2;
                // unlike the charge headings, this vector is neither normalized nor scaled by
                // Speed.
                this.DesiredDirection.X = (MainGame.FatManager.rand.Next(-100, 100)/200f);
                this.DesiredDirection.Y = (MainGame.FatManager.rand.Next(-100, 100)/200f);
                PositionChangeCount = MainGame.FatManager.rand.Next(50, 300);
            }

            // The loop does not stop at the first close player, which changes nothing since each
            // hit sets the same state.
            for (int i = 0; i < Players.Count; i++)
            {
                if (Vector2.Distance(this.Position, Players[i].Position) < 350f)
                {
                    this.state = FatPersonState.Charge;
                }
            }

            // Only bombs closer than 500 units count: index stays -1 if none is, and the unit
            // keeps wandering.
            if (MainGame.weaponManager.PipeBombs.Count != 0)
            {
                this.MinDist = 500f;
                this.index = -1;
                for (int i = 0; i < MainGame.weaponManager.PipeBombs.Count; i++)
                {
                    if (Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position) < MinDist)
                    {
                        this.MinDist = Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position);
                        this.index = i;
                    }
                }
                if (this.index != -1)
                {
                    this.state = FatPersonState.Charge;
                }
            }
        }

        /// <summary>
        /// Same logic as the MenuPlayer overload.
        /// </summary>
        public void UpdateIdle(List<Player> Players)
        {
            if (PositionChangeCount-- < 0)
            {
                this.DesiredDirection = Vector2.Zero;
                this.DesiredDirection.X = (MainGame.FatManager.rand.Next(-100, 100) / 200f);
                this.DesiredDirection.Y = (MainGame.FatManager.rand.Next(-100, 100) / 200f);
                PositionChangeCount = MainGame.FatManager.rand.Next(50, 300);
            }

            for (int i = 0; i < Players.Count; i++)
            {
                if (Vector2.Distance(this.Position, Players[i].Position) < 350f)
                {
                    this.state = FatPersonState.Charge;
                }
            }

            if (MainGame.weaponManager.PipeBombs.Count != 0)
            {
                this.MinDist = 500f;
                this.index = -1;
                for (int i = 0; i < MainGame.weaponManager.PipeBombs.Count; i++)
                {
                    if (Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position) < MinDist)
                    {
                        this.MinDist = Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position);
                        this.index = i;
                    }
                }
                if (this.index != -1)
                {
                    this.state = FatPersonState.Charge;
                }
            }
        }

        /// <summary>
        /// Bombs take priority over players: with any bomb present the unit heads for the nearest
        /// one every frame, otherwise it chases a player, either the one Player.SaucedIndex names
        /// or its own nearest pick.
        /// </summary>
        public void UpdateCharge(List<MenuPlayer> Players)
        {
            if (MainGame.weaponManager.PipeBombs.Count == 0)
            {
                // When Player.SaucedIndex is 5, the value this class treats as no target, the unit
                // follows its own pick; any other value makes it chase that player.
                if (Player.SaucedIndex == 5)
                {
                    // The target is re-chosen when the lock counter runs out, independently of the
                    // steering timer below.
                    if (PersonLockCount-- < 0)
                    {
                        PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                        this.PersonIndex = FindNewPerson(Players);
                    }
                    if (UpdateDirectionCount-- < 0)
                    {
                        // Rejects the placeholder 5 on small lists and any index left out of range
                        // after the list shrinks; on failure it re-picks at once instead of
                        // steering, so the old heading is kept for this frame.
                        if (this.PersonIndex < Players.Count && Players[this.PersonIndex] != null)
                        {
                            // The heading is the unit vector to the player plus random jitter,
                            // renormalized and scaled by Speed, so its length is 3 to 5.
                            this.DesiredDirection = Vector2.Normalize(Players[this.PersonIndex].Position - this.Position);
                            // Next(-10, 10) yields -10 to 9, so each axis is steered by -1 to 0.9.
                            this.DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 10f;
                            this.DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 10f;
                            this.DesiredDirection.Normalize();
                            this.DesiredDirection *= this.Speed;
                            UpdateDirectionCount = MainGame.FatManager.rand.Next(20, 60);
                        }
                        else
                        {
                            PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                            this.PersonIndex = FindNewPerson(Players);
                        }
                    }
                }
                else
                {
                    // This branch steers every frame with no timer; resetting UpdateDirectionCount
                    // only matters once SaucedIndex returns to 5. The next lines use integer
                    // division: Next(-10, 10)/10 is -1 for a roll of -10 and 0 for every other
                    // roll, so each axis is nudged by -1 once in twenty rolls.
                    this.DesiredDirection = Vector2.Normalize(Players[Player.SaucedIndex].Position - this.Position);
                    this.DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Normalize();
                    this.DesiredDirection *= this.Speed;
                    UpdateDirectionCount = MainGame.FatManager.rand.Next(20, 60);
                }

                
            }
            else
            {
                // The search starts at 10000 with index 5 as the placeholder; the nearest bomb
                // within that range replaces it.
                this.MinDist = 10000f;
                this.index = 5;
                for (int i = 0; i < MainGame.weaponManager.PipeBombs.Count; i++)
                {
                    if (Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position) < MinDist)
                    {
                        this.MinDist = Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position);
                        this.index = i;
                    }
                }
                // If no bomb was picked, the index stays 5, and when that is not a valid slot the
                // unit re-picks a player target instead of steering.
                if (this.index < MainGame.weaponManager.PipeBombs.Count && MainGame.weaponManager.PipeBombs[index] != null)
                {
                    // Bomb chasing recomputes the heading every frame, unlike the timed player
                    // chase.
                    this.DesiredDirection = Vector2.Normalize(MainGame.weaponManager.PipeBombs[index].Position - this.Position);
                    this.DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Normalize();
                    this.DesiredDirection *= this.Speed;
                    UpdateDirectionCount = MainGame.FatManager.rand.Next(20, 60);
                }
                else
                {
                    PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                    this.PersonIndex = FindNewPerson(Players);
                }
            }
        }

        /// <summary>
        /// Mirrors the MenuPlayer overload, except that the timed player-chase jitter here also
        /// uses integer division, so it is -1 or 0 per axis.
        /// </summary>
        public void UpdateCharge(List<Player> Players)
        {
            if (MainGame.weaponManager.PipeBombs.Count == 0)
            {
                if (Player.SaucedIndex == 5)
                {
                    if (PersonLockCount-- < 0)
                    {
                        PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                        this.PersonIndex = FindNewPerson(Players);
                    }
                    if (UpdateDirectionCount-- < 0)
                    {
                        if (this.PersonIndex < Players.Count && Players[this.PersonIndex] != null)
                        {
                            this.DesiredDirection = Vector2.Normalize(Players[this.PersonIndex].Position - this.Position);
                            this.DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 10;
                            this.DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 10;
                            this.DesiredDirection.Normalize();
                            this.DesiredDirection *= this.Speed;
                            UpdateDirectionCount = MainGame.FatManager.rand.Next(20, 60);
                        }
                        else
                        {
                            PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                            this.PersonIndex = FindNewPerson(Players);
                        }
                    }
                }
                else
                {
                    this.DesiredDirection = Vector2.Normalize(Players[Player.SaucedIndex].Position - this.Position);
                    this.DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Normalize();
                    this.DesiredDirection *= this.Speed;
                    UpdateDirectionCount = MainGame.FatManager.rand.Next(20, 60);
                }


            }
            else
            {
                this.MinDist = 10000f;
                this.index = 5;
                for (int i = 0; i < MainGame.weaponManager.PipeBombs.Count; i++)
                {
                    if (Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position) < MinDist)
                    {
                        this.MinDist = Vector2.Distance(this.Position, MainGame.weaponManager.PipeBombs[i].Position);
                        this.index = i;
                    }
                }
                if (this.index < MainGame.weaponManager.PipeBombs.Count && MainGame.weaponManager.PipeBombs[index] != null)
                {
                    this.DesiredDirection = Vector2.Normalize(MainGame.weaponManager.PipeBombs[index].Position - this.Position);
                    this.DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    this.DesiredDirection.Normalize();
                    this.DesiredDirection *= this.Speed;
                    UpdateDirectionCount = MainGame.FatManager.rand.Next(20, 60);
                }
                else
                {
                    PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                    this.PersonIndex = FindNewPerson(Players);
                }
            }
        }

        /// <summary>
        /// Returns the index of the nearest player within 10000 units, or 5 if the list is empty or
        /// every player is farther away. Ties keep the earlier index because the comparison is
        /// strict; for example, distances 800, 300 and 300 give index 1.
        /// </summary>
        public int FindNewPerson(List<MenuPlayer> Players)
        {
            this.MinDist = 10000f;
            this.index = 5;
            for (int i = 0; i < Players.Count; i++)
            {
                if (Vector2.Distance(this.Position, Players[i].Position) < this.MinDist)
                {
                    this.MinDist = Vector2.Distance(this.Position, Players[i].Position);
                    this.index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Same search over Player positions.
        /// </summary>
        public int FindNewPerson(List<Player> Players)
        {
            this.MinDist = 10000f;
            this.index = 5;
            for (int i = 0; i < Players.Count; i++)
            {
                if (Vector2.Distance(this.Position, Players[i].Position) < this.MinDist)
                {
                    this.MinDist = Vector2.Distance(this.Position, Players[i].Position);
                    this.index = i;
                }
            }
            return index;
        }
    }
}
