/*
 * Renders the chart with OpenGL through a hidden native window and hands each frame to WPF as a
 * bitmap. The constructor creates the window, takes its device context, sets a pixel format,
 * creates a WGL context and picks a 3D device from the GL version and VBO support. Paint makes the
 * context current, rebuilds the framebuffer when the size changes, draws the chart and overlays
 * between BeforePaint and AfterPaint, reads the pixels into a WriteableBitmap and draws it
 * flipped. Dispose releases the context before it destroys the window.
 */
using System;
using Nevron.GraphicsCore;
using Nevron.GraphicsGL;
using Nevron.Interop.Win32;

namespace Nevron.Chart.Wpf
{
	internal class NWpfGLWindowRenderSurface : NWpfGLRenderSurface
	{
		#region Constructor

		public NWpfGLWindowRenderSurface(N3DDeviceSettings settings, NSize size, NResolution resolution)
			: base(settings, size, resolution)
		{
			// init the device
			m_GLDevice.m_2DDevice = new N2DDeviceOpenGl(this);
			// The 2D device shares the main device's length converter, so both convert lengths
			// with the same DPI.
			m_GLDevice.m_2DDevice.LengthConverter = m_Device.LengthConverter;

			// The flags must be stored before CreateGLContext, whose SetupPixelFormat call applies
			// them to the window's device context.
			InitPixelFormatDescriptor(NativeOpenGlFlags.PFD_DRAW_TO_WINDOW | NativeOpenGlFlags.PFD_SUPPORT_OPENGL);

			// Init WPF dummy window
			InitWpfGLWindow();

			// create context
			CreateGLContext();

			// create gl
			decimal glVersion = NGLInfo.GetGLVersion();
			// Extensions are loaded only after CreateGLContext has made the context current,
			// because GL entry points are resolved against the current context.
			NOpenGlExtensions.Init();

			// Try creating
			if (glVersion >= new decimal(1.5) && NOpenGlExtensions.SupportsVBO == true)
				((N3DDeviceGL)m_Device).m_3DDeviceGL = new N3DDeviceOpenGl(this, glVersion);
			else
				((N3DDeviceGL)m_Device).m_3DDeviceGL = new N3DDeviceOpenGlArray(this, glVersion);

			// Create graphics
			m_GLDevice.CreateGLGraphics();
		}

		#endregion

		#region Overridden Methods

		internal override bool Is2D
		{
			get
			{
				return false;
			}
		}
		internal override bool IsWindow
		{
			get
			{
				return true;
			}
		}

		public override void Activate()
		{
			// wglMakeCurrent is called only when another context, or none, is current.
			if (m_CtxHwnd != NativeOpenGlMethods.wglGetCurrentContext())
			{
				NativeOpenGlMethods.wglMakeCurrent(m_hInnerWndDC, m_CtxHwnd);
			}
		}
		public override void BeforePaint()
		{
			// The converter is reset to this surface's DPI before every frame.
			this.m_Device.LengthConverter.Init(this.m_Resolution.DpiX, this.m_Resolution.DpiY);

			base.BeforePaint();
		}
		public override void AfterPaint()
		{
			m_GLDevice.m_3DDeviceGL.EndScene();
			
			NGdi32.SwapBuffers(m_hInnerWndDC);

			m_GLDevice.CleanupAfterPaint();
		}
		protected override void CreateGLContext()
		{
			// With CS_OWNDC on the window class, this DC is private to the window and stays valid
			// for the context's whole lifetime.
			m_hInnerWndDC = NUser32.GetDC(m_hInnerWnd);
			this.SetupPixelFormat(m_hInnerWndDC);

			m_CtxHwnd = NativeOpenGlMethods.wglCreateContext(m_hInnerWndDC);

			this.Activate(); // Make the context current
		}
		protected override void Dispose(bool bDisposing)
		{
			// Making the context current first means any GL calls in the base disposal act on this
			// context.
			if (m_CtxHwnd != IntPtr.Zero)
			{
				this.Activate();
			}

			base.Dispose(bDisposing);

			if (bDisposing == true)
			{
				if (m_CtxHwnd != IntPtr.Zero)
				{
					// The context is unbound before it is deleted when it is still current on this
					// thread.
					if (NativeOpenGlMethods.wglGetCurrentContext() == m_CtxHwnd)
					{
						NativeOpenGlMethods.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
					}

					NativeOpenGlMethods.wglDeleteContext(m_CtxHwnd);
					m_CtxHwnd = IntPtr.Zero;
				}

				if (m_hInnerWnd != IntPtr.Zero)
				{
					// The field is cleared before destroying, and IsWindow skips a handle that is
					// already gone.
					IntPtr hGLWindow = m_hInnerWnd;
					m_hInnerWnd = IntPtr.Zero;

					if (NUser32.IsWindow(hGLWindow))
						NUser32.DestroyWindow(hGLWindow);
				}
			}
		}

