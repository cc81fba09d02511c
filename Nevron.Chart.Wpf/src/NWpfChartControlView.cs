using System;
using System.ComponentModel;

using Nevron.Chart;
using Nevron.Chart.View;
using Nevron.Chart.WinForm;
using Nevron.Chart.Windows;
using Nevron.GraphicsCore;
using Nevron.GraphicsGL;
using Nevron.Dom;
using Nevron;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Input;

namespace Nevron.Chart.Wpf
{
	// Class NWpfChartControlView
	/// <summary>
	/// Represents a <see cref="NChartControlView">NChartControlView</see> for a WPF application.
	/// </summary>
	public class NWpfChartControlView : NView, INServiceProvider, INReferenceProvider
	{

		#region Constructors and Destructor

		/// <summary>
		/// A constructor that is part of the Nevron dependency injection system.
		/// It must be public as it is called via Reflection.
        /// 
        /// Initializes a new instance of the <see cref="NWpfChartControlView">NWpfChartControlView</see> class.
		/// </summary>
		/// <param name="outerControl">Control the custome <typeparamref name="NWpfChartControlView"/> is to be assigned to.</param>
		public NWpfChartControlView(NChartControl outerControl)
			:
			base(outerControl.m_Document, outerControl.PixelSize, NResolution.ScreenResolution)
		{
			m_OuterControl = outerControl;

			// Create the default controller
			m_Controller = new NController();
			// Binds the controller to this view so it can reach the services and the control
			// through the reference provider.
			m_Controller.UpdateReferences(this);

			// Create the service manager
			m_ServiceManager = new NServiceManager();

			// Mouse service
			m_ServiceManager.AddService(new NMouseService());
			
			// Create the time service
			m_ServiceManager.AddService(new NTimerService());
			
			// Create the hit test cache service
			m_ServiceManager.AddService(new NHitTestCacheService());

			// Update references of the service manager
			m_ServiceManager.UpdateReferences(this);

			// Invalidate in order to show the chart
			m_OuterControl.InvalidateVisual();

            #region Hook up events

			// Hook up the events
            outerControl.MouseEnter += new MouseEventHandler(OnMouseEnter);
            m_OuterControl.MouseDown += new MouseButtonEventHandler(OnMouseDown);
            m_OuterControl.MouseWheel += new MouseWheelEventHandler(OnMouseWheel);
            m_OuterControl.MouseMove += new MouseEventHandler(OnMouseMove);
            m_OuterControl.MouseUp += new MouseButtonEventHandler(OnMouseUp);
            m_OuterControl.MouseLeave += new MouseEventHandler(OnMouseLeave);
            m_OuterControl.KeyDown += new System.Windows.Input.KeyEventHandler(OnKeyDown);
			m_OuterControl.KeyUp += new System.Windows.Input.KeyEventHandler(OnKeyUp);

			#endregion
		}
		#endregion

		#region Properties

		internal bool IsD3DSurface
		{
			get
			{
				// False while no context exists, so D3DHwnd returns IntPtr.Zero before the first
				// surface is created.
				return m_Context != null && m_Context.RenderSurface is ND3DRenderSurface;
			}
		}
		internal System.IntPtr D3DHwnd
		{
			get
			{
				if (!IsD3DSurface)
					return System.IntPtr.Zero;

				ND3DRenderSurface d3dRenderSurface = m_Context.RenderSurface as ND3DRenderSurface;
				return d3dRenderSurface.HWND;
			}
		}
		/// <summary>
		/// Gets the <see cref="NChartControl">NChartControl</see> using the user control.
		/// This is usually the user control itself.
		/// </summary>
		public NChartControl OuterControl
		{
			get
			{
				return m_OuterControl;
			}
		}

