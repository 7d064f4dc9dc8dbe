/*
 * Contract for a screen: update takes a frame's buttons and returns a code; draw renders into the
 * scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace SelreFen {
	public interface Core {
		int update (Buttons b);
      void draw(int anim, int levelWidth, int levelHeight, int tileSize, Scene scene, RawSpriteTileList sl);
	}
}
