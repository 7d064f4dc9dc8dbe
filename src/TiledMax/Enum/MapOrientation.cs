namespace TiledMax
{
	/// <summary>
	/// Represents the type of map format represented by a Map object.
	/// </summary>
	public enum MapOrientation
	{
		/// <summary>
		/// Map type is orthogonal.
		/// </summary>
		Orthogonal,

		/// <summary>
		/// Map type is isometric.
		/// </summary>
		Isometric
	}
}