		/// <summary>
		/// Gets or sets a reference to the current <see cref="NController">NController</see> instance.
		/// </summary>
		/// <exception cref="ArgumentNullException">Throws an exception if null is passed.</exception>
		public NController Controller
		{
			get
			{
				return m_Controller;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				// The old controller is detached from this view first, so it stops resolving
				// services through it. The new one gets its non-serialized objects before its
				// references are bound.
				if (m_Controller != null)
					m_Controller.UpdateReferences(null);

				m_Controller = value;
				m_Controller.CreateNonSerializedObjects();
				m_Controller.UpdateReferences(this);
			}
		}
		/// <summary>
		/// Gets a reference to the current <see cref="NServiceManager">NServiceManager</see> instance, if any.
		/// </summary>
		public NServiceManager ServiceManager
		{
			get
			{
				return m_ServiceManager;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Marks the currently hosted view as dirty causing it to re render on the next paint operation.
		/// </summary>
		/// <param name="internalUpdate">Specifies whether this update is internal. If set to false the document is marked as updated thus causing notification to the document listeners.</param>
		public override void Invalidate(bool internalUpdate)
		{
            // The outer control can be null during teardown. WPF only repaints after
            // InvalidateVisual, so the base invalidation alone would not redraw the chart.
            if (m_OuterControl != null)
            {
                m_OuterControl.InvalidateVisual();
            }

			base.Invalidate(internalUpdate);
		}
		/// <summary>
		/// Marks the currently hosted view as overlay dirty causing it to re render its overlay on the next paint operation.
		/// </summary>
		public override void InvalidateOverlay()
		{
            if (m_OuterControl != null)
            {
                m_OuterControl.InvalidateVisual();
            }

			base.InvalidateOverlay();
		}
		/// <summary>
		/// Paints the hosted view in the specified <see cref="DrawingContext">DrawingContext</see>.
		/// </summary>
		/// <param name="drawingContext">The drawing context in which to paint the hosted view.</param>
		public void Paint(DrawingContext drawingContext)
		{
			NChartRenderingContext context = Context;
			if (context == null)
				return;

			// Every surface built by CreateRenderSurface derives from NWpfRenderSurface, so this
			// cast holds for contexts this view creates.
			NWpfRenderSurface renderSurface = (NWpfRenderSurface)context.RenderSurface;
			renderSurface.Paint(drawingContext, this);
		}
		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public override void Dispose()
		{
			// Suppress finalization
			GC.SuppressFinalize(this);

			// Free the rendering context if any
			if (m_Context != null)
			{
				m_Context.Dispose();
				m_Context = null;
			}
		}
		/// <summary>
		/// This method implements the INServiceProvider interface.
		/// Gets the requested service object.
        /// 
		/// The services provided by this service provider instance are :
		/// <list type="bullet">
		/// <item>Mouse service</item>
		/// <item>Time service</item>
		/// <item>Hit test cache service</item>
		/// </list>
		/// </summary>
		/// <param name="serviceType">Type of the request service.</param>
		/// <returns>service object, that supports the requested service type.</returns>
		public override INService GetServiceOfType(Type serviceType)
		{
			// Services registered on the view take priority. Anything not found here falls back to
			// the document's services.
			NService service = m_ServiceManager.GetServiceOfType(serviceType) as NService;
			if (service != null)
				return service;

			return m_Document.GetServiceOfType(serviceType);
		}
		/// <summary>
		/// Overrides NView.ProvideReference so that it can provide references to service, such as NController.
		/// </summary>
		/// <param name="referenceType">Type of the reference to provide.</param>
		/// <returns>Reference of the specified type or null.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object ProvideReference(Type referenceType)
		{
			// Answers requests for the controller itself, since the base view does not hold it.
			if (referenceType == typeof(NController))
				return m_Controller;

			return base.ProvideReference(referenceType);
		}
		/// <summary>
		/// Called when the user control detects that settings applicable
		/// for this view have changed
		/// </summary>
		public override void OnSettingsChanged()
		{
			// Invalidate this view
			Invalidate(true);

			// Delegate to auto jitter service
			m_Document.ServiceManager.AutoJitterService.OnSettingsChanged();
		}
		#endregion

		#region Mouse Event Handlers
		internal void OnMouseEnter(object sender, MouseEventArgs e)
		{
			// Unlike the other handlers, this passes the sender and the WPF args through
			// unchanged, without converting them to WinForms args.
			m_Controller.OnMouseEnter(sender, e);
		}
		internal void OnMouseLeave(object sender, MouseEventArgs e)
		{
			m_Controller.OnMouseLeave(m_OuterControl, CreateWFMouseEventArgs(e));
		}
		internal void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			m_Controller.OnMouseDown(m_OuterControl, CreateWFMouseEventArgs(e));
		}
		internal void OnMouseWheel(object sender, MouseWheelEventArgs e)
		{
			m_Controller.OnMouseWheel(m_OuterControl, CreateWFMouseEventArgs(e));
		}
		internal void OnMouseMove(object sender, MouseEventArgs e)
		{
			m_Controller.OnMouseMove(m_OuterControl, CreateWFMouseEventArgs(e));
		}
		internal void OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			m_Controller.OnMouseUp(m_OuterControl, CreateWFMouseEventArgs(e));
		}
		private System.Windows.Forms.MouseEventArgs CreateWFMouseEventArgs(MouseEventArgs arg)
		{
			System.Windows.Forms.MouseButtons buttons = System.Windows.Forms.MouseButtons.None;
			System.Windows.Point mousePos = arg.GetPosition(m_OuterControl);
			int clicks = 0;
			int delta = 0;
			
			if (arg is MouseButtonEventArgs)
			{
				// Only button events carry a click count and a changed button. Plain moves and
				// leaves report no button and zero clicks.
				clicks = (arg as MouseButtonEventArgs).ClickCount;
				switch ((arg as MouseButtonEventArgs).ChangedButton)
				{
					case MouseButton.Left:
						buttons = System.Windows.Forms.MouseButtons.Left;
						break;
					case MouseButton.Middle:
						buttons = System.Windows.Forms.MouseButtons.Middle;
						break;
					case MouseButton.Right:
						buttons = System.Windows.Forms.MouseButtons.Right;
						break;
					case MouseButton.XButton1:
						buttons = System.Windows.Forms.MouseButtons.XButton1;
						break;
					case MouseButton.XButton2:
						buttons = System.Windows.Forms.MouseButtons.XButton2;
						break;
				}
			}
			// Only wheel events have a delta. All other events pass 0, which the WinForms args
			// treat as no wheel movement.
			if (arg is MouseWheelEventArgs)
			{
				delta = (arg as MouseWheelEventArgs).Delta;
			}

			// WPF reports positions in device-independent units. The controller works in pixels,
			// so both coordinates go through Dip2Px. For example, at a scale of 1.5, a DIP
			// position of 100 becomes 150 px.
			return new System.Windows.Forms.MouseEventArgs(buttons, clicks, m_OuterControl.Dip2Px(mousePos.X), m_OuterControl.Dip2Px(mousePos.Y), delta);
		}
		#endregion

