/*
 * Renders the chart with OpenGL into an off-screen GDI memory device context that holds a 24-bit
 * DIB section. The abstract base fills in the pixel format descriptor and owns the GL device and
 * the rendering-context handle. It also clears buffers and drives the accumulation buffer through
 * the device's state manager, flushing pending state before each raw GL call. The bitmap subclass
 * creates the memory DC, the DIB and the context, paints the document and its overlays, and copies
 * the DIB into the WPF bitmap drawn on the control. A resize tears down the context, DC and
 * bitmap; the next Paint recreates them at the new size.
 */
using System;
using System.Drawing;
using Nevron.GraphicsCore;
using Nevron.GraphicsGL;
using Nevron.Interop.Win32;
using System.Runtime.InteropServices;


namespace Nevron.Chart.Wpf
{
    internal abstract class NWpfGLRenderSurface : NWpfRenderSurface, INGLRenderSurface
    {
        /// <summary>
        /// m_hRC stays zero until a subclass creates a context. The new GL device is also stored in
        /// the base class's m_Device, so base members use the same device.
        /// </summary>
        public NWpfGLRenderSurface(NGLDeviceSettings settings, NSize size, NResolution resolution)
			: base(size, resolution)
		{
			m_hRC = IntPtr.Zero;
			m_PixelFormatDescriptor = new NGdi32.PIXELFORMATDESCRIPTOR();

			m_Settings = settings;

			m_GLDevice = new NGLDevice(this, m_Settings);
			m_Device = m_GLDevice;
		}

        internal NGLDevice m_GLDevice;
        protected NGLDeviceSettings m_Settings;
        protected NGdi32.PIXELFORMATDESCRIPTOR m_PixelFormatDescriptor;

        internal IntPtr m_hRC;
        protected abstract void CreateGLContext();

        /// <summary>
        /// The device is disposed only when the surface itself is disposed; on a plain resize the
        /// device is kept.
        /// </summary>
        protected override void ResizeInternal(bool disposing)
		{
			if (m_Device != null)
			{
				if (disposing)
					m_Device.Dispose();
			}
			base.ResizeInternal(disposing);
		}

        /// <summary>
        /// ChoosePixelFormat returns the closest format index, or 0 on failure. DescribePixelFormat
        /// then writes the granted values back into the descriptor, so later checks such as
        /// HasAccumulationBuffer see what the driver actually provided.
        /// </summary>
        protected void SetupPixelFormat(IntPtr hDC)
		{
			int pixelFormat = NGdi32.ChoosePixelFormat(hDC, ref m_PixelFormatDescriptor);

			if (pixelFormat == 0)
				throw new Exception("Failed to choose pixel format [GLRenderSurface::SetupPixelFormat]");

			NGdi32.DescribePixelFormat(hDC, pixelFormat, (uint)Marshal.SizeOf(m_PixelFormatDescriptor), ref m_PixelFormatDescriptor);

			if (!NGdi32.SetPixelFormat(hDC, pixelFormat, ref m_PixelFormatDescriptor))
				throw new Exception("Failed to set pixel format [GLRenderSurface::SetupPixelFormat]");
		}

