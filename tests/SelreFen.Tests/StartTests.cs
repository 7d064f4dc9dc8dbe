/*
 * Checks the splash screen in the fixture, then runs the built game as a separate process to test
 * the program as a whole. Each line of standard input is one frame and names the buttons held in
 * that frame. Output is read after the input is closed, which ends the run, and the exit code must
 * be 0.
 */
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
			// The splash shows the logo and no labels at all.
			return drawn.OfType<SpriteUV>().Any(s => s.TextureInfo == AppMain.jalsanex_logo) && !drawn.OfType<Label>().Any();
		}

		[Fact]
		public void splashGivesWayToTheMenuAfter100FramesOrOnCross()
		{
			frames(100);
			Assert.True(splash());
			// The splash lasts 100 frames, and the 101st frame shows the menu.
			frame();
			Assert.Equal("NEW GAME", red());

			// A second fixture checks that cross skips the splash straight away.
			var other = new Game();
			other.frame("cross");
			Assert.Equal("NEW GAME", other.red());
		}

		// the program itself, its input one line a frame; it ends well
		static string run(string input)
		{
			var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "SelreFen.dll")) {
				RedirectStandardInput = true, RedirectStandardOutput = true };
			using (var game = Process.Start(start)) {
				game.StandardInput.Write(input);
				// Closing input ends the run once every frame has been read, so ReadToEnd returns.
				game.StandardInput.Close();
				string output = game.StandardOutput.ReadToEnd();
				game.WaitForExit();
				Assert.Equal(0, game.ExitCode);
				return output;
			}
		}

		// Select held at launch, then the menu's QUIT
		[Fact]
		public void mainLoadsTiles2WithSelectHeldAndQuitsFromTheMenu()
		{
			// The first line holds select at launch, and the blank lines release each press. The
			// three downs move the highlight from NEW GAME to QUIT, and red labels are printed
			// with #ff0000.
			string output = run("select\ncross\n\ndown\n\ndown\n\ndown\n\ncross\n");
			Assert.StartsWith("frame 1: jalsanex logo.png \"NEW GAME\"#ff0000 \"CONTINUE\" \"INFINITE BATTLE\" \"QUIT\" tiles2.png[", output);
			Assert.Contains("\"INFINITE BATTLE\" \"QUIT\"#ff0000 tiles2.png[", output);
			Assert.EndsWith("SELREFEN OUT!\n", output);
		}

		// the first sound fails to load, so none is loaded: INFINITE BATTLE still plays, firing, dropping a mine and a bomb
		[Fact]
		public void mainPlaysOnWithoutTheSoundsWhenOneFailsToLoad()
		{
			string sound = "/Application/Resources/Sounds/bounce1.wav";
			// Hiding the first sound makes its load fail; the finally block puts the file back
			// even when an assertion throws.
			File.Move(sound, sound + ".hidden");
			try {
				// The menu steps go down twice to INFINITE BATTLE. Each pair of lines presses
				// cross, square and circle and then releases them, sixty times over.
				string output = run("\ncross\n\ndown\n\ndown\n\ncross\n" + string.Concat(Enumerable.Repeat("cross square circle\n\n", 60)));
				Assert.StartsWith("AUDIO NOT LOADED WELL\n", output);
				Assert.Contains("\"INFINITE BATTLE MODE!\"", output);
			} finally {
				File.Move(sound + ".hidden", sound);
			}
		}
	}
}
