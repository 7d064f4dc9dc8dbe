// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core.Environment).
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		// one frame's line of input
		public static void CheckEvents()
		{
			// Reads the pad here, unlike the SDK, whose CheckEvents reads no pad.
			Input2.GamePad0.read();
		}
	}
}
