/*
 * Swarming enemy that breeds. Each update it sets cxv and cyv from twice its heading to the player
 * and is pushed apart from nearby DeathCreapers. On tick 50 it spawns a copy at its own spot with
 * velocity -4..4 per axis. A player shot inside it marks the shot dead, adds 1 to thunder and
 * returns UPDATE_DIED.
 */
using System;
using System.Collections.ObjectModel;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using TiledMax;
using Math = System.Math;

namespace SelreFen {
   public class DeathCreaper : Sprite {
      
      private int tick = 0;
      private int spawned = 0;

      public DeathCreaper() {
         tx = 9;
         ty = 13;
         timesOut = false;
        tick = r.Next(50);
      }

      public override int update (Buttons bo, int scroll,  Sprite player, Map map , Collection<Sprite> particle,
         Collection<Sprite> playerfire, Collection<Sprite> fire, Collection<Sprite> enemy) {

         float heading;
         float xdist = player.x-x;
         float ydist = player.y-y;
         heading = (float)Math.Atan2(xdist,ydist)*2;
         cxv = (float)(Math.Sin(heading));
         cyv = (float)(Math.Cos(heading));

            foreach(Sprite g in GameCore.enemies) {
               if(g is DeathCreaper) {
                  if(g==this) continue;
                     float xdist2 = x-g.x;
                     float ydist2 = y-g.y;
                     // A squared distance under 500 (about 22.4 units) adds a unit vector pointing
                     // away from that neighbour to xv and yv.
                     if(xdist2*xdist2+ydist2*ydist2<500) {
                      heading = (float)Math.Atan2(xdist2,ydist2);
         xv+=(float)(Math.Sin(heading));
         yv+=(float)(Math.Cos(heading));
                     
            }
               }
            }

            // The child inherits the raised spawned count, so it can spawn only up to six in
            // total: a first child starts at 1 and makes at most five. At 6, tick runs past 50 and
            // never matches again.
            if(tick++==50 && spawned < 6) {
               spawned++;
               tick=0;
               DeathCreaper d = new DeathCreaper();
               d.spawned = spawned;
               d.x=x;
               d.y=y;
               d.yv = r.Next(5)-r.Next(5);
               d.xv = r.Next(5)-r.Next(5);
               enemy.Add(d);
               AppMain.soundSpawn();
            }



         foreach(Sprite p in GameCore.playerBullets) {
            if(pointInSprite(p.x,p.y)) {
                    particle.Add(Sprite.explosion(x,y));
                    AppMain.soundExplode();
                    AppMain.thunder++;
		      p.isAlive=false;
                     return UPDATE_DIED;
            }
         }
         return base.update(bo,  scroll,  player,  map ,  particle,  playerfire,  fire,  enemy);
      }
   }
}
