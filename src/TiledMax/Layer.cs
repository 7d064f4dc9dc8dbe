namespace TiledMax
{
	/// <summary>
	/// A layer of a map: its name and the tile id of each cell.
	/// </summary>
	public class Layer
	{
		/// <summary>
		/// Gets/sets the name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The tile ids, by [x, y]; 0 is an empty cell.
		/// </summary>
		internal int[,] Tiles;
	}
}