        /// <summary>
        /// Must run before SetupPixelFormat, which reads this descriptor. It requests an RGBA main
        /// plane with 24 colour bits and 32 depth bits; the other counts are zero, and the flags
        /// come from the caller.
        /// </summary>
        protected void InitPixelFormatDescriptor(int flags)
		{
			// Setup PFD for certain bits and flags, so that we are
			// sure we will get an OpenGL-ready DC to draw into
			m_PixelFormatDescriptor.nVersion = 1;
			m_PixelFormatDescriptor.dwFlags = flags;
			m_PixelFormatDescriptor.iPixelType = 0; //PFD_TYPE_RGBA
			m_PixelFormatDescriptor.cColorBits = 24;
			m_PixelFormatDescriptor.cRedBits = 0;
			m_PixelFormatDescriptor.cRedShift = 0;
			m_PixelFormatDescriptor.cGreenBits = 0;
			m_PixelFormatDescriptor.cGreenShift = 0;
			m_PixelFormatDescriptor.cBlueBits = 0;
			m_PixelFormatDescriptor.cBlueShift = 0;
			m_PixelFormatDescriptor.cAlphaBits = 0;
			m_PixelFormatDescriptor.cAlphaShift = 0;
			m_PixelFormatDescriptor.cAccumBits = 0;
			m_PixelFormatDescriptor.cAccumRedBits = 0;
			m_PixelFormatDescriptor.cAccumGreenBits = 0;
			m_PixelFormatDescriptor.cAccumBlueBits = 0;
			m_PixelFormatDescriptor.cAccumAlphaBits = 0;
			m_PixelFormatDescriptor.cDepthBits = 32;
			m_PixelFormatDescriptor.cStencilBits = 0;
			m_PixelFormatDescriptor.cAuxBuffers = 0;
			m_PixelFormatDescriptor.iLayerType = 0; //PFD_MAIN_PLANE;
			m_PixelFormatDescriptor.bReserved = 0;
			m_PixelFormatDescriptor.dwLayerMask = 0;
			m_PixelFormatDescriptor.dwVisibleMask = 0;
			m_PixelFormatDescriptor.dwDamageMask = 0;
		}

		
		
		#region INGLRenderSurface Members

		public void ClearZBuffer()
		{
			// glClear honours the depth write mask, so depth writes are enabled and the state is
			// flushed first; otherwise the depth buffer could be left uncleared.
			m_GLDevice.m_StateManager.EnableDepthWrite = true;
			m_GLDevice.m_StateManager.Flush();
			NGLFunctions.glClear(NGLConstants.GL_DEPTH_BUFFER_BIT);
		}

		public void ClearColorBuffer(NArgbColorValueF color)
		{
			// Pending state is flushed before the raw GL calls, so they run after the state the
			// manager has queued.
			m_GLDevice.m_StateManager.Flush();
			NGLFunctions.glClearColor(color.R, color.G, color.B, color.A);
			NGLFunctions.glClear(NGLConstants.GL_COLOR_BUFFER_BIT);
		}

		public bool HasAccumulationBuffer
		{
			get
			{
				// Reads the descriptor as rewritten by DescribePixelFormat. Zero accumulation bits
				// were requested, so this is true only if the driver granted some.
				return (m_PixelFormatDescriptor.cAccumBits > 0) ? true : false;
			}
		}

		public void AccumulationBufferClear()
		{
			m_GLDevice.m_StateManager.Flush();
			NGLFunctions.glClear(NGLConstants.GL_ACCUM_BUFFER_BIT);
		}

		public void AccumulationBufferAccumulate(int jitteringSteps)
		{
			m_GLDevice.m_StateManager.Flush();
			// Each call adds the colour buffer with weight 1/jitteringSteps, so the weights sum to
			// one after that many calls. Example: 4 steps add 0.25 each, and GL_RETURN then writes
			// the average back.
			NGLFunctions.glAccum(NGLAccumOpcodes.GL_ACCUM, 1.0f / jitteringSteps);
		}

		public void AccumulationBufferReturn()
		{
			m_GLDevice.m_StateManager.Flush();
			NGLFunctions.glAccum(NGLAccumOpcodes.GL_RETURN, 1.0f);
		}

		public virtual void Flush()
		{
			// Blocks until GL has finished every queued command.
			m_GLDevice.m_StateManager.WaitForRenderingToComplete();
		}

		
		public virtual void BeforePaint()
		{
			// Resources are selected before Setup sizes the device to m_Size, and the scene begins
			// last.
			m_GLDevice.SelectDeviceResources();
			m_GLDevice.Setup(m_Size);
			m_GLDevice.m_StateManager.BeginScene();
		}

		abstract public void AfterPaint();
		
		#endregion
	}

    internal class NWpfGLBitmapRenderSurface : NWpfGLRenderSurface
    {
		const int PIXEL_FORMAT_FLAGS = 120;
		const int BITMAP_ORIENTATION_BOTTOM_UP = -1;

        /// <summary>
        /// The DIB section that both GL and the GDI 2D device draw into; Paint copies it to WPF.
        /// </summary>
        protected IntPtr m_hBitmapOutput;

