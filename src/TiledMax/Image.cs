namespace TiledMax
{
	/// <summary>
	/// Used to load images.
	/// </summary>
	public class Image
	{
		/// <summary>
		/// The source file.
		/// </summary>
		string source;
		/// <summary>
		/// Gets/sets the source.
		/// </summary>
		public string Source
		{
			// Returned exactly as stored; null if never set.
			get { return source; }
			set { source = value; }
		}
	}
}
