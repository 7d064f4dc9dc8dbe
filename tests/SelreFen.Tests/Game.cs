using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using SelreFen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelreFen.Tests
{
	// Runs the game as AppMain.Main joins it (run under stubs/psm, which lays out /Application).
	public class Game : IDisposable
	{
		/// <summary>
		/// Must match ScoreCore's score path.
		/// </summary>
		public const string scores = "/Documents/scores.scr";
		public readonly AppMain main;
		HashSet<string> held = new HashSet<string>();

		/// <summary>
		/// AppMain keeps its state in statics, reset here for each test; the assembly attribute
		/// keeps tests from running together.
		/// </summary>
		public Game()
		{
			// A missing file is no error, so each test starts with the default table.
			File.Delete(scores);
			AppMain.text = new TextDisplay(AppMain.offscreenWidth, AppMain.offscreenHeight);
			AppMain.texture_info = new TextureInfo(new Texture2D("/Application/Resources/tiles.png", false), new Vector2i(10, 20));
			AppMain.jalsanex_logo = AppMain.title_logo = new TextureInfo(new Texture2D("/Application/Resources/jalsanex logo.png", false), new Vector2i(10, 20));
			AppMain.mode = AppMain.MODE_MENU;
			AppMain.running = true;
			AppMain.directionToggle = false;
			main = new AppMain();
			main.init();
		}

		public void Dispose()
		{
			File.Delete(scores);
		}

		// one frame with these buttons held: those not held the frame before are pressed
		public void frame(params string[] buttons)
		{
			var now = new HashSet<string>(buttons);
			var before = held;
			// p is held now but not in the frame before.
			Func<string, bool> h = now.Contains, p = b => now.Contains(b) && !before.Contains(b);
			held = now;
			// r is passed as held only; the order is AppMain.update's.
			main.update(h("select"), h("up"), h("down"), h("left"), h("right"), h("square"), h("circle"), h("triangle"), h("cross"), h("r"),
				p("select"), p("up"), p("down"), p("left"), p("right"), p("square"), p("circle"), p("triangle"), p("cross"));
		}

		public void frames(int n)
		{
			for (int i = 0; i < n; i++) frame();
		}

		// past the splash, then a menu option (0 NEW GAME ... 3 QUIT) picked
		public void pick(int option)
		{
			// Empty frames release buttons so that the next press counts.
			frame("cross");
			frame();
			for (int i = 0; i < option; i++) { frame("down"); frame(); }
			frame("cross");
		}

		// what render drew: the scene's nodes and the frame's tile list
		public List<Node> draw(out RawSpriteTileList sprites)
		{
			Scene scene = new Scene();
			sprites = new RawSpriteTileList(AppMain.texture_info);
			main.render(scene, sprites);
			return scene.children;
		}

		public List<Label> labels()
		{
			RawSpriteTileList sprites;
			return draw(out sprites).OfType<Label>().ToList();
		}

		public string red()
		{
			return labels().Single(l => l.Color.Equals(Colors.Red)).Text;
		}

		public static Sprite player(GameCore core)
		{
			return (Sprite)typeof(GameCore).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(core);
		}

		// a countdown passes and the wave on the field is cleared, frame by frame, until the map changes
		public static void clearMap(GameCore core)
		{
			var map = core.mapLevel;
			// At most 1000 updates, ending when the map changes or the mode leaves MODE_GAME;
			// enemies are cleared before each update, so waves end at once.
			for (int i = 0; i < 1000 && core.mapLevel == map && AppMain.mode == AppMain.MODE_GAME; i++) {
				GameCore.enemies.Clear();
				core.update(new Buttons());
			}
		}
	}
}
