/*
 * Enemy that drifts toward the player while circling and trailing smoke. Each update it turns rot
 * by 90 and sets cxv and cyv from a 0.5 pull toward the player plus a rotating component of size 3
 * driven by wob. It also drops a DarkSmoke at its position. A player shot inside it adds 5 to
 * thunder, kills the shot and returns UPDATE_DIED.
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
   public class Wobbler : Sprite {
      
    float wob = 0;

      public Wobbler() {
         tx = 8;
         ty = 13;
         timesOut = false;
         x = r.Next(400);
         y = r.Next(300);
      }

      public override int update (Buttons bo, int scroll,  Sprite player, Map map , Collection<Sprite> particle,
         Collection<Sprite> playerfire, Collection<Sprite> fire, Collection<Sprite> enemy) {

         float heading;
         float xdist = player.x-x;
         float ydist = player.y-y;

         heading = (float)Math.Atan2(xdist,ydist);

         wob+=0.3f;
        // Cycles rot through 0, 90, 180 and 270; any other value snaps to 0.
        if(rot==0)
      rot=90;
     else
      if(rot==90)
      rot=180;
         else
            if(rot==180)
            rot=270;
            else
               rot=0;
         cxv = (float)(Math.Sin(heading)*0.5+Math.Sin(wob)*3);
         cyv = (float)(Math.Cos(heading)*0.5+Math.Cos(wob)*3);

         particle.Add(new DarkSmoke(x,y));

         foreach(Sprite p in GameCore.playerBullets) {
            if(pointInSprite(p.x,p.y)) {
                    particle.Add(Sprite.explosion(x,y));
                    AppMain.soundExplode();
                    AppMain.thunder+=5;
                     p.isAlive=false;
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
