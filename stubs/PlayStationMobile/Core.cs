// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core), written from the calls in src/.
// It draws, decodes and plays nothing: see the README.
using System.IO;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X, Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X + b.X, a.Y + b.Y);
		}
	}

	public struct Vector4
	{
		public float X, Y, Z, W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}
	}

	public struct Matrix4
	{
		public static Matrix4 Identity = new Matrix4();
	}

	// The sandbox's files: opening one that is missing throws, as on the device.
	internal static class Sandbox
	{
		internal static string open(string path)
		{
			if (!File.Exists(path)) throw new FileNotFoundException("file not found", path);
			return Path.GetFileName(path);
		}
	}
}
