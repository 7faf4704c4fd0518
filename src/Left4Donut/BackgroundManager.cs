/*
 * Builds a level from a map image and serves it to the rest of the game. Each pixel is one 10-unit
 * cell: red marks collision, green places grid objects, and blue marks areas and spawns power-ups
 * and interactive objects. GenerateWorld, first reached through LoadContent, splits those objects
 * into one GridObjectManager per screen. Update releases the contents of the screens around the
 * camera into shared lists, once each, and updates interactive objects. Draw and DrawShadows
 * render only that same screen window, so Update must run before them, and the collision and
 * pick-up queries read the arrays and lists built here.
 */
using System;
using Avatar_Jetpack;
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DynamicShadows;
using System.Collections.Generic;

namespace Left4Donut
{
    public class BackgroundManager
    {
        #region Vars

        public static Random rand = new Random();

        /// <summary>
        /// One entry per screen, indexed by world X divided by the screen width; GenerateWorld
        /// replaces it wholesale.
        /// </summary>
        public GridObjectManager[] WorldObjectTiles;
        Texture2D Map, Map1, Map2;

        Texture2D Background1, Background2;
        Texture2D BoardWalkTexture;
        public static Texture2D ActiveBackground;

        public static Texture2D WorldSpriteSheet;
        Texture2D StoreSprites;
        Texture2D ParkingSprites;

        Texture2D LeftBackground;

        /// <summary>
        /// Red channel of the map image, one byte per 10x10 cell indexed [x, y]; both
        /// CheckCollision overloads treat any value above zero as blocked.
        /// </summary>
        public byte[,] DataMap;
        /// <summary>
        /// Blue channel of the map image; CheckCollisionSafeZone treats the value 100 as a safe
        /// zone.
        /// </summary>
        public byte[,] AreaMap;

        /// <summary>
        /// Scratch cell indices for CheckCollision, kept as fields and overwritten on each call.
        /// </summary>
        int CollsionNextStepX;
        int CollsionNextStepY;

        public InteractiveObject Wall = new InteractiveObject(Vector2.Zero, false);

        /// <summary>
        /// Power-ups released from screens near the camera; CheckPowerUps removes entries as
        /// players collect them.
        /// </summary>
        public List<PowerUps> PowerUpds = new List<PowerUps>();
        public List<InteractiveObject> iObjects = new List<InteractiveObject>();
        /// <summary>
        /// Push-back step budget for one CheckCollision call, shared by the X and Y loops.
        /// </summary>
        int Tires = 0;

        /// <summary>
        /// Index of the screen under the camera and the clamped window of at most three screens
        /// around it; Update sets them and Draw and DrawShadows read them.
        /// </summary>
        public int XCenter = 0, XMin=0, XMax=0;

        #endregion

        public BackgroundManager()
        {
            
        }

        /// <summary>
        /// Loads every texture GenerateWorld switches between and then builds the first world, so
        /// it must run before any other member touches the maps.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            LeftBackground = content.Load<Texture2D>("World/LeftBackground");
            Map1 = content.Load<Texture2D>("World/WorldMap");
            Map2 = content.Load<Texture2D>("World/WorldMap2");

            Background1 = content.Load<Texture2D>("World/Background");
            Background2 = content.Load<Texture2D>("World/Background2");
            StoreSprites = content.Load<Texture2D>("World/GrocerySprites");
            ParkingSprites = content.Load<Texture2D>("World/ParkingLotSprites");

            WorldSpriteSheet = StoreSprites;
            GenerateWorld();
        }

        #region Methods

