// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.UI): src/ only imports it.
namespace Sce.PlayStation.HighLevel.UI
{
	/// <summary>
	/// Empty here; the SDK's UISystem has Initialize, Update and Render.
	/// </summary>
	public static class UISystem
	{
	}
}
