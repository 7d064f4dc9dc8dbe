/*
 * Turret enemy that adds a bullet aimed straight at the player to fire on every update, at speed 6
 * with ttl 15. A player shot inside it spawns an explosion, adds 50 to thunder, marks the shot
 * dead and returns UPDATE_DIED; otherwise Sprite.update runs.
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
   public class Sentinel : Sprite {
      
      private int tick = 0;

      public Sentinel() {
         tx = 5;
         ty = 13;
         timesOut = false;
         x = r.Next(400);
         y = r.Next(300);
         tick = r.Next(2);
      }

      public override int update (Buttons bo, int scroll,  Sprite player, Map map , Collection<Sprite> particle,
         Collection<Sprite> playerfire, Collection<Sprite> fire, Collection<Sprite> enemy) {

         float heading;
         float xdist = player.x-x;
         float ydist = player.y-y;

         // Atan2 takes x first here, so Sin of the heading gives the x share and Cos the y share
         // of the aim.
         heading = (float)Math.Atan2(xdist,ydist);
       
         Sprite bullet = Sprite.bullet(x,y,(float)Math.Sin(heading)*6, (float)Math.Cos(heading)*6);
         bullet.ttl=15;
         fire.Add(bullet);

         foreach(Sprite p in GameCore.playerBullets) {
            if(pointInSprite(p.x,p.y)) {
                    particle.Add(Sprite.explosion(x,y));
                    AppMain.soundExplode();
                  AppMain.thunder+=50;
                     p.isAlive=false;
                     return UPDATE_DIED;
            }
         }



      

         return base.update(bo,  scroll,  player,  map ,  particle,  playerfire,  fire,  enemy);
      }
   }
}
