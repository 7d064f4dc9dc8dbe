/*
 * Booster variant that dashes much less often and sprays fire in a spiral. Every update it
 * advances angle by 0.2 radians and adds a 12-update bullet along it to fire, so one turn takes
 * about 31 updates. Every 101 updates it dashes toward or away from the player at speed 10 by the
 * 100-unit rule. A player shot inside it ends it with an explosion and four beams.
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
   public class BoosterSentinel : Sprite {
      
      private int tick = 0;

      private float angle = 0;

      public BoosterSentinel() {
         tx = 7;
         ty = 13;
         timesOut = false;
         x = r.Next(400);
         y = r.Next(300);
         // Random start in 0..19, so the first dash comes after 82 to 101 updates.
         tick = r.Next(20);
      }

      public override int update (Buttons bo, int scroll,  Sprite player, Map map , Collection<Sprite> particle,
         Collection<Sprite> playerfire, Collection<Sprite> fire, Collection<Sprite> enemy) {

         angle+=0.2f;
         
         if(tick++==100) {
            float heading;
            tick=0;
            float xdist = player.x-x;
         float ydist = player.y-y;
         float xdistneg = x-player.x;
         float ydistneg = y-player.y;
         // Beyond 100 units it heads toward the player, otherwise away; squaring both sides skips
         // the root.
         if(xdist*xdist+ydist*ydist>10000)
            heading = (float)Math.Atan2(xdist,ydist);
         else
            heading = (float)Math.Atan2(xdistneg,ydistneg);

            xv=(float)(Math.Sin(heading)*10);
            yv=(float)(Math.Cos(heading)*10);
            AppMain.soundExplode();
         }

         Sprite bullet = Sprite.bullet(x,y,(float)Math.Sin(angle)*6, (float)Math.Cos(angle)*6);
         bullet.ttl=12;
         fire.Add(bullet);


         foreach(Sprite p in GameCore.playerBullets) {
            if(pointInSprite(p.x,p.y)) {
                    particle.Add(Sprite.explosion(x,y));
                    particle.Add(Sprite.beam(x,y,0));
              particle.Add(Sprite.beam(x,y,90));
              particle.Add(Sprite.beam(x,y,180));
              particle.Add(Sprite.beam(x,y,270));

              
                    AppMain.soundExplode();
                    AppMain.thunder+=50;
               // A Mine hit also scatters ten player shots, random per axis in (-4, 4).
               if(p is Mine) {
                  for(int i = 0; i < 10; i++) {
                     playerfire.Add(Sprite.playerBullet(x,y, (float)(r.NextDouble()-r.NextDouble())*4, (float)(r.NextDouble()-r.NextDouble())*4));
                  }
               }
                     return UPDATE_DIED;
            }
         }



      

         return base.update(bo,  scroll,  player,  map ,  particle,  playerfire,  fire,  enemy);
      }
   }
}