		#region Key Event Handlers

		internal void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Key events bubble up from child elements. Only events raised on the chart control
			// itself reach the controller, so keys typed into hosted children are not handled
			// twice.
			if (e.OriginalSource != m_OuterControl)
				return;

			// Pass the call to the controller
			m_Controller.OnKeyDown(m_OuterControl, CreateWFKeyEventArgs(e));
		}
		internal void OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.OriginalSource != m_OuterControl)
				return;

			// Pass the call to the controller
			m_Controller.OnKeyUp(m_OuterControl, CreateWFKeyEventArgs(e));
		}
		private System.Windows.Forms.KeyEventArgs CreateWFKeyEventArgs(System.Windows.Input.KeyEventArgs keyEventArgs)
		{
			// When Alt is involved WPF reports Key.System and puts the real key in SystemKey.
			// Without this swap, Alt combinations would all map to the same virtual key.
			Key key = (keyEventArgs.Key == Key.System ? keyEventArgs.SystemKey : keyEventArgs.Key);
			// WinForms Keys values match Win32 virtual key codes, so the interop result can be
			// cast directly.
			System.Windows.Forms.Keys keys = (System.Windows.Forms.Keys)System.Windows.Input.KeyInterop.VirtualKeyFromKey(key);

			return new System.Windows.Forms.KeyEventArgs(keys);
		}

		#endregion

		#region Color Picking

		internal override bool SupportsColorPicking
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Implementation

		#region Cursors
		internal override System.Windows.Forms.Cursor Cursor
		{
			set
			{
                // WinForms cursors are compared by instance against the stock Cursors set. Stock
                // cursors with no WPF counterpart, and any custom cursor, fall back to Arrow.
                if (value == System.Windows.Forms.Cursors.AppStarting)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.AppStarting;
                else if (value == System.Windows.Forms.Cursors.Arrow)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Arrow;
                else if (value == System.Windows.Forms.Cursors.Cross)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Cross;
                else if (value == System.Windows.Forms.Cursors.Default)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Arrow;
                else if (value == System.Windows.Forms.Cursors.Hand)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Hand;
                else if (value == System.Windows.Forms.Cursors.Help)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Help;
                else if (value == System.Windows.Forms.Cursors.HSplit)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollWE;
                else if (value == System.Windows.Forms.Cursors.IBeam)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.IBeam;
                else if (value == System.Windows.Forms.Cursors.No)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.No;
                else if (value == System.Windows.Forms.Cursors.NoMove2D)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Arrow;
                else if (value == System.Windows.Forms.Cursors.NoMoveHoriz)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Arrow;
                else if (value == System.Windows.Forms.Cursors.NoMoveVert)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Arrow;
                else if (value == System.Windows.Forms.Cursors.PanEast)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollE;
                else if (value == System.Windows.Forms.Cursors.PanNE)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollNE;
                else if (value == System.Windows.Forms.Cursors.PanNorth)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollN;
                else if (value == System.Windows.Forms.Cursors.PanNW)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollNW;
                else if (value == System.Windows.Forms.Cursors.PanSE)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollSE;
                else if (value == System.Windows.Forms.Cursors.PanSouth)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollS;
                else if (value == System.Windows.Forms.Cursors.PanSW)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollSW;
                else if (value == System.Windows.Forms.Cursors.PanWest)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.ScrollW;
                else if (value == System.Windows.Forms.Cursors.SizeAll)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.SizeAll;
                else if (value == System.Windows.Forms.Cursors.SizeNESW)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.SizeNESW;
                else if (value == System.Windows.Forms.Cursors.SizeNS)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.SizeNS;
                else if (value == System.Windows.Forms.Cursors.SizeNWSE)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                else if (value == System.Windows.Forms.Cursors.SizeWE)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.SizeWE;
                else if (value == System.Windows.Forms.Cursors.UpArrow)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.UpArrow;
                else if (value == System.Windows.Forms.Cursors.VSplit)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Arrow;
                else if (value == System.Windows.Forms.Cursors.WaitCursor)
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Wait;
                else
                    m_OuterControl.Cursor = System.Windows.Input.Cursors.Arrow;
			}
		}
		#endregion

		#region Capture

		internal override bool Capture
		{
			get
			{
				return m_OuterControl.IsMouseCaptured;
			}
			set
			{
				// Captures the mouse so drags keep receiving moves and the button release outside
				// the control bounds.
				if (value == true)
					m_OuterControl.CaptureMouse();
				else
					m_OuterControl.ReleaseMouseCapture();
			}
		}
		#endregion

		#region ClientMousePosition
		internal override NPoint ClientMousePosition
		{
			get
			{
				// Reads the live pointer position rather than one from an event, converted to
				// pixels like the event handlers.
				System.Windows.Point absPos = Mouse.GetPosition(m_OuterControl);
				return new NPoint(m_OuterControl.Dip2Px(absPos.X), m_OuterControl.Dip2Px(absPos.Y));
			}
		}
		#endregion

		#region Focus
		internal override void Focus()
		{
			m_OuterControl.Focus();
		}
		#endregion

		#region Tooltip
		internal override void SetTooltip(NPointF mousePosition, string tooltip, NTooltipTool tool)
		{
			// A null or empty tooltip hides any open tooltip instead of showing an empty one.
			if (tooltip == null || tooltip.Length == 0)
			{
				ClearTooltip();
				return;
			}

			// The text is compared by reference. A different string instance with the same text
			// still counts as a change.
			if (tooltip != m_Tooltip)
			{
				ClearTooltip();
				m_Tooltip = tooltip;
			}

            // A single ToolTip object is reused on the control. It is created lazily and placed at
            // the mouse position.
            System.Windows.Controls.ToolTip toolTip = m_OuterControl.ToolTip as System.Windows.Controls.ToolTip;
			if(toolTip == null)
			{
                toolTip = new System.Windows.Controls.ToolTip();
				m_OuterControl.ToolTip = toolTip;
                toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
			}
			// The tooltip is reopened only when its content changes, so repeated mouse moves over
			// the same item do not keep reopening it.
			if(toolTip.Content != (object)tooltip)
			{
				toolTip.Content = tooltip;
				toolTip.IsOpen = true;
			}
		}

		internal override void ClearTooltip()
		{
			System.Windows.Controls.ToolTip toolTip = m_OuterControl.ToolTip as System.Windows.Controls.ToolTip;
			if (toolTip != null)
			{
				// The content goes too, so the same text shown again counts as a change and reopens it.
				toolTip.IsOpen = false;
				toolTip.Content = null;
			}
		}
		#endregion

		#region Rendering Context

		/// <summary>
		/// Gets whether the rendering context needs to be recreated.
		/// </summary>
		protected override bool NeedRecreateContext
		{
			get
			{
				bool needs2D, needWindow;
				DetermineRenderSurfaceParams(out needs2D, out needWindow);
                // Casts directly to NWpfRenderSurface, so every surface this view creates must
                // derive from it. When a window is wanted, only IsWindow matters and Is2D is
                // ignored, so switching between 2D and GL inside a windowed surface does not by
                // itself force a new context.
                NWpfRenderSurface renderSurface = (NWpfRenderSurface)m_Context.RenderSurface;
				
				if (needWindow)
					return !renderSurface.IsWindow;

				// For offscreen surfaces the context is rebuilt when either the 2D/GL choice or
				// the window flag differs from the current surface.
				return renderSurface.Is2D != needs2D || renderSurface.IsWindow != needWindow;
			}
		}

		/// <summary>
		/// Creates a backing store for this view and returns a reference to it.
		/// </summary>
		/// <returns>The created render surface or null if the view has no size.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IRenderSurface CreateRenderSurface()
		{
			// A zero width or height yields no surface at all, so the rendering context may be
			// null. Paint and the D3D properties check for that.
			if(m_Size.Width == 0 || m_Size.Height == 0)
				return null;
			
			bool needs2D, needWindow;
			IRenderSurface renderSurface = null;
			DetermineRenderSurfaceParams(out needs2D, out needWindow);

			INJGL_Settings settings = m_Document.Settings.GetNJGL_Settings();

			if (needWindow)
			{
				try
				{
                    // The windowed GL surface is tried first. If construction throws, or the
                    // hardware check fails, needWindow is cleared and the offscreen branch below
                    // runs instead.
                    renderSurface = new NWpfGLWindowRenderSurface(settings, m_Size, m_Resolution);

					// HWSupported is checked after construction, so a surface can be built and
					// then discarded when hardware support is absent.
					if (!NRenderSurface.HWSupported)
						needWindow = false;
				}
				catch (Exception)
				{
					needWindow = false;
				}
				finally
				{
					// Runs on both success and failure, so a partly usable windowed surface is
					// released before the fallback surface replaces it. Otherwise the window
					// surface would leak.
					if (!needWindow)
					{
						// Just dispose the device
						if (renderSurface != null)
						{
							renderSurface.Dispose();
							renderSurface = null;
						}
					}
				}
			}

			if (!needWindow)
			{
				// Offscreen fallback. needs2D picks the bitmap-based 2D surface, otherwise an
				// offscreen GL bitmap surface built with the same settings.
				if (needs2D)
				{
					renderSurface = new NWpfGdiRenderSurface(m_Size, m_Resolution);
				}
				else
				{
					renderSurface = new NWpfGLBitmapRenderSurface(settings, m_Size, m_Resolution);
				}
			}

			return renderSurface;
		}
		/// <summary>
		/// Creates the rendering context and invalidates the view.
		/// </summary>
		public override void CreateContext()
		{
			// Call the super
			base.CreateContext();
			// Passes false so the document is marked as updated and its listeners are notified
			// after a new context is built.
			Invalidate(false);
		}
		void DetermineRenderSurfaceParams(out bool needs2D, out bool needWindow)
		{
			// Maps two inputs to two outputs. Use2DDevice sets needs2D, and any RenderSurface
			// value other than Auto requests a windowed surface. For example, Use2DDevice false
			// with a non-Auto setting gives needs2D false and needWindow true.
			bool bUse2D = Use2DDevice;

			INJGL_Settings settings = m_Document.Settings.GetNJGL_Settings();

			if (bUse2D)
			{
				if (m_Document.Settings.RenderSurface == RenderSurface.Auto)
				{
					needs2D = true;
					needWindow = false;
				}
				else
				{
					needs2D = true;
					needWindow = true;
				}
			}
			else
			{
				if (m_Document.Settings.RenderSurface == RenderSurface.Auto)
				{
					needs2D = false;
					needWindow = false;
				}
				else
				{
					needs2D = false;
					needWindow = true;
				}
			}
		}
		#endregion

		#region NFieldReferenceFactory Members

		/// <summary>
		/// Overridden to update dependencies.
		/// </summary>
		/// <param name="provider">The reference provider.</param>
		public override void UpdateFieldReferences(INReferenceProvider provider)
		{
			// Controller
			if (m_Controller != null)
				m_Controller.UpdateReferences(provider);

			// Service manager
			if (m_ServiceManager != null)
				m_ServiceManager.UpdateReferences(provider);
		}
		/// <summary>
		/// Overridden to create non serialized objects.
		/// </summary>
		public override void CreateFieldNonSerializedObjects()
		{
			// Controller
			if (m_Controller != null)
				m_Controller.CreateNonSerializedObjects();

			// Service manager
			if (m_ServiceManager != null)
				m_ServiceManager.CreateNonSerializedObjects();
		}
		#endregion

		#endregion

		#region Fields
		internal string m_Tooltip;
		internal NController m_Controller;
		internal NChartControl m_OuterControl;
		NServiceManager m_ServiceManager;
		#endregion
	}
}
