using System.Diagnostics;
using System.IO;
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace SelreFen.Tests
{
	public class StartTests : Game
	{
		bool splash()
		{
			RawSpriteTileList sprites;
			var drawn = draw(out sprites);
			return drawn.OfType<SpriteUV>().Any(s => s.TextureInfo == AppMain.jalsanex_logo) && !drawn.OfType<Label>().Any();
		}

		[Fact]
		public void splashGivesWayToTheMenuAfter100FramesOrOnCross()
		{
			frames(100);
			Assert.True(splash());
			frame();
			Assert.Equal("NEW GAME", red());

			var other = new Game();
			other.frame("cross");
			Assert.Equal("NEW GAME", other.red());
		}

		// the program itself, its input one line a frame: Select held at launch, then the menu's QUIT
		[Fact]
		public void mainLoadsTiles2WithSelectHeldAndQuitsFromTheMenu()
		{
			var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "SelreFen.dll")) {
				RedirectStandardInput = true, RedirectStandardOutput = true };
			using (var game = Process.Start(start)) {
				game.StandardInput.Write("select\ncross\n\ndown\n\ndown\n\ndown\n\ncross\n");
				game.StandardInput.Close();
				string output = game.StandardOutput.ReadToEnd();
				game.WaitForExit();
				Assert.Equal(0, game.ExitCode);
				Assert.StartsWith("frame 1: jalsanex logo.png \"NEW GAME\"#ff0000 \"CONTINUE\" \"INFINITE BATTLE\" \"QUIT\" tiles2.png[", output);
				Assert.Contains("\"INFINITE BATTLE\" \"QUIT\"#ff0000 tiles2.png[", output);
				Assert.EndsWith("SELREFEN OUT!\n", output);
			}
		}
	}
}
