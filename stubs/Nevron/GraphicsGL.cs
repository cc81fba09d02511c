// Stand-in for the charting library's core (no drawing): OpenGL devices and Win32 interop as no-ops; the 2D surface never reaches them.
using System;
using Nevron.GraphicsCore;

namespace Nevron.GraphicsGL
{
	public class GLGraphicsGLLoadAssemblyType
	{
	}

	public interface INGLRenderSurface
	{
	}

	public class NGLDeviceSettings
	{
	}

	public class N3DDeviceSettings : NGLDeviceSettings
	{
	}

	public class INJGL_Settings : N3DDeviceSettings
	{
	}

	public class N3DDeviceOpenGlBase
	{
		public void EndScene()
		{
		}
	}

	public class N3DDeviceOpenGl : N3DDeviceOpenGlBase
	{
		public N3DDeviceOpenGl(INGLRenderSurface surface, decimal glVersion)
		{
		}
	}

	public class N3DDeviceOpenGlArray : N3DDeviceOpenGlBase
	{
		public N3DDeviceOpenGlArray(INGLRenderSurface surface, decimal glVersion)
		{
		}
	}

	public class N2DDeviceOpenGl : N2DDevice
	{
		public N2DDeviceOpenGl(INGLRenderSurface surface)
		{
		}
	}

	public class N3DDeviceGL : NDevice
	{
		internal N3DDeviceOpenGlBase m_3DDeviceGL;
	}

	public class NGLDevice : N3DDeviceGL
	{
		public NGLDevice(INGLRenderSurface surface, NGLDeviceSettings settings)
		{
		}

		internal NGLStateManager m_StateManager;
		internal N2DDevice m_2DDevice;

		public void SelectDeviceResources()
		{
		}

		public void Setup(NSize size)
		{
		}

		public void InitContextDependentOpenGLFunctions()
		{
		}

		public void SelectDefaultDeviceResources()
		{
		}

		public void CreateGLGraphics()
		{
		}

		public void CleanupAfterPaint()
		{
		}
	}

	public class NGLStateManager
	{
		public NGLStateManager(INGLRenderSurface surface, decimal glVersion)
		{
		}

		public bool EnableDepthWrite { get; set; }

		public void Flush()
		{
		}

		public void WaitForRenderingToComplete()
		{
		}

		public void BeginScene()
		{
		}

		public void EndScene()
		{
		}
	}

	public static class NGLFunctions
	{
		public static void glClear(uint mask)
		{
		}

		public static void glClearColor(float r, float g, float b, float a)
		{
		}

		public static void glAccum(uint op, float value)
		{
		}
	}

	public static class NGLConstants
	{
		public const uint GL_DEPTH_BUFFER_BIT = 0x100;
		public const uint GL_ACCUM_BUFFER_BIT = 0x200;
		public const uint GL_COLOR_BUFFER_BIT = 0x4000;
	}

	public static class NGLAccumOpcodes
	{
		public const uint GL_ACCUM = 0x100;
		public const uint GL_RETURN = 0x102;
	}

	public static class NGLInfo
	{
		public static decimal GetGLVersion()
		{
			return 0m;
		}
	}

	public static unsafe class NOpenGlExtensions
	{
		public static bool SupportsVBO { get; private set; }

		public static void Init()
		{
		}

		public static void glGenFramebuffers(int n, uint* ids)
		{
		}

		public static void glBindFramebuffer(uint target, uint id)
		{
		}

		public static void glGenRenderbuffers(int n, uint* ids)
		{
		}

		public static void glBindRenderbuffer(uint target, uint id)
		{
		}

		public static void glRenderbufferStorage(uint target, uint format, int width, int height)
		{
		}

		public static void glFramebufferRenderbuffer(uint target, uint attachment, uint renderbufferTarget, uint id)
		{
		}

		public static void glFramebufferParameteri(uint target, uint name, int value)
		{
		}

		public static void glDeleteRenderbuffers(int n, uint* ids)
		{
		}

		public static void glDeleteFramebuffers(int n, uint* ids)
		{
		}
	}

	public static unsafe class OpenGl
	{
		public const uint GL_FRAMEBUFFER = 0x8D40;
		public const uint GL_RENDERBUFFER = 0x8D41;
		public const uint GL_RGBA8 = 0x8058;
		public const uint GL_DEPTH_COMPONENT24 = 0x81A6;
		public const uint GL_COLOR_ATTACHMENT0 = 0x8CE0;
		public const uint GL_DEPTH_ATTACHMENT = 0x8D00;
		public const uint GL_FRAMEBUFFER_DEFAULT_WIDTH = 0x9310;
		public const uint GL_FRAMEBUFFER_DEFAULT_HEIGHT = 0x9311;

		public static void glReadPixels(int x, int y, int width, int height, uint format, uint type, void* pixels)
		{
		}

		public static void glReadBuffer(uint mode)
		{
		}
	}

	public static class NativeOpenGlFlags
	{
		public const int PFD_DRAW_TO_WINDOW = 0x4;
		public const int PFD_SUPPORT_OPENGL = 0x20;
		public const uint GL_RGB = 0x1907;
		public const uint GL_UNSIGNED_BYTE = 0x1401;
		public const uint GL_COLOR_ATTACHMENT0 = 0x8CE0;
	}

