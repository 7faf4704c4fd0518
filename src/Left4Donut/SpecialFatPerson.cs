/*
 * Enemy unit with three special behaviours (boomer, hunter, tank) chosen by SpecialType. The
 * constructor sets the sprite frames, speed, health and a coloured light per type, then registers
 * the unit in MainGame.FatManager.SpecialPeople. Each Update runs the type's behaviour, moves the
 * light and shadow hull into screen space, checks collisions and calls the base update. The
 * behaviours share three counters: PersonLockCount times retargeting, UpdateDirectionCount times
 * steering changes, and PersonIndex holds the target chosen by FindNewPerson. Charging picks the
 * charge frame in Draw.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DynamicShadows;
using Left4Donut.Shadow;
using Avatar_Jetpack;

namespace Left4Donut
{
    public class SpecialFatPerson : Unit
    {
        int Type;

        float Scale = 1.0f;

        /// <summary>
        /// Half the source frame size, used as the rotation and scale pivot so the sprite turns
        /// about its centre.
        /// </summary>
        Vector2 Offset;

        Rectangle SourceRectangle;
        Rectangle ChargeSourceRectangle;

        bool Charging = false;

        /// <summary>
        /// Countdown to the next random drift direction in UpdateIdle.
        /// </summary>
        int PositionChangeCount = 0;
        /// <summary>
        /// Boomer cooldown between Sauce calls. It starts at 0 and is decremented before the check,
        /// so the first close approach triggers Sauce at once.
        /// </summary>
        int SauceCount = 0;

        float DistToPerson;

        int WaitCount = 0;
        /// <summary>
        /// 5 is also what FindNewPerson returns when no living player is found. A behaviour acts
        /// only on an index below Players.Count and otherwise picks again.
        /// </summary>
        int PersonIndex = 5;
        /// <summary>
        /// Retarget countdown, compared before the decrement. Starting at 0, the first check sees 0
        /// and does not retarget; the next one sees -1 and does.
        /// </summary>
        int PersonLockCount = 0;
        int UpdateDirectionCount = 0;

        public LightSource light;

        /// <summary>
        /// The health argument is added to the type's base health, e.g. a tank created with 8 gets
        /// 200.
        /// </summary>
        public SpecialFatPerson(Vector2 Position, int health, SpecialType state)
            : base(Position, new Vector2(1.0f,-1.0f))
        {
            sType = state;
            switch (sType)
            {
                case SpecialType.boomer:
                   SourceRectangle = new Rectangle(150,0,75,75);
                    ChargeSourceRectangle = new Rectangle(150, 75, 75, 75);
                    Speed = 7f;
                    this.health = 12+health;
                    light = new LightSource(ShadowManager.lightRingTexture, Color.Green, 700.0f, Position);

                    break;
                case SpecialType.hunter:
                    SourceRectangle = new Rectangle(75,0,75,75);
                    ChargeSourceRectangle = new Rectangle(75, 75, 75, 75);
                    Speed = 8f;
                    this.health = 14 + health;
                    light= new LightSource(ShadowManager.lightRingTexture, Color.Brown, 700.0f, Position);

                    break;
                case SpecialType.tank:
                    SourceRectangle = new Rectangle(225,0,150,150);
                    ChargeSourceRectangle = new Rectangle(225, 150, 150, 150);
                    Scale = 1f;
                    Speed = 10f;
                    this.health = 192 + health;
                    light = new LightSource(ShadowManager.lightRingTexture, Color.Yellow, 1700.0f, Position);

                    break;

                default:
                    break;
            }
            // Add this Person to the List
            MainGame.FatManager.SpecialPeople.Add(this);
            // Integer division: a 75x75 frame gives an Offset of (37, 37), and the tank's 150x150
            // frame gives (75, 75).
            Offset = new Vector2(SourceRectangle.Width / 2, SourceRectangle.Height / 2);
            Type = 0;

            // A 50x50 square shadow hull with a placeholder position; Update moves it to the
            // unit's screen position every frame.
            cHull = new ConvexHull(Game1.graphics.GraphicsDevice, new Vector2[]{new Vector2(0,0),new Vector2(0,50), new Vector2(50,50), new Vector2(50,0)}, Color.Black, new Vector2(640, 140));

        }

       
        public override void Update(Camera camera, List<Player> Players)
        {
            // The behaviour runs before base.Update, so the DesiredDirection or Direction it sets
            // is used in the same frame.
            UpdateState();

            // The light is placed at the unit's screen position; the hull also subtracts Origin so
            // its corner aligns with the sprite.
            light.Position = Position - camera.Position;
            cHull.Position = Position - camera.Position - Origin;
            CheckCollsion();
            base.Update(camera);
                    
        }
        public void DrawShadows(LightSource light)
        { 
        }
        public override void Draw(SpriteBatch sprite, Camera camera)
        {
            if (!Charging)
            {
                // Drawn half a turn from Rotation, pivoting about Offset.
                sprite.Draw(GlobalResourceLibrary.EnemyImage, Position - camera.Position, SourceRectangle, Color.White, Rotation + MathHelper.Pi, Offset, Scale, SpriteEffects.None, 0.0f);
            }
            else
            {
                sprite.Draw(GlobalResourceLibrary.EnemyImage, Position - camera.Position, ChargeSourceRectangle, Color.White, Rotation + MathHelper.Pi, Offset, Scale, SpriteEffects.None, 0.0f);
            }

            base.Draw(sprite, camera);
        }

        #region Special People Updates

        public void UpdateState()
        {
            switch (sType)
            {
                case SpecialType.tank:
                    UpdateTank();
                    break;
                case SpecialType.hunter:
                    UpdateHunter();
                    break;
                case SpecialType.boomer:
                    UpdateBoomer();
                    break;
            }
        }

        void UpdateSmoker()
        {
        }

        void UpdateHunter()
        {

            // A new lock time of 100 to 999 updates means the hunter keeps its target for that
            // long unless the target index becomes invalid.
            if (PersonLockCount-- < 0)
            {
                PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                PersonIndex = FindNewPerson();
            }

            UpdateDirectionCount--;
            if (PersonIndex < MainGame.Players.Count && MainGame.Players[PersonIndex] != null)
            {
                DistToPerson = Vector2.Distance(MainGame.Players[PersonIndex].Position, Position);

                // Beyond 150 units the hunter chases. Within 150 it charges straight at the
                // target.
                if ((DistToPerson) > 150)
                {
                    Charging = false;
                    // Chase said dude!
                    if (UpdateDirectionCount < 0)
                    {
                        // Each axis gets an extra offset of rand.Next(-10, 10) / 5f, i.e. -2.0 to
                        // 1.8, before renormalising, so the chase heading can swing far off the
                        // direct line. It is refreshed every 10 to 19 updates.
                        DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                        DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 5f;
                        DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 5f;
                        DesiredDirection.Normalize();
                        DesiredDirection *= Speed;
                        UpdateDirectionCount = MainGame.FatManager.rand.Next(10, 20);
                    }

                }
                else
                {
                    Charging = true;
                    // Charge Dude!
                    DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                    // The charge runs at twice Speed (16 for a hunter). Setting Direction as well
                    // as DesiredDirection makes the turn immediate instead of eased.
                    DesiredDirection *= Speed*2;
                    Direction = DesiredDirection;

                }
            }
            else
            {
                PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                PersonIndex = FindNewPerson();
            }
        }

        void UpdateBoomer()
        {

            if (PersonLockCount-- < 0)
            {
                PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                PersonIndex = FindNewPerson();
            }
            UpdateDirectionCount--;
            SauceCount--;

            // Charging stays false by default here; only the close branch sets it, which switches
            // Draw to the charge frame.
            if (PersonIndex < MainGame.Players.Count && MainGame.Players[PersonIndex] != null)
            {
                Charging = false;
                DistToPerson = Vector2.Distance(MainGame.Players[PersonIndex].Position, Position);

                if ((DistToPerson) > 150)
                {
                    // Chase said dude!
                    if (UpdateDirectionCount < 0)
                    {
                        // Same jittered chase as the hunter, using the boomer's Speed of 7.
                        DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                        DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 5f;
                        DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 5f;
                        DesiredDirection.Normalize();
                        DesiredDirection *= Speed;
                        UpdateDirectionCount = MainGame.FatManager.rand.Next(10, 20);
                    }
                }
                else
                {
                    Charging = true;
                    // Fat Sauce 
                    if (SauceCount < 0)
                    {
                        // Sauce reaches the target at most once every 600 updates while the boomer
                        // stays within 150.
                        SauceCount = 600;
                        MainGame.Players[PersonIndex].Sauce();
                    }
                    DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                    // Scaling to 0.001 nearly stops the boomer while it faces its target.
                    DesiredDirection *= 0.001f;
                    Direction = DesiredDirection;
                }
            }
            else
            {
                PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                PersonIndex = FindNewPerson();
            }
        }

       

        void UpdateTank()
        {

            if (PersonLockCount-- < 0)
            {
                PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                PersonIndex = FindNewPerson();
                WaitCount = 0;// Start the charge wait count over!
            }
            UpdateDirectionCount--;

            if (PersonIndex < MainGame.Players.Count && MainGame.Players[PersonIndex] != null)
            {
                DistToPerson = Vector2.Distance(MainGame.Players[PersonIndex].Position, Position);

                // The tank engages from farther out than the others, at 300 units.
                if ((DistToPerson) > 300)
                {
                    Charging = false;
                    // Chase said dude!
                    if (UpdateDirectionCount < 0)
                    {
                        // The tank chases along the direct line with no random jitter.
                        DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                        DesiredDirection *= Speed;
                        UpdateDirectionCount = MainGame.FatManager.rand.Next(10, 20);
                    }

                }
                else
                {
                    // The tank must stay within 300 for 121 updates before charging. Once past
                    // that, it keeps charging until a retarget resets WaitCount.
                    if (WaitCount++ > 120)
                    {
                        Charging = true;
                        // Charge Dude!
                        DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                        // The charge runs at three times Speed, 30 for a tank. Only
                        // DesiredDirection is set, unlike the hunter.
                        DesiredDirection *= Speed * 3;

                    }
                    else
                    {
                        Charging = false;
                        DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                        // While winding up, the tank creeps toward the target at 0.01.
                        DesiredDirection *= 0.01f;
                    }
                }
            }
            else
            {
                // Pick a New Person!
                PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                // Retargeting resets the wind-up, so a new target always gets the full 121-update
                // wait.
                PersonIndex = FindNewPerson();
                WaitCount = 0;// Start the charge wait count over!
            }
        }

        public void UpdateIdle()
        {
            if(PositionChangeCount-- < 0)
            {
                DesiredDirection = Vector2.Zero;
                // Each axis drifts by rand.Next(-100, 100) / 200f, i.e. -0.5 to 0.495, and this
                // holds for 50 to 299 updates.
                DesiredDirection.X = MainGame.FatManager.rand.Next(-100, 100) / 200f;
                DesiredDirection.Y = MainGame.FatManager.rand.Next(-100, 100) / 200f;
                PositionChangeCount = MainGame.FatManager.rand.Next(50, 300);
            }
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (Vector2.Distance(Position, MainGame.Players[i].Position) < 600)// If The fat person is this close
                {
                }
            }

        }
        public void UpdateCharge()
        {

            if (PersonLockCount-- < 0)
            {
                PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                PersonIndex = FindNewPerson();
            }
            // Steering is only recomputed when its countdown expires, every 20 to 59 updates.
            // Between expiries the last DesiredDirection stands.
            if (UpdateDirectionCount-- < 0 )
            {
                if (PersonIndex < MainGame.Players.Count && MainGame.Players[PersonIndex] != null)
                {
                    DesiredDirection = Vector2.Normalize(MainGame.Players[PersonIndex].Position - Position);
                    DesiredDirection.X += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    DesiredDirection.Y += MainGame.FatManager.rand.Next(-10, 10) / 10;
                    DesiredDirection.Normalize();
                    DesiredDirection *= Speed;
                    UpdateDirectionCount = MainGame.FatManager.rand.Next(20, 60);
                }
                else
                {
                    PersonLockCount = MainGame.FatManager.rand.Next(100, 1000);
                    PersonIndex = FindNewPerson();
                }
        }
        }
        #endregion


        /// <summary>
        /// Returns the index of the nearest player who is not down and lies within 10000 units. On
        /// equal distances the earlier index wins. If no player qualifies, it returns 5.
        /// </summary>
        public int FindNewPerson()
        {
            float MinDist = 10000;
            int Index = 5;
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (!MainGame.Players[i].PlayerDown)// Get Living Players only
                {
                    if (Vector2.Distance(Position, MainGame.Players[i].Position) < MinDist)
                    {
                        MinDist = Vector2.Distance(Position, MainGame.Players[i].Position);
                        Index = i;
                    }
                }
            }
            return Index;
        }
    }
}
