// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.Direct3D.dll, Direct3DX): the members OverlayRenderer and
// DxShape call. A device is created on any window and every drawing call does nothing.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware = 1, Reference = 2 }
	[Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
	public enum SwapEffect { Discard = 1 }
	[Flags] public enum ClearFlags { Target = 1 }
	public enum Blend { SourceAlpha = 5, InvSourceAlpha = 6 }
	public enum TextureFilter { Point = 1, Linear = 2, PyramidalQuad = 6 }
	public enum SamplerStageStates { MagFilter = 5 }
	[Flags] public enum SpriteFlags { None = 0 }
	public enum PrimitiveType { LineList = 2, LineStrip = 3, TriangleList = 4 }
	[Flags] public enum VertexFormats { Transformed = 0x4, Diffuse = 0x40 }
	public enum FontWeight { Medium = 500, Bold = 700 }
	[Flags] public enum DrawTextFormat { None = 0, Center = 0x1, Right = 0x2, WordBreak = 0x10 }

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public Control DeviceWindow;
	}

	public class RenderStates
	{
		public bool AlphaBlendEnable;
		public Blend SourceBlend;
		public Blend DestinationBlend;
	}

	public class Device : IDisposable
	{
		public Device( int adapter, DeviceType deviceType, IntPtr renderWindowHandle, CreateFlags behaviorFlags, PresentParameters presentationParameters ) { }
		public event EventHandler DeviceLost;
		public RenderStates RenderState { get; } = new RenderStates();
		public VertexFormats VertexFormat { get; set; }
		/// <summary>
		/// Always true, so callers never see a lost device and DeviceLost is never raised; Direct3D
		/// reports a lost device here.
		/// </summary>
		public bool CheckCooperativeLevel() { return true; }
		public void SetSamplerState( int stage, SamplerStageStates state, int value ) { }
		public void Clear( ClearFlags flags, Color color, float zdepth, int stencil ) { }
		public void BeginScene() { }
		public void EndScene() { }
		public void Present() { }
		public void DrawUserPrimitives( PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData ) { }
		public void Dispose() { }
	}

	public class CustomVertex
	{
		public struct TransformedColored
		{
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse;
			public float X, Y, Z, Rhw;
			public int Color;
			public TransformedColored( float xvalue, float yvalue, float zvalue, float rhwvalue, int c )
			{
				X = xvalue; Y = yvalue; Z = zvalue; Rhw = rhwvalue; Color = c;
			}
		}
	}

	public class Texture : IDisposable
	{
		public void Dispose() { }
	}

	public class TextureLoader
	{
		/// <summary>
		/// The stream is not read; Direct3DX would decode an image from it.
		/// </summary>
		public static Texture FromStream( Device device, Stream stream, int readBytes ) { return new Texture(); }
	}

	public class Sprite : IDisposable
	{
		public Sprite( Device device ) { }
		public void Begin( SpriteFlags flags ) { }
		public void Draw2D( Texture srcTexture, Rectangle srcRectangle, SizeF destinationSize, PointF rotationCenter, float rotationAngle, PointF position, Color color ) { }
		public void End() { }
		public void Dispose() { }
	}

	public struct FontDescription
	{
		public int Height;
		public string FaceName;
		public bool IsItalic;
		public FontWeight Weight;
	}

	public class Font : IDisposable
	{
		public Font( Device device, FontDescription description ) { }
		/// <summary>
		/// Gives Rectangle.Empty for any text, where Direct3DX returns the text's extent; DrawText
		/// below likewise returns 0 instead of the drawn height.
		/// </summary>
		public Rectangle MeasureString( Sprite sprite, string text, DrawTextFormat format, Color color ) { return Rectangle.Empty; }
		public int DrawText( Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color ) { return 0; }
		public int DrawText( Sprite sprite, string text, int x, int y, Color color ) { return 0; }
		public void Dispose() { }
	}
}
