/*
 * Hosts a chart document in a WPF element and forwards the chart content properties to that
 * document, while a separate view object does the rendering and handles interaction. The
 * constructor creates the document and then builds the serializer and the view, both from the
 * control itself. Every size change and every OnRender pass the current pixel size to the view
 * before it paints. Hit tests convert WPF device-independent positions to pixels using the screen
 * DPI, then query the document through the view's context. The view is disposed either by an
 * explicit Dispose or when the dispatcher begins shutting down.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Nevron;
using Nevron.Chart.Wpf.Properties;

using Nevron.Chart.Windows;
using Nevron.GraphicsCore;
using Nevron.GraphicsGL;
using Nevron.Interop.Win32;
using Nevron.Presentation;
using Nevron.Serialization;

namespace Nevron.Chart.Wpf
{
	/// <summary>
	/// Represent a WPF control that displays a chart.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(NChartControl), "NChartControl.bmp")]
	public class NChartControl : FrameworkElement, INChartControl, INControl, IDisposable
	{
		#region Constructors

		///<exclude/>
		public NChartControl()
		{
			// The document is created first, so it already exists when the serializer and the view
			// are built from this control.
			m_Document = new NDocument();
			this.SizeChanged += this.OnSizeChanged;
			// A weak subscription lets the dispatcher, which usually outlives the control, report
			// shutdown without keeping the control alive; the handler disposes the view.
			WeakEventManager<Dispatcher, EventArgs>.AddHandler(this.Dispatcher, "ShutdownStarted", Dispatcher_ShutdownStarted);
			m_Serializer = new NChartControlSerializer(this);
			m_View = new NWpfChartControlView(this);
		}
		#endregion

		internal NSystemLoadAssemblyType m_SystemLoadAssemblyType;
		internal NPresentationLoadAssemblyType m_PresentationLoadAssemblyType;
		internal GLGraphicsGLLoadAssemblyType m_GraphicsGLLoadAssemblyType;
		internal NChartLoadAssemblyType m_ChartLoadAssemblyType;

		#region Implementation

		/// <summary>
		/// Converts the WPF size (1/96 inch units) to pixels, using the horizontal DPI for both
		/// axes and rounding up so partial pixels are covered. Example: 150.5 units wide at 144 DPI
		/// gives a scale of 1.5 and 225.75, which becomes 226.
		/// </summary>
		internal NSize PixelSize
		{
			get
			{
				double scale = NResolution.ScreenResolution.DpiX/96;
				return new NSize((int)Math.Ceiling(this.ActualWidth * scale), (int)Math.Ceiling(this.ActualHeight * scale));
			}
		}


		/// <summary>
		/// The serializer replaces this field when it loads state, so members read it on each use
		/// instead of keeping their own reference.
		/// </summary>
		internal NDocument m_Document;
		internal NWpfChartControlView m_View;
		internal NPrintManager m_PrintManager;

		internal NControlSerializer m_Serializer;

		#endregion

		#region Public Methods and Properties

		/// <summary>
		/// Gets the view used by this control.
		/// </summary>
		public NWpfChartControlView View
		{
			get
			{
				return m_View;
			}
		}


		/// <summary>
		/// Refreshes the whole control.
		/// </summary>
		public void Refresh()
		{
			// Invalidate the document.
			this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() =>
			{
				// Dispatcher.Invoke runs this synchronously on the control's thread, so Refresh
				// can be called from worker threads and returns only after the document has
				// refreshed.
				m_Document.Refresh();
			}));
		}

		/// <summary>
		/// Invalidates only the overlay of the control.
		/// </summary>
		public void RefreshOverlay()
		{
			// Invalidate the document.
			this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() =>
			{
				// Uses the same synchronous dispatch as Refresh, routed to the document's overlay
				// refresh.
				m_Document.RefreshOverlay();
			}));
		}
		/// <summary>
		/// Gets or sets the controller which is used to manipulate the view.
		/// </summary>
		public NController Controller
		{
			get
			{
				// Returns null instead of throwing while there is no view.
				if (m_View == null)
					return null;

				return m_View.Controller;
			}
			set
			{
				// A null assignment is ignored, so the view keeps its current controller.
				if (value == null)
					return;
				m_View.Controller = value;
			}
		}

		/// <summary>
		/// Performs a hit test on a given point.
		/// </summary>
		/// <param name="x">A int. </param>
		/// <param name="y">A int. </param>
		/// <returns>A NHitTestResult. </returns>
		public NHitTestResult HitTest(int x, int y)
		{
			// The x and y values are treated as pixels in the view's context. WPF positions must
			// be converted first, as the mouse-based overloads do with Dip2Px.
			return m_Document.HitTest(m_View.Context, new NPointF(x, y));
		}

		/// <summary>
		/// Performs a hit test on a given point.
		/// </summary>
		/// <param name="pt">A Point. </param>
		/// <returns>A NHitTestResult. </returns>
		public NHitTestResult HitTest(System.Drawing.Point pt)
		{
			return m_Document.HitTest(m_View.Context, new NPointF(pt.X, pt.Y));
		}

		/// <summary>
		/// Passes the rectangle and the containOrIntersect flag straight to the document and
		/// returns every matching result.
		/// </summary>
		public NHitTestResult[] HitTest(NRectangleF rect, bool containOrIntersect)
		{
			return m_Document.HitTest(m_View.Context, containOrIntersect, rect);
		}

		public NHitTestResult HitTest()
		{
			// Mouse.GetPosition gives the pointer position relative to this element in
			// device-independent units; it is rounded to pixels before the hit test.
			System.Windows.Point cursorPoint = Mouse.GetPosition(this);
			return this.HitTest(Dip2Px(cursorPoint.X), Dip2Px(cursorPoint.Y));
		}


		public NHitTestResult HitTest(MouseButtonEventArgs args)
		{
			System.Windows.Point cursorPoint = args.GetPosition(this);
			return this.HitTest(Dip2Px(cursorPoint.X), Dip2Px(cursorPoint.Y));
		}
		#endregion

		/// <summary>
		/// Resizes before painting, so the surface matches the current pixel size even if no
		/// SizeChanged has arrived yet.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);


			if (m_View == null)
				return;

			// Resize view
			m_View.Resize(this.PixelSize);

			// Paint
			m_View.Paint(drawingContext);
		}

		/// <summary>
		/// Asks for at most 400 by 300 units and shrinks to the constraint. With an unbounded
		/// constraint, as inside a StackPanel, the result is exactly 400 by 300.
		/// </summary>
		protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
		{
			return new System.Windows.Size(Math.Min(constraint.Width, 400), Math.Min(constraint.Height, 300));
		}

		/// <summary>
		/// The document that this element belongs to.
		/// </summary>
		public NDocument Document
		{
			get
			{
				// Returns the Document property of m_Document, not the field itself.
				return m_Document.Document;
			}
		}

		#region INChartControl

		/// <summary>
		/// The background style of the chart area.
		/// </summary>
		public NBackgroundStyle BackgroundStyle
		{
			get
			{
				return m_Document.BackgroundStyle;
			}
			set
			{
				m_Document.BackgroundStyle = value;
			}
		}

		/// <summary>
		/// A collection of the charts contained in this chart area.
		/// </summary>
		public NChartCollection Charts
		{
			get
			{
				return m_Document.Charts;
			}
		}

		/// <summary>
		/// The dababinding manager used by this document.
		/// </summary>
		public NDataBindingManager DataBindingManager
		{
			get
			{
				return m_Document.DataBindingManager;
			}
		}

		/// <summary>
		/// A collection of the gauges displayed in the chart area.
		/// </summary>
		public NGaugeCollection Gauges
		{
			get
			{
				return m_Document.Gauges;
			}
		}

		/// <summary>
		/// Gets an image exporter for the document of this control.
		/// </summary>
		public NImageExporter ImageExporter
		{
			get
			{
				// The exporter is sized from ActualWidth and ActualHeight truncated to int, with
				// no DPI scaling. Example: 300.7 becomes 300.
				return new NImageExporter(m_Document, new NSize((int)this.ActualWidth, (int)this.ActualHeight));
			}
		}


		/// <summary>
		/// Specifies whether the chart area is interactive.
		/// </summary>
		public NInteractivityStyle InteractivityStyle
		{
			get
			{
				return m_Document.InteractivityStyle;
			}
			set
			{
				m_Document.InteractivityStyle = value;
			}
		}

		/// <summary>
		/// A collection of the labels displayed in the chart area.
		/// </summary>
		public NLabelCollection Labels
		{
			get
			{
				return m_Document.Labels;
			}
		}

		/// <summary>
		/// A collection of the legends displayed in the chart area.
		/// </summary>
		public NLegendCollection Legends
		{
			get
			{
				return m_Document.Legends;
			}
		}

		/// <summary>
		/// A collection of the numeric displays displayed in the chart area.
		/// </summary>
		public NNumericDisplayCollection NumericDisplays
		{
			get
			{
				return m_Document.NumericDisplays;
			}
		}

		/// <summary>
		/// A collection of the panels used to arrange the chart content.
		/// </summary>
		public NPanelCollection Panels
		{
			get
			{
				// Exposes the child panels of the document's root panel; the root panel itself is
				// not part of the collection.
				return m_Document.RootPanel.ChildPanels;
			}
		}

		public NDocumentServiceManager ServiceManager
		{
			get
			{
				return m_Document.ServiceManager;
			}
		}

		/// <summary>
		/// Gets or sets the settings object used to configure default document settings.
		/// </summary>
		public NSettings Settings
		{
			get
			{
				return m_Document.Settings;
			}
			set
			{
				m_Document.Settings = value;
			}
		}

		/// <summary>
		/// A collection of the state indicators displayed in the chart area.
		/// </summary>
		public NStateIndicatorCollection StateIndicators
		{
			get
			{
				return m_Document.StateIndicators;
			}
		}

		/// <summary>
		/// A collection of the watermarks displayed in the chart area.
		/// </summary>
		public NWatermarkCollection Watermarks
		{
			get
			{
				return m_Document.Watermarks;
			}
		}

		#endregion

		#region INControl

		/// <summary>
		/// Gets the NControlSerializer instance associated with the control.
		/// </summary>
		public NControlSerializer Serializer
		{
			get
			{
				return m_Serializer;
			}
		}


		/// <summary>
		/// Disposes only the view. The document and the serializer are left as they are.
		/// </summary>
		public void Dispose()
		{
			// Dispose the view.
			m_View.Dispose();
		}


		#endregion

		/// <summary>
		/// Rounds to the nearest pixel, unlike PixelSize, which rounds up. Example: 10.4 units at
		/// 120 DPI gives a scale of 1.25, so 13.0, which becomes 13.
		/// </summary>
		internal int Dip2Px(double dip)
		{
			double scale = NResolution.ScreenResolution.DpiX / 96;
			return (int)Math.Round(dip * scale);
		}

		private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// Paint and resize the control.
		/// </summary>
		private void OnSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
			// The view is resized here as well, so the surface is already reset before the next
			// OnRender.
			if (m_View != null)
			{
				m_View.Resize(this.PixelSize);
			}
		}

	}

	/// <summary>
	/// A serializable holder for a byte array. The constructor stores the given array reference
	/// without copying it.
	/// </summary>
	[Serializable]
	public class NState
	{
		public byte[] m_Bytes;

		public NState(byte[] bytes)
		{
			m_Bytes = bytes;
		}
	}
}