	public static class NativeOpenGlMethods
	{
		/// <summary>
		/// Always gives zero here, whereas Win32 returns the calling thread's current rendering
		/// context. As a result, no context is ever current.
		/// </summary>
		public static IntPtr wglGetCurrentContext()
		{
			return IntPtr.Zero;
		}

		public static bool wglMakeCurrent(IntPtr hdc, IntPtr hglrc)
		{
			return false;
		}

		/// <summary>
		/// Always gives zero, the value Win32 returns only when creating the context fails.
		/// </summary>
		public static IntPtr wglCreateContext(IntPtr hdc)
		{
			return IntPtr.Zero;
		}

		public static bool wglDeleteContext(IntPtr hglrc)
		{
			return false;
		}
	}
}

namespace Nevron.Interop.Win32
{
	public delegate int WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

	public static class NGdi32
	{
		public struct PIXELFORMATDESCRIPTOR
		{
			public short nVersion;
			public int dwFlags;
			public byte iPixelType;
			public byte cColorBits;
			public byte cRedBits;
			public byte cRedShift;
			public byte cGreenBits;
			public byte cGreenShift;
			public byte cBlueBits;
			public byte cBlueShift;
			public byte cAlphaBits;
			public byte cAlphaShift;
			public byte cAccumBits;
			public byte cAccumRedBits;
			public byte cAccumGreenBits;
			public byte cAccumBlueBits;
			public byte cAccumAlphaBits;
			public byte cDepthBits;
			public byte cStencilBits;
			public byte cAuxBuffers;
			public byte iLayerType;
			public byte bReserved;
			public int dwLayerMask;
			public int dwVisibleMask;
			public int dwDamageMask;
		}

		public struct BITMAPINFOHEADER
		{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public int biCompression;
			public int biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public int biClrUsed;
			public int biClrImportant;
		}

		public struct BITMAPINFO
		{
			public BITMAPINFOHEADER bmiHeader;
		}

		/// <summary>
		/// Always 0 here. Win32 returns 0 only when no pixel format matches, so every call looks
		/// like a failure.
		/// </summary>
		public static int ChoosePixelFormat(IntPtr hdc, ref PIXELFORMATDESCRIPTOR pfd)
		{
			return 0;
		}

		public static int DescribePixelFormat(IntPtr hdc, int format, uint size, ref PIXELFORMATDESCRIPTOR pfd)
		{
			return 0;
		}

		public static bool SetPixelFormat(IntPtr hdc, int format, ref PIXELFORMATDESCRIPTOR pfd)
		{
			return false;
		}

		public static IntPtr wglGetCurrentContext()
		{
			return IntPtr.Zero;
		}

		public static bool wglMakeCurrent(IntPtr hdc, IntPtr hglrc)
		{
			return false;
		}

		public static IntPtr wglCreateContext(IntPtr hdc)
		{
			return IntPtr.Zero;
		}

		public static bool wglDeleteContext(IntPtr hglrc)
		{
			return false;
		}

		public static IntPtr SelectObject(IntPtr hdc, IntPtr obj)
		{
			return IntPtr.Zero;
		}

		public static bool DeleteDC(IntPtr hdc)
		{
			return false;
		}

		public static bool DeleteObject(IntPtr obj)
		{
			return false;
		}

		public static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			return IntPtr.Zero;
		}

		public static IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO info, uint usage, ref IntPtr bits, IntPtr section, uint offset)
		{
			return IntPtr.Zero;
		}

		public static bool SwapBuffers(IntPtr hdc)
		{
			return false;
		}
	}

	public static class NUser32
	{
		public struct WNDCLASS
		{
			public int style;
			public WindowProc WndProc;
			public int cbClsExtra;
			public int cbWndExtra;
			public IntPtr hInstance;
			public IntPtr hIcon;
			public IntPtr hbrBackground;
			public IntPtr lpszMenuName;
			public string lpszClassName;
		}

		/// <summary>
		/// Always gives zero, which Win32 returns only when getting the device context fails.
		/// </summary>
		public static IntPtr GetDC(IntPtr hwnd)
		{
			return IntPtr.Zero;
		}

		public static int ReleaseDC(IntPtr hwnd, IntPtr hdc)
		{
			return 0;
		}

		/// <summary>
		/// Always false, whereas Win32 returns true for a handle to an existing window. Every
		/// handle therefore counts as no window.
		/// </summary>
		public static bool IsWindow(IntPtr hwnd)
		{
			return false;
		}

		public static bool DestroyWindow(IntPtr hwnd)
		{
			return false;
		}

		public static IntPtr CreateWindowEx(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param)
		{
			return IntPtr.Zero;
		}

		public static int RegisterClass(ref WNDCLASS windowClass)
		{
			return 0;
		}

		public static int DefWindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			return 0;
		}
	}

	public static class NativeKernelMethods
	{
		/// <summary>
		/// Always 0, the no-error code, whereas Win32 returns the calling thread's last error code.
		/// </summary>
		public static uint GetLastError()
		{
			return 0;
		}

		public static IntPtr GetModuleHandle(IntPtr name)
		{
			return IntPtr.Zero;
		}
	}

	public static class NativeUserFlags
	{
		public const int CS_VREDRAW = 0x1;
		public const int CS_HREDRAW = 0x2;
		public const int CS_DBLCLKS = 0x8;
		public const int CS_OWNDC = 0x20;
	}
}
