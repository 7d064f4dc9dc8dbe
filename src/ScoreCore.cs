/*
 * High-score screen holding six scores in descending order, loaded from and saved to a text file
 * of six numbers plus a closing MAGIC line. gotScore inserts a new score and records its row in
 * lastSet, which draw highlights in red over a FireworkCore backdrop. update returns to the menu
 * when cross is pressed.
 */
using System;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace SelreFen {
   public class ScoreCore : Core {

 
      private static string scorepath = "/Documents/scores.scr";
      private int lastSet = -1;
      private FireworkCore fire = new FireworkCore();
      /// <summary>
      /// Defaults used when no valid file exists; index 0 is the top.
      /// </summary>
      private int[] scores = {100000,10000,1000,100,10,1};
      private float floaty;

      public ScoreCore() {
         
         if (File.Exists (scorepath)) {
            string[] lines = File.ReadAllLines (scorepath);

            // Any file that is not exactly six integers followed by MAGIC is deleted and the
            // defaults stay.
            if(lines.Length!=7 || !lines[6].Equals("MAGIC") || Array.Exists(lines[..6], l => !int.TryParse(l, out _))) {
               File.Delete(scorepath);
               return;
            }

            for (int i = 0; i < 6; i++) {
               scores[i]=int.Parse(lines[i]);
            }
         }
      }

      public void gotScore(int score) {

        

         // Walks up from the bottom, shifting each beaten score one row down. Example: 500 into
         // the defaults moves 1, 10 and 100 down, stops at 1000 and writes 500 to row 3. A tie is
         // placed above the equal score.
         for (int i = scores.Length-1; i >= 0; i--) {
            if(scores[i] > score) {
               // A score not above the last entry leaves the table and the file untouched.
               if(i==scores.Length-1) {
                  lastSet=-1;
                  return;
               }
               scores[i+1]= score;
               lastSet = i+1;
               break;
            }
            else if(i==0) {
               scores[0]=score;
               lastSet=0;
               break;
            }
           
           scores[i]=scores[i-1];
         }

      
         string[] scoreOut = new string[7];
         for(int i = 0; i < 6;i++) {
            scoreOut[i] = ""+scores[i];
         }
         scoreOut[6]= "MAGIC";
         System.IO.File.WriteAllLines (scorepath, scoreOut);
      }

      public int update (Buttons b) {
        
        floaty+=0.2f;
        if (b.crossp) {
          AppMain.mode = AppMain.MODE_MENU;
        }
        fire.update(b);
        return 0;
      }

      public void draw(int anim, int levelWidth, int levelHeight, int tileSize, Scene scene, RawSpriteTileList sl) {
             fire.draw(anim, levelWidth , levelHeight , tileSize , scene ,sl);
         AppMain.text.drawStringTopLeft("HIGH SCORES FOR THE DEAD", 5, 5, Colors.Red, scene);
         AppMain.text.drawStringTopLeft("You died but don't worry too much", 5, 40, Colors.White, scene);
         AppMain.text.drawStringTopLeft("about it.", 5, 60, Colors.White, scene);

         AppMain.text.drawStringTopLeft("There are more important things", 5, 250, Colors.White, scene);
         AppMain.text.drawStringTopLeft("in life.", 5, 270, Colors.White, scene);
         
         for (int i = 0; i < scores.Length; i++) {

            // Rows sit 20 units apart from y 100, with ranks shown from 0.
            AppMain.text.drawStringTopLeft (i + "  ", 50, 100 + (i * 20), Colors.White, scene);
            if(i==lastSet) {
               AppMain.text.drawStringTopLeft (scores[i]+"", 125, 100 + (i * 20), Colors.Red, scene);
            }
            else
               AppMain.text.drawStringTopLeft (scores[i]+"", 125, 100 + (i * 20), Colors.White, scene);
         }
      }

     

   }
}
