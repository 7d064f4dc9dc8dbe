/*
 * Runs the title menu: update moves a highlighted choice with up and down and acts on cross, while
 * draw paints the logo, two layers of the given map and the options, with the choice in red.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
namespace SelreFen
{
	public class MenuCore: Core
	{
		const int NEW_GAME = 0;
		const int CONTINUE = 1;
		const int INFINITE_BATTLE = 2;
		const int QUIT = 3;
		
		static string[] options = { "NEW GAME", "CONTINUE", "INFINITE BATTLE", "QUIT" };
		
		TiledMax.Map other;
		int choice = NEW_GAME;
		
		public MenuCore(TiledMax.Map other)
		{
			this.other = other;
		}
		
		public int update(Buttons b)
		{
			// Keeps choice within 0 to 3, the indices of options, so a press at either end changes
			// nothing.
			if (b.upp && choice > 0) choice--;
			if (b.downp && choice < options.Length-1) choice++;
			
			if (b.crossp)
			{
				if (choice == QUIT)
				{
					AppMain.mode = AppMain.MODE_QUIT;
					AppMain.running = false;
					return 0;
				}
				
				// Every start builds a fresh GameCore, and only then is continueGame or infGame
				// called on it.
				AppMain.gcore = new GameCore(AppMain.texture_info);
				AppMain.mode = AppMain.MODE_GAME;
				if (choice == CONTINUE) AppMain.gcore.continueGame();
				if (choice == INFINITE_BATTLE) AppMain.gcore.infGame();
			}
			return 0;
		}
		
		public void draw(int anim, int levelWidth, int levelHeight, int tileSize, Scene scene, RawSpriteTileList sl)
		{
			AppMain.drawFullFrameSprite(scene, AppMain.title_logo);
			other.rawdraw(0, 0, 1, sl);
			other.rawdraw(0, 0, 2, sl);
			
			// Options stack 20 pixels apart downward from mid-level height, centred on mid-level
			// width.
			for (int i = 0; i < options.Length; i++)
				AppMain.text.drawCenter(options[i], levelWidth*tileSize/2, levelHeight*tileSize/2 + i*20, i == choice ? Colors.Red : Colors.White, scene);
		}
	}
}
