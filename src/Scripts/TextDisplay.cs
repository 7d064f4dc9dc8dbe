/*
 * Places text as Label nodes in a scene, converting top-down positions to the scene's bottom-up
 * ones.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
namespace SelreFen
{
	public class TextDisplay
	{
		const int charWidth = 8;
		const int charHeight = 12;
		
		int height;
		
		public TextDisplay(int width, int height)
		{
			this.height = height;
		}
		
		// x right, y down from the top of the frame
		public void drawStringTopLeft(string text, int x, int y, Vector4 colour, Scene scene)
		{
			Label label = new Label();
			label.Text = text;
			label.Color = colour;
			// With height 544, y 0 gives 532: y is flipped upward, less one 12-pixel character
			// line.
			label.Position = new Vector2(x, height - y - charHeight);
			scene.AddChild(label);
		}
		
		public void drawCenter(string text, int x, int y, Vector4 colour, Scene scene)
		{
			// "QUIT" at x 100 starts at 84.
			drawStringTopLeft(text, x - text.Length * charWidth / 2, y, colour, scene);
		}
	}
}
