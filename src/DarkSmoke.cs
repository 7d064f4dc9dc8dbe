/*
 * Short-lived six-frame smoke particle that expires after 25 updates.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using TiledMax;

namespace SelreFen {
   public class DarkSmoke : Sprite {

      private int smttl = 25;

      public DarkSmoke(float x, float y) {
         tx = 0;
         ty = 18;
         frames = 6;
         this.x = x;
         this.y = y;
         ttl = smttl;
         // Each axis adds a random offset in (-3, 3); cxv and cyv then take that velocity plus a
         // further offset in (-1, 1).
         xv=xv+ (float)((r.NextDouble()-r.NextDouble())*3);
         yv=yv+ (float)((r.NextDouble()-r.NextDouble())*3);
         cxv = xv+ (float)((r.NextDouble()-r.NextDouble())*1);
         cyv = yv+ (float)((r.NextDouble()-r.NextDouble())*1);
         timesOut = true;
      }
   }

}
