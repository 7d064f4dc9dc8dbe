/*
 * Drives the title menu through the fixture: each option is chosen with a fresh press of cross,
 * and the test then checks the mode and map it leads to and that the highlight stops at the first
 * and last options.
 */
using Xunit;

namespace SelreFen.Tests
{
	public class MenuTests : Game
	{
		[Fact]
		public void newGameStartsOnMap0()
		{
			pick(0);
			Assert.Equal(AppMain.MODE_GAME, AppMain.mode);
			Assert.Equal("FIRST CONTACT", AppMain.gcore.mapLevel.Layers[3].Name);
		}

		[Fact]
		public void continueStartsOnTheLastMapReached()
		{
			pick(0);
			clearMap(AppMain.gcore);
			// Going back to the menu by hand keeps the map that was reached; one frame() releases
			// the buttons so that down and cross each count as presses.
			AppMain.mode = AppMain.MODE_MENU;
			frame();
			frame("down");
			frame();
			frame("cross");
			Assert.Equal(AppMain.MODE_GAME, AppMain.mode);
			Assert.Equal("SENTINELS", AppMain.gcore.mapLevel.Layers[3].Name);
		}

		[Fact]
		public void infiniteBattleSpawnsAtOnceAndKeepsComing()
		{
			pick(2);
			// Infinite battle uses a map with three layers, spawns enemies on its first frame, and
			// replaces them on the frame after they are cleared.
			Assert.Equal(3, AppMain.gcore.mapLevel.Layers.Count);
			frame();
			Assert.NotEmpty(GameCore.enemies);
			GameCore.enemies.Clear();
			frame();
			Assert.NotEmpty(GameCore.enemies);
		}

		[Fact]
		public void quitEndsTheLoop()
		{
			pick(3);
			Assert.Equal(AppMain.MODE_QUIT, AppMain.mode);
			Assert.False(AppMain.running);
		}

		[Fact]
		public void choiceStopsAtTheEnds()
		{
			frame("cross");
			frame("up");
			Assert.Equal("NEW GAME", red());
			// The empty frame before each down makes it a new press. Five downs are more than the
			// three steps needed, so the highlight stays on QUIT.
			for (int i = 0; i < 5; i++) { frame(); frame("down"); }
			Assert.Equal("QUIT", red());
		}
	}
}
