/*
 * Runs one play session: shared sprite collections, numbered tile maps, per-frame updates, and
 * scene and HUD drawing. update lets the player, enemies, particles, bullets, player bullets and
 * bonuses act in that order. Anything they spawn goes into fresh lists that are merged only after
 * all loops. It then spawns enemies from the map's wave layers or, in infinite mode, at random.
 * draw reads the same state and scrolls two background layers by the frame counter faoff. Enemy
 * classes read playerBullets through the static collections.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
namespace SelreFen
{
	
	public class GameCore: Core
	{

        /// <summary>
        /// Static, so sprite classes can reach them; each new GameCore replaces them.
        /// </summary>
        public static Collection<Sprite> enemies;
		public static Collection<Sprite> particles;
		public static Collection<Sprite> bullets;
		public static Collection<Sprite> playerBullets;
        public static Collection<Sprite> bonus;
		public TiledMax.Map mapLevel;

		int fore;
		int aft;
		
		/// <summary>
		/// Index of the first map layer holding enemy placements; wave sublevel uses layer
		/// levelstart + sublevel.
		/// </summary>
		int levelstart; //1st level
		int level;
		int sublevel;

		/// <summary>
		/// Frames left before the next wave once the field is clear; reset to countfrom.
		/// </summary>
		int countdown;

		bool inf = false;

		Sce.PlayStation.HighLevel.GameEngine2D.RawSpriteTileList forelist;
		Sce.PlayStation.HighLevel.GameEngine2D.RawSpriteTileList aftlist;
		/// <summary>
		/// Static, so the level reached outlives this instance for continueGame; set back to 0
		/// after the last level.
		/// </summary>
		private static int continueLevel = 0; 
		
		/// <summary>
		/// If the map fails to open, the exception is swallowed and mapLevel keeps its previous
		/// value.
		/// </summary>
		public void continueGame()
		{
			level = continueLevel;
			try {
				mapLevel = TiledMax.Map.Open ("/Application/Resources/Maps/map-" + level + ".tmx");
				updateForeAft ();
			} catch (Exception) {
				
			}
		}
		
		public void infGame()
		{
			inf = true;
			level = -1; //never load more levels
			try {
				mapLevel = TiledMax.Map.Open ("/Application/Resources/Maps/map-7.tmx");
				updateForeAft ();
			} catch (Exception) {
				
			}
		}
		
		public GameCore (Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo tex)
		{
			fore = 2;
			aft = 1;
			
			enemies = new Collection<Sprite>();
			particles = new Collection<Sprite>();
			bullets = new Collection<Sprite>();
			playerBullets = new Collection<Sprite>();	
			bonus = new Collection<Sprite>();
			
			forelist = new RawSpriteTileList (tex);
			aftlist = new RawSpriteTileList (tex);
			
			level = 0;
			try {
				mapLevel = TiledMax.Map.Open ("/Application/Resources/Maps/map-" + level + ".tmx");
				updateForeAft ();
			} catch (Exception) {
				
			}

			levelstart = 3;
			sublevel = 0;
			// Field initializers run before this body, so countfrom and player already exist here.
			countdown = countfrom;
			
			player.newPlayer();
			player.lives = 3;
		}
		
		
		Sprite player = new Sprite();

		int faoff = 0;

		int countfrom = 100;

		Random r = new Random ();

		public int update(Buttons b)
		{
			// With no lives left, the frame only waits for cross. It then resets lives, score,
			// combo state and level progress and switches mode.
			if (player.lives == 0)
			{
				if (b.crossp)
				{
					AppMain.mode = AppMain.MODE_DEAD;
					player.lives = 3;
					player.score = 0;
					player.newPlayer();
					countdown = countfrom;
					sublevel = 0;
					level = 0;
				}
				return 0;
			}
			
			
			// Removals and spawns are held in separate lists, because changing a collection inside
			// its own foreach makes the enumerator throw.
			Collection<Sprite> killFrom = new Collection<Sprite>();
			
			Collection<Sprite> getEnemies = new Collection<Sprite>();
			Collection<Sprite> getParticles = new Collection<Sprite>();
			Collection<Sprite> getBullets = new Collection<Sprite>();
			Collection<Sprite> getPBullets = new Collection<Sprite>();
			Collection<Sprite> getBonus = new Collection<Sprite>();
			
			
			// faoff counts frames and serves as the scroll offset passed to sprites, the
			// background shift in draw and the infinite-mode spawn timer.
			faoff++;
			
			int playerDied = player.update(b, faoff, player, mapLevel, getParticles, getPBullets, getBullets, getEnemies);
			if (playerDied == Sprite.UPDATE_DIED)
			{
				// The score is submitted when lives reach zero. The player is still respawned, but
				// the check at the top stops later frames.
				player.lives--;
				
				if (player.lives == 0)
				{
					AppMain.score.gotScore(player.score);
				}
				
				player.newPlayer();
				getParticles.Add(Sprite.beam(player.x, player.y, 0));
				getParticles.Add(Sprite.beam(player.x, player.y, 90));
				getParticles.Add(Sprite.beam(player.x, player.y, 180));
				getParticles.Add(Sprite.beam (player.x, player.y, 270));
				AppMain.smoothdownup?.Play();
			}
			
			killFrom.Clear();
			
			foreach ( Sprite spr in enemies )
			{
				int result = spr.update(b, faoff, player, mapLevel, getParticles, getPBullets, getBullets, getEnemies);
				
				
				
				if (result == Sprite.UPDATE_DIED)
				{
					killFrom.Add (spr);
					// Score is points times the current combo. The first kill only sets comboOn;
					// each later kill adds 1 to combo, capped at 50.
					player.score += spr.points * player.combo;
					
					if (player.comboOn)
					{
						if (player.combo < 50) player.combo++;
					}
					else player.comboOn = true;
					
					
					
					// The limit counts bonuses already on the field. A Baster drops one half the
					// time, a Creaper one time in five.
					if (bonus.Count < 5)
					{
						if (spr is Baster)
							if (Sprite.r.Next(2) == 0)
							{
							getBonus.Add(new Bonus(spr.x, spr.y));
						}
						
						if (spr is Creaper)
							if (Sprite.r.Next(5) == 0)
						{
							getBonus.Add (new Bonus(spr.x, spr.y));
						}
					}
					
					getParticles.Add(Sprite.beam(spr.x, spr.y, 0));
					getParticles.Add(Sprite.beam(spr.x, spr.y, 90));
					getParticles.Add(Sprite.beam(spr.x, spr.y, 180));
					getParticles.Add(Sprite.beam (spr.x, spr.y, 270));
				}
			}
			
			foreach ( Sprite spr in killFrom  )
				enemies.Remove(spr);
			
			
			killFrom.Clear();
			
			foreach ( Sprite spr in particles )
			{
				int result = spr.update(b, faoff, player, mapLevel, getParticles, getPBullets, getBullets, getEnemies);
				
				if (result == Sprite.UPDATE_DIED)
				{
					killFrom.Add (spr);
				}
			}
			
			foreach ( Sprite spr in killFrom  )
				particles.Remove(spr);
			
			
			killFrom.Clear();
			
			foreach ( Sprite spr in bullets )
			{
				int result = spr.update(b, faoff, player, mapLevel, getParticles, getPBullets, getBullets, getEnemies);
				
				if (result == Sprite.UPDATE_DIED)
					killFrom.Add (spr);
			}
			
			foreach ( Sprite spr in killFrom  )
				bullets.Remove(spr);
			
			killFrom.Clear();
			
			foreach ( Sprite spr in playerBullets )
			{
				int result = spr.update(b, faoff, player, mapLevel, getParticles, getPBullets, getBullets, getEnemies);
				
				if (result == Sprite.UPDATE_DIED)
					killFrom.Add (spr);
			}
			
			foreach ( Sprite spr in killFrom  )
				playerBullets.Remove(spr);

			killFrom.Clear();
			
			foreach ( Sprite spr in bonus )
			{
				int result = spr.update(b, faoff, player, mapLevel, getParticles, getPBullets, getBullets, getEnemies);
				
				if (result == Sprite.UPDATE_DIED)
				{
					killFrom.Add (spr);
					AppMain.beepup?.Play();
					if (spr is Bonus)
					{
						switch(((Bonus)spr).type)
						{
						// Bombs, lives and mines stop at 8, matching the eight icons the HUD
						// draws; gun and missile rates have no cap.
						case Bonus.BONUS_BOMB: if (player.bombs < 8) player.bombs++; break;
						case Bonus.BONUS_GUN: player.brate++; break;
						case Bonus.BONUS_LIFE: if (player.lives < 8) player.lives++; break;
						case Bonus.BONUS_MINE: if (player.mines < 8) player.mines++; break;
						case Bonus.BONUS_MISSILE: player.mrate++; break;
						}
					}
				}
			}
			
			foreach ( Sprite spr in killFrom  )
				bonus.Remove(spr);
			
			
			// New sprites join only now, so they first act next frame.
			foreach ( Sprite spr in getEnemies )
				enemies.Add(spr);
			
			foreach ( Sprite spr in getBullets )
				bullets.Add(spr);
			
			foreach ( Sprite spr in getParticles )
				particles.Add(spr);
			
			foreach ( Sprite spr in getPBullets )
				playerBullets.Add(spr);
			
			foreach ( Sprite spr in getBonus )
				bonus.Add(spr);
			
			
			if (inf)
			{
				
				countdown--;
				
				// Spawns every 50 frames, or at once on an empty field. r.Next(8) gives 0..7 and
				// each value has a branch, so newEnemy is always set.
				if (faoff % 50 == 0 || enemies.Count == 0)
				{
					int ra = r.Next(8);
					Sprite newEnemy = null;
					
					if (ra == 0)
					{
						newEnemy = new Creaper();
						enemies.Add(newEnemy);
					}
					if (ra == 1)
					{
						newEnemy = new Drifter();
						enemies.Add(newEnemy);
					}
					if (ra == 2)
					{
						newEnemy = new Baster();
						enemies.Add(newEnemy);
					}
					if (ra == 3)
					{
						newEnemy = new Sentinel();
						enemies.Add(newEnemy);
					}
					if (ra == 4)
					{
						newEnemy = new Booster();
						enemies.Add(newEnemy);
					}

					if (ra == 5)
					{
						newEnemy = new BoosterSentinel();
						enemies.Add(newEnemy);
					}
					
					if (ra == 6)
					{
						newEnemy = new Wobbler();
						enemies.Add(newEnemy);
					}
					
					if (ra == 7)
					{
						newEnemy = new DeathCreaper();
						enemies.Add(newEnemy);
					}

					if (newEnemy != null)
					{
						// Column 0..24 and row 5..10, in the same tile coordinates the wave layers
						// use.
						newEnemy.setStartLocation(r.Next(25), r.Next(6) + 5);
					}
				
				}
			}
			else if (enemies.Count == 0)
			{
				countdown--;
				if (countdown <= 0) {
					player.inv = Sprite.invnum;

					// Once every wave layer is used, the level is done. Example: a map with 6
					// layers has waves in layers 3, 4 and 5; after the third wave, sublevel is 3
					// and 6 == 3 + 3.
					if (mapLevel.Layers.Count == levelstart + sublevel)
					{
						level++;
						sublevel = 0;
						
						try {
							// Set before opening; the catch resets it to 0.
							continueLevel = level;
							
							mapLevel = TiledMax.Map.Open("/Application/Resources/Maps/map-"+level+".tmx");
							updateForeAft();
							
							countdown = countfrom;
							player.inv = Sprite.invnum;
							
							return  0;
						} catch (Exception)
						{
							continueLevel = 0;
							Console.WriteLine ("Finished last level aparently");
							AppMain.score.gotScore(player.score);
							AppMain.mode = AppMain.MODE_WIN;
							return 1;
						}
					} else
					{						
						// Scans the 25 by 18 grid of the wave layer. Tile ids 133 to 140 each
						// place one enemy type at that tile; other ids place nothing.
						countdown = countfrom;
						for (int y=0;y<18;y++)
						{
							for (int x=0;x<25;x++)
							{
								int tile = mapLevel.getTileId(x,y,levelstart+sublevel);
								
								Sprite newEnemy = null;
								
								if (tile == 133) //creaper
								{
									newEnemy = new Creaper();
									enemies.Add(newEnemy);
								}
								
								if (tile == 134)
								{
									newEnemy = new Drifter();
									enemies.Add(newEnemy);
								}
								
								if (tile == 135)
								{
									newEnemy = new Baster();
									enemies.Add(newEnemy);
								}
								
								if (tile == 136)
								{
									newEnemy = new Sentinel();
									enemies.Add(newEnemy);
								}
								
								if (tile == 137)
								{
									newEnemy = new Booster();
									enemies.Add(newEnemy);
								}
								
								if (tile == 138)
								{
									newEnemy = new BoosterSentinel();
									enemies.Add(newEnemy);
								}
								
								if (tile == 139)
								{
									newEnemy = new Wobbler();
									enemies.Add(newEnemy);
								}
								
								if (tile == 140)
								{
									newEnemy = new DeathCreaper();
									enemies.Add(newEnemy);
								}
								
								if (newEnemy != null)
								{
									newEnemy.setStartLocation(x, y);
								}
							}
						}
						
						// Advances even if the layer held no enemy tiles; the field then stays
						// clear and the next countdown starts.
						sublevel++;
					}
				}
			}
			
			return 0;
		}
		
		/// <summary>
		/// Each background layer is drawn twice, one map width apart (16 pixels per tile). aft gets
		/// a copy to the right because draw slides it left; fore gets a copy to the left because it
		/// slides right, so the gap is covered.
		/// </summary>
		public void updateForeAft()
		{
			aftlist.Sprites.Clear();
			forelist.Sprites.Clear();
			mapLevel.rawdraw(0,0, aft, aftlist);
			mapLevel.rawdraw(mapLevel.Width*16,0, aft, aftlist);
			
			mapLevel.rawdraw(0,0, fore, forelist);
			mapLevel.rawdraw(-mapLevel.Width*16,0, fore, forelist);
			
		}
		
		public void draw(int anim, int levelWidth, int levelHeight, int tileSize, Scene scene, Sce.PlayStation.HighLevel.GameEngine2D.RawSpriteTileList sl)
		{
			int fullW = levelWidth * tileSize;
			int fullH = levelHeight * tileSize;
			
			string v;
			if ( player.lives == 0 )
			{
				v = "DEATH BY LAZERS";
				AppMain.text.drawCenter(v, fullW/2, fullH/2, Colors.Red, scene);
				
				v = player.score+"";
				AppMain.text.drawCenter(v, fullW/2, fullH/2+20, Colors.White, scene);
				
				return;
			}
			
			
			// The offset wraps at one level width. Example: 25 tiles of 16 is 400, so faoff 450
			// puts fore at x 50, with its left copy covering -350 to 50. levelWidth*tileSize must
			// match the width used in updateForeAft.
			forelist.Position = new Vector2(faoff % (levelWidth*tileSize), 0);
			aftlist.Position = new Vector2(-(faoff % (levelWidth*tileSize)), 0);
			
			scene.AddChild( aftlist );
			scene.AddChild( forelist );
			
			
			
			foreach ( Sprite s in particles )
				s.render(anim, sl);
			
			foreach ( Sprite s in enemies )
				s.render(anim, sl);
			
			foreach ( Sprite s in bullets )
				s.render(anim, sl);
			
			foreach ( Sprite s in playerBullets )
				s.render(anim, sl);
			
			foreach ( Sprite s in bonus )
				s.render(anim, sl);
			
			player.render(anim, sl);
			
			drawGameUI(levelWidth*tileSize, levelHeight*tileSize, scene, sl);

			
			if (inf && countdown > 0)
			{
				// countdown 100 shows 11, 95 shows 10, 9 shows 1.
				v = "STARTING IN " + (countdown/10+1) + "...";
				AppMain.text.drawCenter(v, fullW/2, fullH/3, Colors.Red, scene);
				
				v = "INFINITE BATTLE MODE!";
				AppMain.text.drawCenter(v, fullW/2, fullH/3-20, Colors.White, scene);
				
			} else if (enemies.Count == 0 && countdown > 0)
			{
				v = "STARTING IN " + (countdown/10+1) + "...";
				AppMain.text.drawCenter(v, fullW/2, fullH/3, Colors.Red, scene);
				v = "[ LEVEL " + (level+1) + "-" + (sublevel+1) +" ] ";
				if (sublevel == 7) v = "LEVEL UP!";
				AppMain.text.drawCenter(v, fullW/2, fullH/3-20, Colors.White, scene);
				
				// Shows the next wave layer's name. If the lookup throws, for example past the
				// last wave layer, the name is skipped.
				try {
					v = mapLevel.Layers[levelstart + sublevel].Name;
					AppMain.text.drawCenter(v, fullW/2, fullH/3+20, Colors.White, scene);
				}
				catch (Exception)
				{
					
				}
			}
		}
		
		/// <summary>
		/// Icons form a column at x = w - 26, rows 18 pixels apart from y 10. Counts repeat
		/// leftwards every 18 pixels, capped at 8: with w 400 the third life icon sits at x 320.
		/// </summary>
		private void drawGameUI(int w, int h, Scene scene, RawSpriteTileList sl)
		{
			AppMain.text.drawStringTopLeft(player.score+"", 10, 10, Colors.White, scene);
			
			AppMain.drawSprite(w-16-10,10, 4, 12, sl);
			
			
			for (int i=0;i<System.Math.Min(8, player.lives);i++)
			{
				AppMain.drawSprite(w-16-10-18*(i+1),10, 0, 13, sl);
			}
			
			AppMain.drawSprite(w-16-10,10+18, 6, 12, sl);
			
			for (int i=0;i<System.Math.Min(8, player.bombs);i++)
			{
				AppMain.drawSprite(w-16-10-18*(i+1), 28, 1, 11, sl);
			}
			
			AppMain.drawSprite(w-16-10,10+18*2, 5, 12, sl);
			
			for (int i=0;i<System.Math.Min(8, player.mines);i++)
			{
				AppMain.drawSprite(w-16-10-18*(i+1), 46, 3, 12, sl);
			}
			
			if (AppMain.directionToggle)
			{
				AppMain.text.drawStringTopLeft("LOCKED", w-78, 62, Colors.White, scene);
			} else
			{
				AppMain.drawSprite(w-16-10,10+18*3, 7, 12, sl);
				AppMain.text.drawStringTopLeft("LOCK", w-78, 62, Colors.White, scene);
			}

			

			if (player.combo > 0)
				AppMain.text.drawStringTopLeft("COMBO", 2, h-16-12, Colors.White, scene);
			
			// Up to 50 combo tiles, 8 pixels apart along the bottom; the tile column i/11 steps
			// through 0..4, changing every 11 tiles.
			for (int i=0;i<System.Math.Min(player.combo, 50);i++)
			{
				AppMain.drawSprite(8*i, h-16, i/11, 10, sl);
			}
			
		}
		
	}
}