        /// <summary>
        /// Rebuilds all level data for Game1.GameHelper.level: even levels use the second map,
        /// background and parking sheet, odd levels the first set. Each pixel's colour is read at
        /// index x + y * Width, and its world position is the pixel position times 10. The owning
        /// screen is that world X divided by MapWidth; with a MapWidth of 1280, the pixel at x =
        /// 200 lies at 2000 and goes to screen 1.
        /// </summary>
        public void GenerateWorld()
        {
            if (Game1.GameHelper.level % 2 == 0)
            {
                ActiveBackground = Background2;
                WorldSpriteSheet = ParkingSprites;
                Map = Map2;
            }
            else
            {
                Map = Map1;
                ActiveBackground = Background1;
                WorldSpriteSheet = StoreSprites;
            }
            List<GridObjectManager> tempGOM = new List<GridObjectManager>();
            // Fresh lists drop the power-ups and interactive objects released from the previous
            // level.
            PowerUpds = new List<PowerUps>();
            iObjects = new List<InteractiveObject>();

            WorldObjectTiles = new GridObjectManager[Game1.GameHelper.NumberOfScreens];
            for (int i = 0; i < Game1.GameHelper.NumberOfScreens; i++)
            {
                tempGOM.Add(new GridObjectManager(i));
            }

            Color[] colorData = new Color[Map.Width * Map.Height];
            DataMap = new byte[Map.Width, Map.Height];

            AreaMap = new byte[Map.Width, Map.Height];
            
            Map.GetData<Color>(colorData);
            for (int x = 0; x < Map.Width; x++)
                for (int y = 0; y < Map.Height; y++)
                {
                    byte data = colorData[x + y * Map.Width].G;
                    // Green values of 0 and 1 place no object; any larger value is passed on as
                    // the object kind.
                    if (data > 1)
                    {
                        tempGOM[x * 10 / Game1.GameHelper.MapWidth].AddObject(new Vector2((x * 10), (y * 10)), data);
                    }
                    DataMap[x, y] = colorData[x + y * Map.Width].R;
                    AreaMap[x, y] = colorData[x + y * Map.Width].B;

                    // Blue values of 200 and up place nothing. Below that, the raw value goes to
                    // AddPowerUp, and the values 90, 120 and 150 also create an interactive object
                    // on the same screen.
                    byte powerUpdata = colorData[x + y * Map.Width].B;
                    if (powerUpdata < 200)
                    {
                        tempGOM[x * 10 / Game1.GameHelper.MapWidth].AddPowerUp(new Vector2(x * 10, y * 10), powerUpdata);
                        switch (powerUpdata)
                        {
                            case 90:
                                tempGOM[x * 10 / Game1.GameHelper.MapWidth].AddInteractiveObject(new SafeHouse(new Vector2(x*10,y*10)), false);
                                break;
                            case 120:
                                tempGOM[x * 10 / Game1.GameHelper.MapWidth].AddInteractiveObject(new Turret(new Vector2(x * 10, y * 10)), false);
                                break;
                            case 150:
                                tempGOM[x * 10 / Game1.GameHelper.MapWidth].AddInteractiveObject(new ClimaxActivator(new Vector2(x * 10, y * 10)), true);
                                break;
                        }
                        
                    }
                }
            // Replaces the array allocated above with the populated managers, in screen order.
            WorldObjectTiles = tempGOM.ToArray();
        }

