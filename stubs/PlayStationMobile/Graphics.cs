// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core.Graphics): decodes and draws
// nothing; SwapBuffers prints what the frame drew, one line a frame.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Graphics
{
	public enum TextureFilterMode
	{
		Nearest
	}

	public enum TextureWrapMode
	{
		ClampToEdge
	}

	public enum PixelFormat
	{
		Rgba
	}

	public enum PixelBufferOption
	{
		Renderable
	}

	public class Texture2D
	{
		// the file's name; null for a texture made in memory
		internal readonly string name;

		public Texture2D(string path, bool mipmap)
		{
			name = Sandbox.open(path);
		}

		public Texture2D(int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option)
		{
		}

		public void SetFilter(TextureFilterMode mode)
		{
		}

		public void SetWrap(TextureWrapMode mode)
		{
		}
	}

	public class FrameBuffer : IDisposable
	{
		public void SetColorTarget(Texture2D target, int level)
		{
		}

		public void SetDepthTarget(Texture2D target)
		{
		}

		public void Dispose()
		{
		}
	}

	public class ShaderProgram : IDisposable
	{
		public ShaderProgram(string path)
		{
			Sandbox.open(path);
		}

		public void SetUniformBinding(int index, string name)
		{
		}

		public void SetAttributeBinding(int index, string name)
		{
		}

		public void SetUniformValue(int index, ref Matrix4 value)
		{
		}

		public void SetUniformValue(int index, ref Vector4 value)
		{
		}

		public void SetUniformValue(int index, float value)
		{
		}

		public void Dispose()
		{
		}
	}

	public class ImageRect
	{
		public int Width, Height;
	}

	public class GraphicsContext
	{
		public readonly FrameBuffer Screen = new FrameBuffer();
		// what the frame drew, in order
		internal readonly List<string> drawn = new List<string>();
		int frame;
		string last;

		public void SetClearColor(Vector4 colour)
		{
		}

		public ImageRect GetViewport()
		{
			// Fixed at 960 by 544 here; the SDK returns the context's current viewport.
			return new ImageRect { Width = 960, Height = 544 };
		}

		public void SetFrameBuffer(FrameBuffer buffer)
		{
		}

		/// <summary>
		/// Presents nothing; it prints the drawn list as one line only when it changes, where the
		/// SDK presents the frame.
		/// </summary>
		public void SwapBuffers()
		{
			frame++;
			string line = string.Join(" ", drawn);
			drawn.Clear();
			if (line == last) return;
			last = line;
			Console.WriteLine("frame " + frame + ": " + line);
		}
	}
}