		internal override System.Windows.Media.Imaging.WriteableBitmap CreateWritableBitmap()
		{
			// The horizontal screen DPI is used for both axes.
			float dpi = NResolution.ScreenResolution.DpiX;
			// NOTE: Force Rgb24 format instead of Rgb32 to avoid conversion
			return new System.Windows.Media.Imaging.WriteableBitmap(m_Size.Width, m_Size.Height, dpi, dpi, System.Windows.Media.PixelFormats.Rgb24, null);
		}
		internal override unsafe void Paint(System.Windows.Media.DrawingContext context, NWpfChartControlView view)
		{
			// A zero width or height returns without drawing anything.
			if (m_Size.Width == 0 || m_Size.Height == 0)
				return;

			// GL rendering runs only when a repaint is flagged; otherwise the last bitmap is drawn
			// again.
			if (m_RepaintBitmap)
			{
				m_RepaintBitmap = false;

				// context gl context is invalid, create gl context
				if (m_CtxHwnd == IntPtr.Zero)
					CreateGLContext();

				Activate();

				// For example, a framebuffer of 800x600 and a surface size of 1024x768 cause it to
				// be rebuilt at 1024x768.
				if (m_FramebufferSize.Width != m_Size.Width || m_FramebufferSize.Height != m_Size.Height)
				{
					DestroyFrameBuffer();
					CreateFrameBuffer();
				}

				N3DDeviceGL device = (N3DDeviceGL)m_Device;

				// Paint it   
				BeforePaint(); // inits graphics, z buffer and so one

				NChart chart = view.m_OuterControl.m_Document;
				chart.Paint(view.Context, false, true);
				chart.PaintOverlays(view.Context);
				view.m_Controller.PaintOverlays(view.Context);

				AfterPaint();

				System.Windows.Media.Imaging.WriteableBitmap writableBmp = this.GetWritableBitmap();

				// Write to bitmap framebuffer
				writableBmp.Lock();

				byte* pbScan0 = (byte*)writableBmp.BackBuffer.ToPointer();
				// RGB bytes are read three per pixel, matching the Rgb24 format of the bitmap, and
				// rows come bottom-first.
				OpenGl.glReadPixels(0, 0, m_Size.Width, m_Size.Height, NativeOpenGlFlags.GL_RGB, NativeOpenGlFlags.GL_UNSIGNED_BYTE,
					pbScan0);

				// Marking the whole image dirty makes WPF refresh the bitmap.
				writableBmp.AddDirtyRect(new System.Windows.Int32Rect(0, 0, m_Size.Width, m_Size.Height));
				writableBmp.Unlock();
			}

			System.Windows.Media.TransformGroup transformGroup = new System.Windows.Media.TransformGroup();
			// Flipping y and shifting by the height puts the bottom-first rows upright: with
			// height 300, y=0 maps to 0, then to 300.
			transformGroup.Children.Add(new System.Windows.Media.ScaleTransform(1, -1));
			transformGroup.Children.Add(new System.Windows.Media.TranslateTransform(0, view.m_OuterControl.ActualHeight));
			context.PushTransform(transformGroup);
			context.DrawImage(GetWritableBitmap(), new System.Windows.Rect(0, 0, view.m_OuterControl.ActualWidth, view.m_OuterControl.ActualHeight));
			context.Pop();
		}
		#endregion

		#region Implementation

