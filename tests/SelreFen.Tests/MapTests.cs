/*
 * Checks how maps drive play and how they are loaded. The waves come from map layers from index 3
 * onward, and each one appears after a countdown of 100 frames. The tests compare the enemies that
 * spawn with the cells of their layer, check the step from map 0 to map 1, and test the loader's
 * size, lookup, bounds and drawing rules on map-0.tmx.
 */
using System;
using System.IO;
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace SelreFen.Tests
{
	public class MapTests : Game
	{
		[Fact]
		public void wavesEnemiesAppearAtTheirCellsAfterTheCountdown()
		{
			pick(0);
			frames(99);
			Assert.Empty(GameCore.enemies);
			Assert.Contains(labels(), l => l.Text == "FIRST CONTACT");
			frame();
			Assert.Equal(new[] { "Creaper 12,15", "Creaper 20,4", "Creaper 4,4" },
				GameCore.enemies.Select(e => e.GetType().Name + " " + (e.x - 8) / 16 + "," + (e.y - 8) / 16).OrderBy(s => s));
		}

		[Fact]
		public void clearingTheLastWaveOfMap0OpensMap1()
		{
			pick(0);
			var core = AppMain.gcore;
			// Map 0 has seven waves, and each one spawns after a 100-frame countdown once the last
			// is cleared.
			for (int wave = 0; wave < 7; wave++) {
				GameCore.enemies.Clear();
				frames(100);
				Assert.NotEmpty(GameCore.enemies);
			}
			GameCore.enemies.Clear();
			frames(99);
			Assert.Contains(labels(), l => l.Text == "LEVEL UP!");
			frame();
			Assert.Equal("SENTINELS", core.mapLevel.Layers[3].Name);
			Assert.Equal(AppMain.MODE_GAME, AppMain.mode);
		}

		[Fact]
		public void eachWaveOfMap1DrawsItsEnemiesWithTheTilesThatPlaceThem()
		{
			pick(0);
			clearMap(AppMain.gcore);
			var map = AppMain.gcore.mapLevel;
			// A tile's key is its position, so both lists sort the same way whatever order they
			// were filled in.
			Func<RawSpriteTile, float> at = s => s.Quad.T.X * 1000 + s.Quad.T.Y;
			for (int layer = 3; layer < map.Layers.Count; layer++) {
				GameCore.enemies.Clear();
				frames(100);
				var placed = new RawSpriteTileList(AppMain.texture_info);
				var drawn = new RawSpriteTileList(AppMain.texture_info);
				map.rawdraw(0, 0, layer, placed);
				foreach (Sprite e in GameCore.enemies) e.render(0, drawn);
				Assert.Equal(placed.Sprites.OrderBy(at), drawn.Sprites.OrderBy(at));
			}
		}

		[Fact]
		public void loaderRules()
		{
			var map = TiledMax.Map.Open("/Application/Resources/Maps/map-0.tmx");
			Assert.Equal(new[] { 25, 18, 16, 16, 10 }, new[] { map.Width, map.Height, map.TileWidth, map.TileHeight, map.Layers.Count });
			Assert.Equal(133, map.getTileId(4, 4, 3));
			Assert.Equal(0, map.getTileId(5, 4, 3));
			// Lookups index the array directly, so a cell past either edge throws instead of
			// returning 0.
			Assert.ThrowsAny<IndexOutOfRangeException>(() => map.getTileId(25, 0, 3));
			Assert.ThrowsAny<IndexOutOfRangeException>(() => map.getTileId(0, -1, 3));
			Assert.ThrowsAny<FileNotFoundException>(() => TiledMax.Map.Open("/Application/Resources/Maps/map-2.tmx"));

			var drawn = new RawSpriteTileList(AppMain.texture_info);
			var expected = new RawSpriteTileList(AppMain.texture_info);
			map.rawdraw(7, 3, 3, drawn);
			// Id 133 maps to column (133 - 1) % 10 = 2 and row (133 - 1) / 10 = 13. The tile's
			// pixel position is the offset (7, 3) plus cell (4, 4) times 16.
			AppMain.drawSprite(7 + 4 * 16, 3 + 4 * 16, 2, 13, expected);
			// Layer 3 has three filled cells, one for each Creaper of the first wave.
			Assert.Equal(3, drawn.Sprites.Count);
			Assert.Contains(expected.Sprites[0], drawn.Sprites);
		}
	}
}
