/*
 * Drives a new game on map 0 through the fixture's frames and checks how the player's state
 * changes: scoring and combo on kills, mines and bombs, bonus pickups, hits from bullets and
 * walls, and the end of the game. The constructor picks NEW GAME and then reads the player through
 * reflection, so every test starts from the same state. State goes in by setting fields or adding
 * sprites to GameCore's static lists, and one frame later the asserts read the result.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Xunit;

namespace SelreFen.Tests
{
	public class CampaignTests : Game
	{
		Sprite p;

		public CampaignTests()
		{
			pick(0);
			p = player(AppMain.gcore);
		}

		/// <summary>
		/// The bullet is placed on the target's own position with zero velocity, so it hits in the
		/// next frame without needing to travel.
		/// </summary>
		static void shootAt(Sprite target, System.Collections.ObjectModel.Collection<Sprite> bullets)
		{
			bullets.Add(Sprite.bullet(target.x, target.y, 0, 0));
		}

		[Fact]
		public void killScoresPointsTimesComboAndRaisesIt()
		{
			// The first 100 frames are the countdown; after it the enemies of the first wave are
			// on the field.
			frames(100);
			p.combo = 2;
			shootAt(GameCore.enemies[0], GameCore.playerBullets);
			frame();
			Assert.Equal(2, GameCore.enemies.Count);
			// With the combo at 2, the first kill scores 20 and leaves the combo at 2; the second
			// kill scores 20 more and raises it to 3.
			Assert.Equal(new[] { 20, 2 }, new[] { p.score, p.combo });
			shootAt(GameCore.enemies[0], GameCore.playerBullets);
			frame();
			Assert.Equal(new[] { 40, 3 }, new[] { p.score, p.combo });
		}

		[Fact]
		public void squareDropsAMineAndCircleABombWhileAnyAreLeft()
		{
			frame("square");
			Assert.Equal(2, p.mines);
			Assert.Single(GameCore.playerBullets.OfType<Mine>());
			frame("circle");
			Assert.Equal(2, p.bombs);
			// The mine is still present, and the bomb adds 157 bullets of its own.
			Assert.Equal(1 + 157, GameCore.playerBullets.Count);
			p.mines = 0;
			// A frame with no buttons releases square, so the next frame counts as a new press;
			// with no mines left, none is added.
			frame();
			frame("square");
			Assert.Single(GameCore.playerBullets.OfType<Mine>());
		}

		[Fact]
		public void bonusPickedUpGivesWhatItsTypeSays()
		{
			p.lives = 7;
			// Each bonus is placed on the player, so the next frame picks it up.
			for (int type = 0; type < 5; type++) {
				GameCore.bonus.Add(new Bonus(p.x, p.y) { type = type });
				frame();
			}
			Assert.Empty(GameCore.bonus);
			Assert.Equal(new[] { 1, 4, 8, 4, 2 }, new[] { p.mrate, p.mines, p.lives, p.bombs, p.brate });
			// Lives are already 8 here, and another life bonus leaves them at 8.
			GameCore.bonus.Add(new Bonus(p.x, p.y) { type = Bonus.BONUS_LIFE });
			frame();
			Assert.Equal(8, p.lives);
		}

		[Fact]
		public void hitHalvesTheComboAndWithoutOneOrOnAWallCostsALife()
		{
			// Zero invulnerability lets the next hit count.
			p.inv = 0;
			p.combo = 4;
			shootAt(p, GameCore.bullets);
			frame();
			Assert.Equal(new[] { 2, 3 }, new[] { p.combo, p.lives });
			p.combo = 0;
			shootAt(p, GameCore.bullets);
			frame();
			Assert.Equal(2, p.lives);
			Assert.Equal(Sprite.invnum, p.inv);

			// map-0's walls stand at cells 3-5 of row 2 and scroll by one pixel a frame
			p.inv = 0;
			int scroll = (int)typeof(GameCore).GetField("faoff", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppMain.gcore);
			// Cell 4's centre is 4 * 16 + 8 = 72, plus the current scroll; the extra 1 covers the
			// pixel the walls move during the coming frame.
			p.x = 4 * 16 + 8 + scroll + 1;
			p.y = 2 * 16 + 8;
			frame();
			Assert.Equal(1, p.lives);
		}

		[Fact]
		public void noLivesLeftShowsTheScoreThenCrossTheTableWithTheNewEntry()
		{
			p.lives = 1;
			p.inv = 0;
			p.score = 5000;
			shootAt(p, GameCore.bullets);
			frame();
			Assert.Equal(new[] { "DEATH BY LAZERS", "5000" }, labels().Select(l => l.Text));
			frame("cross");
			Assert.Equal(AppMain.MODE_DEAD, AppMain.mode);
			var shown = labels();
			var entry = shown.Single(l => l.Text == "5000");
			// The new entry is red, and it sits on the same row as the rank label "2  ".
			Assert.Equal(Colors.Red, entry.Color);
			Assert.Equal(shown.Single(l => l.Text == "2  ").Position.Y, entry.Position.Y);
		}

		[Fact]
		public void missingNextMapIsAWinAndTheScoreIsRecorded()
		{
			p.score = 777;
			// The first clear goes from map 0 to map 1; the second looks for map 2, which does not
			// exist, and that ends in a win.
			clearMap(AppMain.gcore);
			clearMap(AppMain.gcore);
			Assert.Equal(AppMain.MODE_WIN, AppMain.mode);
			Assert.Contains("777", File.ReadAllLines(scores));
			Assert.Contains(labels(), l => l.Text == "YOU BEAT THE GAME");
		}
	}
}