		private unsafe void CreateFrameBuffer()
		{
			// create renderbuffers to hold z buffer and active color
			uint* temp = stackalloc uint[1];

			// create frame buffer
			NOpenGlExtensions.glGenFramebuffers(1, temp);
			// The framebuffer stays bound, so later drawing goes into its renderbuffers instead of
			// the window.
			m_FrameBufferObject = temp[0];
			NOpenGlExtensions.glBindFramebuffer(OpenGl.GL_FRAMEBUFFER, temp[0]);

			NOpenGlExtensions.glGenRenderbuffers(1, temp);
			NOpenGlExtensions.glBindRenderbuffer(OpenGl.GL_RENDERBUFFER, temp[0]);
			NOpenGlExtensions.glRenderbufferStorage(OpenGl.GL_RENDERBUFFER, OpenGl.GL_RGBA8, m_Size.Width, m_Size.Height);
			m_ColorBuffer = temp[0];
			
			NOpenGlExtensions.glGenRenderbuffers(1, temp);
			NOpenGlExtensions.glBindRenderbuffer(OpenGl.GL_RENDERBUFFER, temp[0]);
			NOpenGlExtensions.glRenderbufferStorage(OpenGl.GL_RENDERBUFFER, OpenGl.GL_DEPTH_COMPONENT24, m_Size.Width, m_Size.Height);
			m_DepthBuffer = temp[0];

			NOpenGlExtensions.glFramebufferRenderbuffer(OpenGl.GL_FRAMEBUFFER, OpenGl.GL_COLOR_ATTACHMENT0, OpenGl.GL_RENDERBUFFER, m_ColorBuffer);
			NOpenGlExtensions.glFramebufferRenderbuffer(OpenGl.GL_FRAMEBUFFER, OpenGl.GL_DEPTH_ATTACHMENT, OpenGl.GL_RENDERBUFFER, m_DepthBuffer);

			// Reading from the color attachment makes glReadPixels in Paint read this
			// framebuffer's colors.
			OpenGl.glReadBuffer(NativeOpenGlFlags.GL_COLOR_ATTACHMENT0);

			// Optional
			NOpenGlExtensions.glFramebufferParameteri(OpenGl.GL_FRAMEBUFFER, OpenGl.GL_FRAMEBUFFER_DEFAULT_WIDTH, m_Size.Width);
			NOpenGlExtensions.glFramebufferParameteri(OpenGl.GL_FRAMEBUFFER, OpenGl.GL_FRAMEBUFFER_DEFAULT_HEIGHT, m_Size.Height);

			OpenGl.glReadBuffer(NativeOpenGlFlags.GL_COLOR_ATTACHMENT0);
			// The size is recorded so Paint can detect when the framebuffer must be rebuilt.
			m_FramebufferSize = m_Size;
		}
		private unsafe void DestroyFrameBuffer()
		{
			// An id of zero means no framebuffer exists, so nothing is deleted.
			if (m_FrameBufferObject != 0)
			{
				// destroy zbuffer and render buffer
				uint* temp = stackalloc uint[1];
				temp[0] = m_DepthBuffer;
				NOpenGlExtensions.glDeleteRenderbuffers(1, temp);
				m_DepthBuffer = 0;

				temp[0] = m_ColorBuffer;
				NOpenGlExtensions.glDeleteRenderbuffers(1, temp);
				m_ColorBuffer = 0;

				// The default framebuffer is bound back before the framebuffer object is deleted.
				NOpenGlExtensions.glBindFramebuffer(OpenGl.GL_FRAMEBUFFER, 0);

				temp[0] = m_FrameBufferObject;
				NOpenGlExtensions.glDeleteFramebuffers(1, temp);
				m_FrameBufferObject = 0;
			}
		}
		private void InitWpfGLWindow()
		{
			// Get the instance for the window to create
			IntPtr hInstance = GetModuleHandle();

			// Register the window class
			int rclass = RegisterWindowClass(hInstance);

			// Create the window
			uint dwStyle = 0;

			// The window has zero size and no style bits; it exists only to supply a device
			// context for WGL.
			m_hInnerWnd = NUser32.CreateWindowEx(0, m_GLWindowClass, "", dwStyle, 0, 0, 0, 0, IntPtr.Zero, IntPtr.Zero, hInstance, IntPtr.Zero);
			NativeKernelMethods.GetLastError();

			if (m_hInnerWnd == IntPtr.Zero)
				throw new Exception("Cannot create inner window.");
		}
        private IntPtr GetModuleHandle()
		{
			// A null module name returns the handle of the process's executable module.
			return NativeKernelMethods.GetModuleHandle(IntPtr.Zero);
		}
		private static int RegisterWindowClass(IntPtr hInstance)
		{
			NUser32.WNDCLASS windowsClass = new NUser32.WNDCLASS();
			// CS_OWNDC gives each window its own DC, which the context keeps using.
			windowsClass.style = NativeUserFlags.CS_DBLCLKS | NativeUserFlags.CS_OWNDC | NativeUserFlags.CS_VREDRAW | NativeUserFlags.CS_HREDRAW;
			windowsClass.WndProc = c_WindowProc;
			windowsClass.cbClsExtra = 0;
			windowsClass.cbWndExtra = 0;
			windowsClass.hInstance = hInstance;
			windowsClass.hIcon = IntPtr.Zero;
			windowsClass.hbrBackground = IntPtr.Zero;
			windowsClass.lpszMenuName = IntPtr.Zero;
			windowsClass.lpszClassName = m_GLWindowClass;
			return NUser32.RegisterClass(ref windowsClass);
		}

		protected static int InnerWindowProc(IntPtr hwnd, int message, IntPtr wParam, IntPtr lParam)
		{
			// Every message gets default handling.
			return NUser32.DefWindowProc(hwnd, message, wParam, lParam);
		}

		/// <summary>
		/// Keeping the delegate in a static field stops the garbage collector from freeing it while
		/// Windows holds its function pointer.
		/// </summary>
		private static WindowProc c_WindowProc = new WindowProc(InnerWindowProc);
		protected static string m_GLWindowClass = "NGLWpfWindowClass"; // Class name
		#endregion

		#region Fields

		/// <summary>
		/// The device context of the hidden window; used for the context, for Activate and for
		/// SwapBuffers.
		/// </summary>
		protected IntPtr m_hInnerWndDC;
		protected IntPtr m_hInnerWnd;
		private uint m_ColorBuffer;
		private uint m_DepthBuffer;
		/// <summary>
		/// GL name of the offscreen framebuffer; zero when none exists.
		/// </summary>
		private uint m_FrameBufferObject;
		/// <summary>
		/// Size the current renderbuffers were allocated with.
		/// </summary>
		protected NSize m_FramebufferSize;

		#endregion
	}
}
