// Stand-in for the charting library's core (no drawing): geometry, styles, devices and render surfaces.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	public enum NRelativeUnit
	{
		ParentPercentage
	}

	public enum NGraphicsUnit
	{
		Point,
		Pixel
	}

	public enum GradientStyle
	{
		BottomToTop,
		Cone,
		DiagonalLeft,
		FromCenter,
		Horizontal,
		HorizontalCenter,
		LeftDiagonal,
		Reflect,
		Vertical,
		VerticalCenter
	}

	public enum GradientVariant
	{
		Variant0,
		Variant1,
		Variant2
	}

	public enum BoundsMode
	{
		Compatibility,
		Fit,
		Stretch
	}

	public enum ShadowType
	{
		LinearBlur,
		Right
	}

	public enum BorderShape
	{
		Arc,
		Auto,
		Hemi,
		Rectangle,
		RoundedRect,
		SmoothEdge
	}

	public struct NSize
	{
		public NSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; set; }
		public int Height { get; set; }
	}

	public struct NPoint
	{
		public NPoint(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X { get; set; }
		public int Y { get; set; }
	}

	public struct NPointF
	{
		public NPointF(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }
		public float Y { get; set; }
	}

	public struct NRectangleF
	{
	}

	public struct NArgbColorValueF
	{
		public float A;
		public float R;
		public float G;
		public float B;
	}

	public class NResolution
	{
		public NResolution(float dpiX, float dpiY)
		{
			DpiX = dpiX;
			DpiY = dpiY;
		}

		public static NResolution ScreenResolution { get; } = new NResolution(96, 96);
		public float DpiX { get; }
		public float DpiY { get; }
	}

	public struct NLength
	{
		public NLength(float value) : this(value, NGraphicsUnit.Point)
		{
		}

		public NLength(float value, NGraphicsUnit unit)
		{
			Value = value;
			Unit = unit;
		}

		public NLength(float value, NRelativeUnit unit)
		{
			Value = value;
			Unit = unit;
		}

		public float Value { get; }
		public Enum Unit { get; }
	}

	public struct NPointL
	{
		public NPointL(NLength x, NLength y)
		{
			X = x;
			Y = y;
		}

		public NLength X { get; }
		public NLength Y { get; }
	}

	public struct NSizeL
	{
		public NSizeL(NLength width, NLength height)
		{
			Width = width;
			Height = height;
		}

		public NLength Width { get; }
		public NLength Height { get; }
	}

	public struct NMarginsL
	{
		public NMarginsL(float left, float top, float right, float bottom)
			: this(new NLength(left), new NLength(top), new NLength(right), new NLength(bottom))
		{
		}

		public NMarginsL(NLength left, NLength top, NLength right, NLength bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public NLength Left { get; }
		public NLength Top { get; }
		public NLength Right { get; }
		public NLength Bottom { get; }
	}

	public struct NRange1DD
	{
		public NRange1DD(double begin, double end)
		{
			Begin = begin;
			End = end;
		}

		public double Begin { get; set; }
		public double End { get; set; }
	}

	public abstract class NFillStyle
	{
		public float TransparencyPercent { get; set; }

		public void SetTransparencyPercent(float percent)
		{
			TransparencyPercent = percent;
		}
	}

	public class NColorFillStyle : NFillStyle
	{
		public NColorFillStyle(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }
	}

	public class NGradientFillStyle : NFillStyle
	{
		public NGradientFillStyle(Color beginColor, Color endColor) : this(GradientStyle.Horizontal, GradientVariant.Variant0, beginColor, endColor)
		{
		}

		public NGradientFillStyle(GradientStyle style, GradientVariant variant, Color beginColor, Color endColor)
		{
			Style = style;
			Variant = variant;
			BeginColor = beginColor;
			EndColor = endColor;
		}

		public GradientStyle Style { get; set; }
		public GradientVariant Variant { get; set; }
		public Color BeginColor { get; set; }
		public Color EndColor { get; set; }
	}

	public class NAdvancedGradientFillStyle : NFillStyle
	{
		public Color BackgroundColor { get; set; }
		public List<NAdvancedGradientPoint> Points { get; } = new List<NAdvancedGradientPoint>();
	}

	public class NAdvancedGradientPoint
	{
		public float X { get; set; }
		public float Y { get; set; }
		public float Intensity { get; set; }
		public Color Color { get; set; }
	}

	public class NStrokeStyle
	{
		public Color Color { get; set; } = Color.Black;
		public NLength Width { get; set; } = new NLength(1);
	}

	public class NFontStyle
	{
		public NFontStyle(string name, float size, System.Drawing.FontStyle style)
		{
			Name = name;
			EmSize = new NLength(size);
			Style = style;
		}

		public string Name { get; set; }
		public NLength EmSize { get; set; }
		public System.Drawing.FontStyle Style { get; set; }
	}

	public class NShadowStyle
	{
		public ShadowType Type { get; set; }
	}

	public class NBackplaneStyle
	{
		public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.White);
	}

	public class NFrameStyle
	{
		public bool Visible { get; set; } = true;
	}

	public class NTextStyle
	{
		public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.Black);
		public NFontStyle FontStyle { get; set; } = new NFontStyle("Arial", 9, System.Drawing.FontStyle.Regular);
		public NShadowStyle ShadowStyle { get; } = new NShadowStyle();
		public NBackplaneStyle BackplaneStyle { get; } = new NBackplaneStyle();
	}

	public class NBorderStyle
	{
	}

	public class NEdgeBorderStyle : NBorderStyle
	{
		public NEdgeBorderStyle(BorderShape shape)
		{
			Shape = shape;
		}

		public BorderShape Shape { get; set; }
		public NFillStyle InnerBevelFillStyle { get; set; } = new NColorFillStyle(Color.Gray);
		public NFillStyle MiddleBevelFillStyle { get; set; } = new NColorFillStyle(Color.Gray);
		public NFillStyle OuterBevelFillStyle { get; set; } = new NColorFillStyle(Color.Gray);
		public NLength InnerBevelWidth { get; set; }
		public NLength MiddleBevelWidth { get; set; }
		public NLength OuterBevelWidth { get; set; }
	}

	public class NPaintEffectStyle
	{
	}

	public class NGlassEffectStyle : NPaintEffectStyle
	{
		public NLength EdgeDepth { get; set; }
		public NLength EdgeOffset { get; set; }
		public Color DarkColor { get; set; } = Color.Black;
		public Color LightColor { get; set; } = Color.White;
	}

	public class NGelEffectStyle : NPaintEffectStyle
	{
	}

	public interface IRenderSurface : IDisposable
	{
	}

	public interface INLengthConverterProvider
	{
		NLengthConverter LengthConverter { get; }
	}

	public class NLengthConverter
	{
		public float DpiX { get; private set; } = 96;
		public float DpiY { get; private set; } = 96;

		public void Init(float dpiX, float dpiY)
		{
			DpiX = dpiX;
			DpiY = dpiY;
		}
	}

	public class NDevice : IDisposable, INLengthConverterProvider
	{
		public NLengthConverter LengthConverter { get; set; } = new NLengthConverter();

		public virtual void Dispose()
		{
		}
	}

	public class N2DDevice : NDevice
	{
		internal IRenderSurface m_RenderSurface;
		internal Graphics m_Graphics;

		public void Attach(Graphics graphics)
		{
			m_Graphics = graphics;
		}
	}

	public class N2DDeviceGDI : N2DDevice
	{
		public N2DDeviceGDI(Graphics graphics, NResolution resolution)
		{
			m_Graphics = graphics;
			Resolution = resolution;
		}

		public NResolution Resolution { get; }

		public void Clear()
		{
		}
	}

	public class NRenderSurface : IRenderSurface
	{
		// No hardware (OpenGL) rendering in the stand-in.
		public static bool HWSupported
		{
			get { return false; }
		}

		public virtual void Dispose()
		{
		}
	}

	public class ND3DRenderSurface : NRenderSurface
	{
		public IntPtr HWND { get; set; }
	}

	public abstract class N2DRenderSurface : NRenderSurface
	{
		protected N2DRenderSurface(NSize size, NResolution resolution)
		{
			m_Size = size;
			m_Resolution = resolution;
		}

		protected NSize m_Size;
		protected NResolution m_Resolution;
		protected NDevice m_Device;
		protected IntPtr m_CtxHwnd;

		internal virtual void Resize(NSize size)
		{
			m_Size = size;
		}

		public virtual void Invalidate()
		{
		}

		public virtual void InvalidateOverlay()
		{
		}

		public virtual void Activate()
		{
		}

		public override void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
