/*
 * Checks the high-score table and the score and win screens. The table keeps six scores in
 * descending order and marks the new entry in red. The score file stores the six rows followed by
 * "MAGIC", and a new ScoreCore reads the file back. A file that does not end in MAGIC, or that
 * holds a row that is not a number, is deleted, and the default table is used.
 */
using System.IO;
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Xunit;

namespace SelreFen.Tests
{
	public class ScoreTests : Game
	{
		// the table's rows, the marked one in brackets
		string[] table()
		{
			// Only the table's score labels are drawn at x = 125.
			return labels().Where(l => l.Position.X == 125).Select(l => l.Color.Equals(Colors.Red) ? "[" + l.Text + "]" : l.Text).ToArray();
		}

		[Fact]
		public void gotScorePlacesAScoreInOrderAndTheFileKeepsTheTable()
		{
			// Cross gets past the splash before the mode is set by hand.
			frame("cross");
			AppMain.mode = AppMain.MODE_DEAD;
			AppMain.score = new ScoreCore();
			AppMain.score.gotScore(50);
			// 50 goes between 100 and 10, and the lowest row, 1, drops off the table.
			Assert.Equal(new[] { "100000", "10000", "1000", "100", "[50]", "10" }, table());
			Assert.Equal(new[] { "100000", "10000", "1000", "100", "50", "10", "MAGIC" }, File.ReadAllLines(scores));

			// 5 is below every row, so it is not added and no row is red.
			AppMain.score.gotScore(5);
			Assert.Equal(new[] { "100000", "10000", "1000", "100", "50", "10" }, table());
			AppMain.score.gotScore(200000);
			Assert.Equal(new[] { "[200000]", "100000", "10000", "1000", "100", "50" }, table());

			AppMain.score = new ScoreCore();
			// A fresh ScoreCore shows the table it reads from the file.
			Assert.Equal(new[] { "200000", "100000", "10000", "1000", "100", "50" }, table());
		}

		[Fact]
		public void malformedScoreFileIsDeleted()
		{
			File.WriteAllLines(scores, new[] { "1", "2", "3", "4", "5", "6", "NOT MAGIC" });
			new ScoreCore();
			Assert.False(File.Exists(scores));

			File.WriteAllLines(scores, new[] { "1", "2", "x", "4", "5", "6", "MAGIC" });
			frame("cross");
			AppMain.mode = AppMain.MODE_DEAD;
			AppMain.score = new ScoreCore();
			Assert.False(File.Exists(scores));
			// With the file rejected, the default table 100000 ... 1 is shown.
			Assert.Equal(new[] { "100000", "10000", "1000", "100", "10", "1" }, table());
		}

		[Fact]
		public void winAndScoreScreensLaunchFireworksThatBurstAndCrossReturnsToTheMenu()
		{
			frame("cross");
			foreach (int mode in new[] { AppMain.MODE_WIN, AppMain.MODE_DEAD }) {
				AppMain.mode = mode;
				int before = 0, burst = 0;
				for (int i = 0; i < 100; i++) {
					frame();
					RawSpriteTileList sprites;
					draw(out sprites);
					// A burst shows up as the largest rise in the sprite count from one frame to
					// the next.
					burst = System.Math.Max(burst, sprites.Sprites.Count - before);
					before = sprites.Sprites.Count;
				}
				Assert.True(burst >= 24, "no firework burst");
				frame("cross");
				Assert.Equal(AppMain.MODE_MENU, AppMain.mode);
			}
		}
	}
}
