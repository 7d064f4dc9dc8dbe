/*
 * Victory screen: fireworks from FireworkCore are updated and drawn first, then fixed red and
 * white text goes on top. Pressing cross sets AppMain.mode to the menu; update always returns 0.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace SelreFen {
   public class WinCore : Core {

      private FireworkCore fire = new FireworkCore();
      private float floaty;

      public WinCore() {
         
      }

      public int update (Buttons b) {
        
        floaty+=0.2f;
        // crossp is checked once per update, and the fireworks still update on the frame the mode
        // changes.
        if (b.crossp) {
          AppMain.mode = AppMain.MODE_MENU;
        }
        fire.update(b);
        return 0;
      }

      public void draw(int anim, int levelWidth, int levelHeight, int tileSize, Scene scene, RawSpriteTileList sl) {
         fire.draw(anim, levelWidth , levelHeight , tileSize , scene ,sl);
         AppMain.text.drawStringTopLeft("YOU BEAT THE GAME", 5, 5, Colors.Red, scene);
         AppMain.text.drawStringTopLeft("What do you want, a medal?", 5, 40, Colors.White, scene);

         AppMain.text.drawStringTopLeft("There are more important things", 5, 250, Colors.Red, scene);
         AppMain.text.drawStringTopLeft("in life.", 5, 270, Colors.Red, scene);
      }
   }
}
