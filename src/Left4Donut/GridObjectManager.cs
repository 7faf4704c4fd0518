/*
 * Holds the contents of one horizontal map section identified by the index x: scenery from the
 * world sprite sheet with optional shadow hulls, fat people, lanterns, power-ups and interactive
 * objects. The constructor places fat people and lanterns at random within the section's span.
 * Callers feed in scenery, power-ups and interactive objects through the Add methods using byte
 * codes. Draw moves every hull to screen space as it paints, so DrawShadows depends on Draw having
 * already run this frame for the current camera.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using DynamicShadows;


namespace Left4Donut
{
    public class GridObjectManager
    {
        //MAIN Objects List
        List<PosObject> Objects;
        public List<Unit> FatPeople;
        public List<PowerUps> powerUps;
        public List<InteractiveObject> iObjects;

        int FatPersonHealth = 5;

        public bool FatPeopleAccountedFor = false;
        public bool PowerUpsAccountedFor = false;

        public List<Lantern> lanterns = new List<Lantern>();

        public bool InteractiveObjectsAccountedFor = false;

        /// <summary>
        /// Health grows with the section index by integer division: sections 0-7 give 0, 8-15 give
        /// 1, and section 20 gives 2. The level number is added when each fat person is created.
        /// </summary>
        public GridObjectManager(int x)
        {
            //dif slide
            FatPersonHealth = x / 8;

            //MAIN Objects List
            Objects = new List<PosObject>();
            FatPeople = new List<Unit>();
            iObjects = new List<InteractiveObject>();

            // Sections 0, 1, 12 and 13 get no fat people; every other section gets 20 to 29,
            // because Next's upper bound is exclusive.
            if (x > 1 && x != 12 && x!=13)
            {
                int FatPersonNum = BackgroundManager.rand.Next(20, 30);

                for (int i = 0; i < FatPersonNum; i++)
                {
                    // X falls inside this section's span, from x*MapWidth to one MapWidth further,
                    // and Y is between 50 and 669.
                    FatPeople.Add(new FatPerson(new Vector2(x * Game1.GameHelper.MapWidth + BackgroundManager.rand.Next(Game1.GameHelper.MapWidth), BackgroundManager.rand.Next(50,670)), FatPersonHealth + Game1.GameHelper.level, FatPerson.FatPersonState.idle));
                }                        
            }

            powerUps = new List<PowerUps>();
            lanterns = new List<Lantern>();
            // Places zero to four lanterns, spread the same way as the fat people.
            int lanterncount = BackgroundManager.rand.Next(0, 5);
            for (int i = 0; i < lanterncount; i++)
            {
                lanterns.Add(new Lantern(new Vector2(x * Game1.GameHelper.MapWidth + BackgroundManager.rand.Next(Game1.GameHelper.MapWidth), BackgroundManager.rand.Next(50, 670))));
            }
        }
        /// <summary>
        /// Cycles the value through 0 to 4, wrapping 4 back to 0.
        /// </summary>
        private void NextPType(ref int PType)
        {
            if (PType < 4)
                PType++;
            else
                PType = 0;
        }

				 ///<***********************************************>
				 ///<AddObject>
				 ///<params>
				 ///Vector2 Position, byte GValue
				 ///</params>
				 ///<summary>
				 ///Adds an object such as a tree, fence, or grave to the main array
				 ///</summary>
				 ///</AddObject>
        public void AddObject(Vector2 Position, byte GValue)
        {
            // PosObject is a struct, so it is filled in completely before being copied into the
            // list.
            PosObject NewObj = new PosObject();
            NewObj.Position = Position;

            Vector2[] slideVectors = new Vector2[4];
            // Even levels read codes 115-155 against one layout of the sheet, and odd levels read
            // codes 120-170 against another. An unmatched code leaves Source as a zero-sized
            // rectangle, but the object is still added.
            if (Game1.GameHelper.level % 2 == 0)
            {
                switch (GValue)
                {
                    case 115:
                        NewObj.Source =  new Rectangle(0, 0, 105, 200);
                        break;
                    case 125:
                        NewObj.Source = new Rectangle(105, 0, 105, 200);
                        break;
                    case 135:
                        NewObj.Source = new Rectangle(210, 0, 105, 200);
                        break;
                    case 145:
                        NewObj.Source = new Rectangle(317, 0, 105, 200);
                        break;
                    case 155:
                        NewObj.Source = new Rectangle(423, 0, 205, 200);
                        // Code 155 also places a StreetLight 15 to the right of and 140 below the
                        // object's position.
                        iObjects.Add(new StreetLight(Position + new Vector2(15, 140)));
                        break;
                }
            }
            else
            {
                switch (GValue)
                {
                    case 120:
                        NewObj.Source = new Rectangle(0, 0, 500, 120);
                        break;
                    case 130:
                        NewObj.Source = new Rectangle(0 + 145, 0 + 250, 105, 90);
                        break;
                    case 140:
                        NewObj.Source = new Rectangle(0 + 800, 0, 126, 95);
                        break;
                    case 150:
                        NewObj.Source = new Rectangle(0, 0 + 120, 619, 130);
                        break;
                    case 160:
                        NewObj.Source = new Rectangle(0 + 619, 0 + 120, 377, 130);
                        break;
                    case 170:
                        NewObj.Source = new Rectangle(0, 0 + 250, 145, 150);
                        break;
                 }
            }

            Objects.Add(NewObj);
        }

 				 ///<***********************************************>
				 ///<AddPowerUps>
				 ///<params>
				 ///Vector2 Position, byte BValue
				 ///</params>
				 ///<summary>
				 ///Adds a power up
				 ///</summary>
				 ///</AddPowerUps>
        /// <summary>
        /// Sets a certian power type down for a given position
        /// </summary>
        public void AddPowerUp(Vector2 Position, byte BValue)
        {
            // Codes 110, 140, 100 and 160 place flamethrower, shotgun, rocket and pipe-bomb
            // pickups; 120, 130 and any other value add nothing.
            switch (BValue)
            {
                case 110:
                    powerUps.Add(new PowerUps(Position, PowerUps.PowerUpType.flamethrower, false));
                    break;
                case 120:
                case 130:
                    //nothing
                    break;
                case 140:
                    powerUps.Add(new PowerUps(Position, PowerUps.PowerUpType.shotgun, false));
                    break;
                case 100:
                    powerUps.Add(new PowerUps(Position, PowerUps.PowerUpType.rocket, false));
                    break;
                case 160:
                    powerUps.Add(new PowerUps(Position, PowerUps.PowerUpType.pipeBomb, false));
                    break;
            }
        }

				 ///<***********************************************>
				 ///<AddInteractiveObject>
				 ///<params>
				 ///InteractiveObject Object, bool wall
				 ///</params>
				 ///<summary>
				 ///Adds a corral item or generator part
				 ///</summary>
				 ///</AddInteractiveObject>
        public void AddInteractiveObject(InteractiveObject Object, bool wall)
        {
            if (wall)
            {
                // Adding a wall removes every fat person already in this section.
                FatPeople.Clear();
            }

            iObjects.Add(Object);

        }

				 ///<***********************************************>
				 ///<Draw>
				 ///<params>
				 ///SpriteBatch sprite, Camera Cam
				 ///</params>
				 ///<summary>
				 ///Iterate and draw all objects - updates position based on camera.
				 ///</summary>
				 ///</Draw>
				 ///<***********************************************>
        public void Draw(SpriteBatch sprite, Camera Cam)
        {
            
            for (int i = 0; i < Objects.Count; i++)
            {
				// Hull positions are rewritten in screen space on each draw. The hull is a
				// reference, so the change reaches it even though Objects[i] returns a copy of the
				// struct.
				if(Objects[i].hull != null)
				{
				Objects[i].hull.Position = Objects[i].Position - Cam.Position;
				}
                sprite.Draw(BackgroundManager.WorldSpriteSheet, Objects[i].Position - Cam.Position, Objects[i].Source, Color.White);
            }
            for (int i = 0; i < lanterns.Count; i++) { lanterns[i].Draw(sprite, Cam); }
        }
		 public void DrawShadows(LightSource light)
		{
			 for (int i = 0; i < Objects.Count; i++)
            {
				if(Objects[i].hull != null)
				{
				// Relies on the screen-space hull positions set by the latest Draw call.
				Objects[i].hull.DrawShadows(light);
				}
                
            }
		}
        public struct PosObject
        {
            public Vector2 Position;
            public Rectangle Source;
			
			/// <summary>
			/// AddObject never sets this field, so objects added there have no hull and cast no
			/// shadow.
			/// </summary>
			public ConvexHull hull;
        }
    }
}