        internal IntPtr m_hMemDC;
        /// <summary>
        /// The bitmap that was selected in the memory DC before the DIB; it is selected back before
        /// the DC is deleted.
        /// </summary>
        IntPtr m_hOldBitmap;
        internal Graphics m_Graphics;
        internal IntPtr m_pvBits;

        public NWpfGLBitmapRenderSurface(NGLDeviceSettings settings, NSize size, NResolution resolution)
				: base(settings, size, resolution)
		{
			// The 2D device must exist before CreateGLContext, because CreateOutputBitmap attaches
			// its Graphics to it.
			m_GLDevice.m_2DDevice = new N2DDeviceGDI(null, resolution);
			m_GLDevice.m_2DDevice.m_RenderSurface = this;
            m_GLDevice.m_2DDevice.LengthConverter = m_Device.LengthConverter;
			// The descriptor must be filled in before CreateGLContext sets the pixel format from
			// it.
			InitPixelFormatDescriptor(PIXEL_FORMAT_FLAGS);
			CreateGLContext();

			// Make current
			Activate();

			// Initialize swap methods
			m_GLDevice.m_StateManager = new NGLStateManager(this, 1.1m);

			// Initialize OpenGL functions that a bound to a context, here we create OpenGL contexts
			m_GLDevice.InitContextDependentOpenGLFunctions();

		}

        internal override bool Is2D
		{
			get
			{
				return false;
			}
		}

        public override void Activate()
		{
			// Switches contexts only when another context is current on this thread, which avoids
			// redundant wglMakeCurrent calls.
			if (m_hRC != NGdi32.wglGetCurrentContext())
			{
				NGdi32.wglMakeCurrent(m_hMemDC, m_hRC);
			}
		}

        public override void BeforePaint()
		{
            // The length converter is set up with the surface's DPI before the base class prepares
            // the scene.
            m_Device.LengthConverter.Init(m_Resolution.DpiX, m_Resolution.DpiY);
			base.BeforePaint();
		}

        public override void AfterPaint()
        {
            // Ends the scene and waits for GL to finish, so the DIB is complete before Paint reads
            // it; then default resources are selected again.
            m_GLDevice.m_StateManager.EndScene();

			// Since we are rendering on the back buffer
			// we must wait our drawing to complete before swapping
			m_GLDevice.m_StateManager.WaitForRenderingToComplete();
            m_GLDevice.SelectDefaultDeviceResources();
        }

        protected override void CreateGLContext()
        {
            // wglCreateContext needs a DC that already has its pixel format, so the order is: DC,
            // then DIB selected into it, then pixel format, then context.
            CreateMemoryDC();
            CreateOutputBitmap();

            SetupPixelFormat(m_hMemDC);

            // Create gl context
            m_hRC = NGdi32.wglCreateContext(m_hMemDC);
            // The functions are bound to the current context, so the new one is made current first.
            Activate();
            m_GLDevice.InitContextDependentOpenGLFunctions();
        }

        protected override void ResizeInternal(bool disposing)
		{
			// If we have already created GLContext, then make sure
			// it is current before deleting
			if (m_hRC != IntPtr.Zero)
                Activate();

            // The context is made current first, so any device disposal in the base runs against
            // it. Afterwards it is unbound if current and deleted, and the DC gets its original
            // bitmap back before it is deleted.
            base.ResizeInternal(disposing);

			// If we have already created GLContext, then delete it
			if (m_hRC != IntPtr.Zero)
			{
				if (m_hRC == NGdi32.wglGetCurrentContext())
					NGdi32.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);

				NGdi32.wglDeleteContext(m_hRC);
				m_hRC = IntPtr.Zero;

				NGdi32.SelectObject(m_hMemDC, m_hOldBitmap);
				NGdi32.DeleteDC(m_hMemDC);
				m_hMemDC = IntPtr.Zero;
			}

            if (m_hBitmapOutput != IntPtr.Zero)
            {
                NGdi32.DeleteObject(m_hBitmapOutput);
                m_hBitmapOutput = IntPtr.Zero;

                NGdi32.DeleteObject(m_hOldBitmap);
                m_hOldBitmap = IntPtr.Zero;

				// The Graphics wrapping the memory DC is released together with the DIB;
				// CreateOutputBitmap makes a new one.
				m_Graphics.Dispose();
				m_Graphics = null;
            }
		}
		
