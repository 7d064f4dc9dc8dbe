// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core.Input): the pad is read from
// standard input, one line a frame, naming the buttons held in that frame.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Input
{
	public static class Input2
	{
		public static readonly GamePad GamePad0 = new GamePad();

		// the first line: what is held at launch
		static Input2()
		{
			GamePad0.read();
		}
	}

	public class GamePadButton
	{
		public bool Down, Press;
	}

	public class GamePad
	{
		public readonly GamePadButton Select = new GamePadButton(), Up = new GamePadButton(), Down = new GamePadButton(),
			Left = new GamePadButton(), Right = new GamePadButton(), Square = new GamePadButton(), Circle = new GamePadButton(),
			Triangle = new GamePadButton(), Cross = new GamePadButton(), L = new GamePadButton(), R = new GamePadButton();
		public Vector2 AnalogLeft;
		readonly Dictionary<string, GamePadButton> buttons;

		public GamePad()
		{
			buttons = new Dictionary<string, GamePadButton> {
				{ "select", Select }, { "up", Up }, { "down", Down }, { "left", Left }, { "right", Right }, { "square", Square },
				{ "circle", Circle }, { "triangle", Triangle }, { "cross", Cross }, { "l", L }, { "r", R } };
		}

		// at the end of input the host closes the program
		internal void read()
		{
			string line = Console.ReadLine();
			// End of input exits the process, which the SDK pad never does.
			if (line == null) System.Environment.Exit(0);
			var held = new HashSet<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			foreach (var button in buttons) {
				bool down = held.Contains(button.Key);
				button.Value.Press = down && !button.Value.Down;
				button.Value.Down = down;
			}
		}
	}
}
