using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace TiledMax
{
	/// <summary>
	/// A map made with Tiled, read from its .tmx file.
	/// </summary>
	public class Map
	{
		/// <summary>
		/// Gets the width and height, in tiles.
		/// </summary>
		public int Width { get; private set; }
		public int Height { get; private set; }

		/// <summary>
		/// Gets the width and height of a tile, in pixels.
		/// </summary>
		public int TileWidth { get; private set; }
		public int TileHeight { get; private set; }

		/// <summary>
		/// Gets the layers, in the file's order.
		/// </summary>
		public List<Layer> Layers { get; private set; }

		/// <summary>
		/// Reads a map whose layers are CSV encoded; a missing file throws.
		/// </summary>
		public static Map Open(string path)
		{
			// A missing file throws FileNotFoundException; a missing size attribute throws on the
			// int cast.
			XElement root = XDocument.Load(path).Root;
			Map map = new Map();
			map.Width = (int)root.Attribute("width");
			map.Height = (int)root.Attribute("height");
			map.TileWidth = (int)root.Attribute("tilewidth");
			map.TileHeight = (int)root.Attribute("tileheight");
			map.Layers = new List<Layer>();
			foreach (XElement element in root.Elements("layer"))
			{
				// Commas and line breaks both separate, and empty entries are dropped, so the
				// CSV's line ends add no cells.
				string[] cells = element.Element("data").Value.Split(new char[] { ',', '\n', '\r', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				Layer layer = new Layer();
				layer.Name = (string)element.Attribute("name");
				layer.Tiles = new int[map.Width, map.Height];
				// Cells fill row by row: with Width 25, cell 30 lands at [5, 1]. More than
				// Width×Height cells throws; fewer leave 0s.
				for (int i = 0; i < cells.Length; i++)
					layer.Tiles[i % map.Width, i / map.Width] = int.Parse(cells[i]);
				map.Layers.Add(layer);
			}
			return map;
		}

		/// <summary>
		/// Gets the tile id at a cell of a layer (0 for none); a cell outside the map throws.
		/// </summary>
		public int getTileId(int x, int y, int layer)
		{
			return Layers[layer].Tiles[x, y];
		}

		/// <summary>
		/// Adds a tile for each filled cell of a layer to the list, the map's top-left corner at (x, y).
		/// </summary>
		public void rawdraw(int x, int y, int layer, RawSpriteTileList list)
		{
			for (int cy = 0; cy < Height; cy++)
				for (int cx = 0; cx < Width; cx++)
				{
					int id = getTileId(cx, cy, layer);
					if (id != 0)
						SelreFen.AppMain.drawSprite(x + cx * TileWidth, y + cy * TileHeight, (id - 1) % 10, (id - 1) / 10, list);
				}
		}
	}
}
