/*
 * A slow enemy that starts at a random spot and moves at 0.5. It heads toward the player until
 * within about 141 units, then away. Every 51 updates it releases a Drifter from its own position.
 * A player bullet inside it ends both the bullet and the Creaper, with an explosion, sound and,
 * for a mine, a burst of ten player bullets.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using System.Collections.ObjectModel;
namespace SelreFen
{
	public class Creaper : Sprite
	{
		int tick;
		
		public Creaper()
		{
			tx = 2;
			ty = 13;
			timesOut = false;
			x = Sprite.r.Next (400);
			y = Sprite.r.Next (300);
		}
		
		public override int update(Buttons b, int scroll, Sprite player, TiledMax.Map map, Collection<Sprite> particle, Collection<Sprite> playerfire, Collection<Sprite> fire, Collection<Sprite> enemy)
		{
			
			float heading;
			float xdist = (player.x-x);
			float ydist = (player.y-y);
			float xdistneg = (-player.x+x);
			float ydistneg = (-player.y+y);
			
			// 20000 is the squared distance, so the switch happens at about 141.4 units.
			if (xdist*xdist+ydist*ydist > 20000)
				heading = (float) Math.Atan2(xdist, ydist);
			else
				heading = (float) Math.Atan2(xdistneg, ydistneg);
			
			cxv = (float) (Math.Sin (heading)*0.5 );
			cyv = (float) (Math.Cos (heading)*0.5 );
			
			if (tick++ == 50)
			{
				tick = 0;
				// The Drifter goes into the pending enemy list, which GameCore merges after its
				// enemy loop, so enemies is never changed mid-iteration. Its random start position
				// is overwritten here.
				Sprite drift = new Drifter();
				drift.x = x;
				drift.y = y;
				drift.yv = Sprite.r.Next(5);
				enemy.Add(drift);
				AppMain.soundSpawn(); 
			}
			
			foreach ( Sprite bu in GameCore.playerBullets )
			{
				if ( pointInSprite(bu.x,bu.y) )
				{
					particle.Add( Sprite.explosion(x, y) );
					AppMain.soundExplode(); AppMain.thunder += 5;
					
					bu.isAlive = false;
					
					if (bu is Mine)
					{
						for (int n= 0; n < 10; n++)
						{
							playerfire.Add( Sprite.playerBullet( x,y, (float)(Sprite.r.NextDouble()-Sprite.r.NextDouble())*4, (float)(Sprite.r.NextDouble()-Sprite.r.NextDouble())*4));
						}
					}
					return UPDATE_DIED;
				}
			}
			
			return base.update(b, scroll, player, map, particle, playerfire, fire, enemy);
		}
	}
}