		internal override void Paint(System.Windows.Media.DrawingContext context, NWpfChartControlView view)
        {
            // A zero-sized surface has nothing to draw, and no GDI objects are created for it.
            if (m_Size.Width == 0 || m_Size.Height == 0)
                return;

            // When nothing is invalidated, the cached WPF bitmap is drawn again without rendering.
            // After a resize the context is rebuilt; if only the DIB is missing, just the DIB is
            // rebuilt.
            if (m_RepaintBitmap)
            {
                m_RepaintBitmap = false;
                if (m_hRC == IntPtr.Zero)
                {
                    CreateGLContext();
                }
                else if(m_hBitmapOutput==IntPtr.Zero)
                {
                    CreateOutputBitmap();
                }

                Activate();

                BeforePaint();

                // The document is painted first, then its overlay, then the controller's overlay,
                // so interaction visuals end up on top.
                view.m_OuterControl.m_Document.Paint(view.Context, false, true);
                view.m_OuterControl.m_Document.PaintOverlay(view.Context);
                view.m_Controller.PaintOverlay(view.Context);

                AfterPaint();

                // FromHbitmap creates a GDI+ bitmap from the DIB. It is disposed as soon as its
                // pixels have been copied.
                using (var bitmap = System.Drawing.Image.FromHbitmap(m_hBitmapOutput))
                {
                    CopyBitmapRect(bitmap);
                }
            }
            // The destination rectangle uses the control's size in device-independent units, so
            // the pixel-sized bitmap is mapped back onto the element.
            context.DrawImage(GetWritableBitmap(), new System.Windows.Rect(0, 0, view.m_OuterControl.ActualWidth, view.m_OuterControl.ActualHeight));
        }

        internal void CreateMemoryDC()
        {
            // The memory DC is made compatible with the screen DC, which is released as soon as
            // the memory DC exists.
            IntPtr hDisplayDC = NUser32.GetDC(IntPtr.Zero);

            // Create compatible device context
            m_hMemDC = NGdi32.CreateCompatibleDC(hDisplayDC);
            NUser32.ReleaseDC(IntPtr.Zero, hDisplayDC);
        }

        internal unsafe bool CreateOutputBitmap()
        {
            // Define bitmap parameters
            NGdi32.BITMAPINFO bmInfo;
            bmInfo = new NGdi32.BITMAPINFO();

            int bmInfoSize = sizeof(NGdi32.BITMAPINFOHEADER);

            bmInfo.bmiHeader.biSize = bmInfoSize;
            bmInfo.bmiHeader.biWidth = m_Size.Width;
            // A positive height makes a bottom-up DIB. The pixel pointer is returned through
            // m_pvBits.
            bmInfo.bmiHeader.biHeight = m_Size.Height;
            bmInfo.bmiHeader.biPlanes = 1;
            bmInfo.bmiHeader.biBitCount = 24;
            bmInfo.bmiHeader.biCompression = 0;
            bmInfo.bmiHeader.biSizeImage = 0;
            bmInfo.bmiHeader.biXPelsPerMeter = 0;
            bmInfo.bmiHeader.biYPelsPerMeter = 0;
            bmInfo.bmiHeader.biClrUsed = 0;
            bmInfo.bmiHeader.biClrImportant = 0;

            m_hBitmapOutput = NGdi32.CreateDIBSection
            (
                m_hMemDC,
                ref bmInfo,
                0,
                ref m_pvBits,
                IntPtr.Zero,
                0
            );


            // The previous bitmap is kept so it can be restored before the DC is deleted.
            m_hOldBitmap = NGdi32.SelectObject(m_hMemDC, m_hBitmapOutput);

            m_Graphics = Graphics.FromHdc(m_hMemDC);

            // GDI+ drawing from the 2D device goes into the same DIB that GL renders to.
            m_GLDevice.m_2DDevice.Attach(m_Graphics);
            return true;
        }
    }
}
