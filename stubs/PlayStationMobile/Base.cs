// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D.Base).
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public static class Math
	{
		// offset u, offset v, scale u, scale v
		public static Vector4 UV_TransformFlipV = new Vector4(0, 1, 1, -1);
	}

	public static class Colors
	{
		public static Vector4 White = new Vector4(1, 1, 1, 1);
		public static Vector4 Black = new Vector4(0, 0, 0, 1);
		public static Vector4 Red = new Vector4(1, 0, 0, 1);
	}

	public struct Vector2i
	{
		public int X, Y;

		public Vector2i(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	public struct Bounds2
	{
		public Vector2 Min, Max;

		public Bounds2(Vector2 min, Vector2 max)
		{
			Min = min;
			Max = max;
		}
	}

	// a quad: its corner T, its size S, turned by the angle R
	public struct TRS
	{
		public Vector2 T, S;
		public float R;

		public TRS(Bounds2 bounds)
		{
			T = bounds.Min;
			S = new Vector2(bounds.Max.X - bounds.Min.X, bounds.Max.Y - bounds.Min.Y);
			R = 0;
		}

		public void Rotate(float angle)
		{
			R += angle;
		}
	}

	public class TextureInfo
	{
		public readonly Texture2D Texture;

		/// <summary>
		/// The tiles argument is ignored here; the SDK's TextureInfo divides the texture into that
		/// grid of tiles.
		/// </summary>
		public TextureInfo(Texture2D texture, Vector2i tiles)
		{
			Texture = texture;
		}

		public TextureInfo(Texture2D texture)
		{
			Texture = texture;
		}

		public void Dispose()
		{
		}
	}

	public static class Common
	{
		public static void DisposeAndNullify<T>(ref T item) where T : class, IDisposable
		{
			if (item == null) return;
			item.Dispose();
			item = null;
		}
	}
}