        /// <summary>
        /// Derives the screen window from the camera's X: with MapWidth 1280 and camera X 2600,
        /// XCenter is 2, XMin 1 and XMax 3, clamped to the last screen index. Each screen in the
        /// window hands its fat people, power-ups and interactive objects to the shared lists only
        /// once, guarded by its AccountedFor flags, so those objects stay in the lists after the
        /// camera moves away.
        /// </summary>
        public void Update(Camera cam)
        {
            XCenter = (int)(cam.Position.X / Game1.GameHelper.MapWidth);
            XMin = Math.Max(XCenter - 1, 0);
            XMax = Math.Min(XCenter + 1, Game1.GameHelper.NumberOfScreens - 1);
            for (int i = XMin; i <= XMax; i++)
            {
                if (!WorldObjectTiles[i].FatPeopleAccountedFor)
                {
                    MainGame.FatManager.FatPeople.AddRange(WorldObjectTiles[i].FatPeople);
                    WorldObjectTiles[i].FatPeopleAccountedFor = true;
                }
                
                if(!WorldObjectTiles[i].PowerUpsAccountedFor)
                {
                    PowerUpds.AddRange(WorldObjectTiles[i].powerUps);
                    WorldObjectTiles[i].PowerUpsAccountedFor = true;
                }

                if (!WorldObjectTiles[i].InteractiveObjectsAccountedFor)
                {
                    WorldObjectTiles[i].InteractiveObjectsAccountedFor = true;
                    iObjects.AddRange(WorldObjectTiles[i].iObjects);
                }
            }

            // Updates each released interactive object against the players and removes it from the
            // list once it reports done.
            for (int i = 0; i < iObjects.Count; i++)
            {
                iObjects[i].Update(MainGame.Players);
                if(iObjects[i].done)
                {
                    iObjects.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Treats Position as a point moving by Direction and tests the cell it would enter on each
        /// axis separately, X first and then Y. When that cell is marked in DataMap, Position steps
        /// back by Direction until the cell ahead is free, with at most five steps shared by both
        /// axes. The result is false on every path; callers see the effect through the adjusted
        /// Position.
        /// </summary>
        public bool CheckCollision(ref Vector2 Position, ref Vector2 Direction)
        {
            CollsionNextStepX = (int)(Position.X + Direction.X) / 10;
            CollsionNextStepY = (int)(Position.Y + Direction.Y) / 10;
            Tires = 0;
            if (CollsionNextStepX > -1 && CollsionNextStepY > -1)
            {
                if (DataMap[CollsionNextStepX, (int)(Position.Y / 10)] > 0)
                {
                    while(DataMap[CollsionNextStepX, (int)(Position.Y / 10)] > 0 && Tires++ < 5)
                        {
                            Position.X -= Direction.X;
                            CollsionNextStepX = (int)(Position.X + Direction.X) / 10;
                            if (Direction.X < 0.01f)
                                break;
                        }

                }

                if (DataMap[(int)(Position.X / 10), CollsionNextStepY] > 0)
                {

                    while (DataMap[(int)(Position.X / 10), CollsionNextStepY] > 0 && Tires++ < 5)
                    {
                        Position.Y -= Direction.Y;
                        CollsionNextStepY = (int)(Position.Y + Direction.Y) / 10;
                        if (Direction.Y < 0.01f)
                            break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when the player stands in a cell whose blue map value is exactly 100; the cell
        /// index is the position divided by 10.
        /// </summary>
        public bool CheckCollisionSafeZone(Player Play)
        {
            return AreaMap[(int)Play.Position.X / 10, (int)Play.Position.Y / 10] == 100;
        }

        /// <summary>
        /// A power-up within 50 units of the player is collected, with the pick-up sound and a
        /// yellow notification. Weapons replace the current weapon. The pipe bomb is taken only if
        /// the player does not already hold one; otherwise it stays on the map.
        /// </summary>
        public void CheckPowerUps(Player player)
        {
            for (int i = 0; i < PowerUpds.Count; i++)
            {
                if (Vector2.Distance(player.Position, PowerUpds[i].Position) < 50)
                {
                    switch (PowerUpds[i].Type)
                    {
                        case PowerUps.PowerUpType.flamethrower:
                            SoundManager.GetPowerUp();
                            player.ChangeWeapon(WeaponManager.WeaponType.flamethrower);
                            Notification.AddNote(player.Name + " Picked Up Flamethrower", Color.Yellow);
                            PowerUpds.RemoveAt(i);
                            break;
                        case PowerUps.PowerUpType.shotgun:
                            SoundManager.GetPowerUp();
                            player.ChangeWeapon(WeaponManager.WeaponType.shotgun);
                            Notification.AddNote(player.Name + " Picked Up Shotgun", Color.Yellow);
                            PowerUpds.RemoveAt(i);
                            break;
                        case PowerUps.PowerUpType.rocket:
                            SoundManager.GetPowerUp();
                            player.ChangeWeapon(WeaponManager.WeaponType.rocket);
                            Notification.AddNote(player.Name + " Picked Up Rocket Launcher", Color.Yellow);
                            PowerUpds.RemoveAt(i);
                            break;
                        case PowerUps.PowerUpType.pipeBomb:
                            if (!player.HasPipeBomp)
                            {
                                SoundManager.GetPowerUp();
                                PowerUpds.RemoveAt(i);
                                player.HasPipeBomp = true;
                                Notification.AddNote(player.Name + " Picked Up Cake Bomb", Color.Yellow);
                            }
                            break;
                    }
                }
            }
        }

        public void DrawPowerUps(SpriteBatch sprite, Camera camera)
        {
            for (int i = 0; i < PowerUpds.Count; i++)
            {
                PowerUpds[i].Draw(sprite, camera);
            }
        }

        /// <summary>
        /// Point test without movement: true when the 10-unit cell containing Position is marked in
        /// DataMap.
        /// </summary>
        public bool CheckCollision(ref Vector2 Position)
        {
            return DataMap[(int)Position.X / 10, (int)(Position.Y / 10)] > 0;
        }

        #endregion

        /// <summary>
        /// Draws back to front. First the extra left background, only while camera X is below 1000,
        /// then one background copy per screen in the Update window at its MapWidth offset. Those
        /// screens' grid objects follow, then every released interactive object.
        /// </summary>
        public void Draw(SpriteBatch sprite, Camera cam)
        {
            if (cam.Position.X < 1000)
            {
                // Placed 1280 units left of the world origin, ahead of screen 0.
                sprite.Draw(LeftBackground, new Vector2(-1280, 0) - cam.Position, Color.White);
            }


            for (int i = XMin; i <= XMax; i++)
            {
                sprite.Draw(ActiveBackground, new Vector2(Game1.GameHelper.MapWidth * i, 0) - cam.Position, Color.White);

            }


            for (int i = XMin; i <= XMax; i++)
            {
                WorldObjectTiles[i].Draw(sprite, cam);
            }

           
                for (int i = 0; i < iObjects.Count; i++)
                    iObjects[i].Draw(sprite, cam);

        }

        /// <summary>
        /// Casts shadows from the given light for the same screen window Draw uses.
        /// </summary>
        public void DrawShadows(LightSource light)
        {

            for (int i = XMin; i <= XMax; i++)
            {
                WorldObjectTiles[i].DrawShadows(light);
            }
        }
    }
}
