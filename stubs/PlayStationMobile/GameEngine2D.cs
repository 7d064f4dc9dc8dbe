// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D): a scene of
// nodes that Render() lists, in order, for the frame's line (see SwapBuffers).
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class Node
	{
		public Vector2 Position;

		// what drawing the node shows in the frame's line; null for nothing
		internal virtual string describe()
		{
			return null;
		}
	}

	public class Camera2D
	{
		public void SetViewFromViewport()
		{
		}
	}

	public class Scene : Node
	{
		public readonly Camera2D Camera = new Camera2D();
		internal readonly List<Node> children = new List<Node>();

		/// <summary>
		/// The order argument is ignored, so children are listed in the order added; the SDK draws
		/// children sorted by it.
		/// </summary>
		public void AddChild(Node child, int order = 0)
		{
			children.Add(child);
		}

		public void RemoveAllChildren(bool cleanup)
		{
			children.Clear();
		}
	}

	public class SpriteUV : Node
	{
		public TextureInfo TextureInfo;
		public TRS Quad;
		public SpriteRenderer.ISpriteShader Shader;

		internal override string describe()
		{
			return TextureInfo.Texture.name;
		}
	}

	public struct RawSpriteTile
	{
		public TRS Quad;
		public Vector2i TileIndex2D;
		public bool FlipU, FlipV;

		public RawSpriteTile(TRS quad, Vector2i tileIndex, bool flipU, bool flipV)
		{
			Quad = quad;
			TileIndex2D = tileIndex;
			FlipU = flipU;
			FlipV = flipV;
		}
	}

	public class RawSpriteTileList : Node
	{
		public readonly TextureInfo TextureInfo;
		public readonly List<RawSpriteTile> Sprites = new List<RawSpriteTile>();

		public RawSpriteTileList(TextureInfo textureInfo)
		{
			TextureInfo = textureInfo;
		}

		internal override string describe()
		{
			string name = TextureInfo.Texture.name;
			return name == null ? null : name + "[" + Sprites.Count + "]";
		}
	}

	public class Label : Node
	{
		public string Text;
		public Vector4 Color = Colors.White;

		internal override string describe()
		{
			string shown = "\"" + Text + "\"";
			if (Color.X == 1 && Color.Y == 1 && Color.Z == 1) return shown;
			return shown + "#" + ((int)(Color.X * 255)).ToString("x2") + ((int)(Color.Y * 255)).ToString("x2") + ((int)(Color.Z * 255)).ToString("x2");
		}
	}

	public static class SpriteRenderer
	{
		public interface ISpriteShader
		{
		}
	}

	public class GraphicsContextAlpha
	{
		public readonly GraphicsContext Context = new GraphicsContext();
	}

	public class Director
	{
		public static Director Instance;
		public readonly GraphicsContextAlpha GL = new GraphicsContextAlpha();
		Scene scene;

		public static void Initialize(int sprites, int helpers)
		{
			Instance = new Director();
		}

		public static void Terminate()
		{
			Instance = null;
		}

		public void RunWithScene(Scene scene, bool manualLoop)
		{
			this.scene = scene;
		}

		public void Update()
		{
		}

		/// <summary>
		/// Draws nothing and only adds each child's non-null description to the context's list; the
		/// SDK draws the scene's nodes.
		/// </summary>
		public void Render()
		{
			foreach (Node child in scene.children) {
				string shown = child.describe();
				if (shown != null) GL.Context.drawn.Add(shown);
			}
		}

		public void PostSwap()
		{
		}
	}
}
