/*
 * An enemy that starts at a random spot and moves at speed 1.5. It steers toward the player until
 * within 100 units, then steers away. Every 21 updates it fires a bullet along its current
 * heading. A player bullet inside it kills it, adding particles and, for a mine, ten new player
 * bullets. Everything it spawns goes into the lists that GameCore.update passes in, not into the
 * collections being iterated.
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
	public class Baster : Sprite
	{
		int tick;
		
		public Baster()
		{
			tx = 4;
			ty = 13;
			timesOut = false;
			x = Sprite.r.Next (400);
			y = Sprite.r.Next (300);
			// A random start in 0..19 staggers the first shot among Basters created together.
			tick = Sprite.r.Next(20);
		}
		
		public override int update(Buttons b, int scroll, Sprite player, TiledMax.Map map, Collection<Sprite> particle, Collection<Sprite> playerfire, Collection<Sprite> fire, Collection<Sprite> enemy)
		{
			
			float heading;
			float xdist = (player.x-x);
			float ydist = (player.y-y);
			float xdistneg = (x-player.x);
			float ydistneg = (y-player.y);

			// 10000 is the squared distance, so the switch happens at 100 units with no square
			// root. Atan2 takes x first, so Sin gives the x part of the heading and Cos the y
			// part.
			if (xdist*xdist+ydist*ydist > 10000)
				heading = (float) Math.Atan2(xdist, ydist);
			else
				heading = (float) Math.Atan2(xdistneg, ydistneg);
			
			cxv = (float) (Math.Sin (heading)*1.5 );
			cyv = (float) (Math.Cos (heading)*1.5 );
			
			// The post-increment compares the old value, so a shot fires when tick was 20 and a
			// cycle lasts 21 updates.
			if (tick++ == 20)
			{
				tick = 0;
				fire.Add ( Sprite.bullet (x, y, cxv*3, cyv*3) );
				AppMain.soundFire();
				
			}
			
			foreach ( Sprite bu in GameCore.playerBullets )
			{
				if ( pointInSprite(bu.x,bu.y) )
				{
					particle.Add( Sprite.explosion(x, y) );
					particle.Add( Sprite.beam(x,y,0) );
					particle.Add( Sprite.beam(x,y,90) );
					particle.Add( Sprite.beam(x,y,180) );
					particle.Add( Sprite.beam(x,y,270) );
					AppMain.soundExplode(); AppMain.thunder += 50;
					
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
