using Nevron.GraphicsCore;

namespace Nevron.Chart.Wpf
{
	/// <summary>
	/// GDI+ surface that keeps three same-size ARGB bitmaps: static chart content, overlays, and
	/// their composite, which is copied into the WPF bitmap.
	/// </summary>
	internal class NWpfGdiRenderSurface : NWpfRenderSurface
	{
		#region Constructor

		public NWpfGdiRenderSurface(NSize size, NResolution resolution)
			: base(size, resolution)
		{
			m_Device = new N2DDeviceGDI(null, resolution);
			(m_Device as N2DDeviceGDI).m_RenderSurface = this;
		}

		#endregion

		#region Overridden Methods

		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				if (m_Device != null)
				{
					m_Device.Dispose();
					m_Device = null;
				}
			}
			
			// The six GDI+ objects are created together in Paint, so a non-null content graphics
			// means all six exist and are released as a group.
			if (m_ContentGraphics != null)
			{
				m_ContentGraphics.Dispose();
				m_ContentGraphics = null;
				m_ContentBitmap.Dispose();
				m_ContentBitmap = null;
				m_OverlayGraphics.Dispose();
				m_OverlayGraphics = null;
				m_OverlayBitmap.Dispose();
				m_OverlayBitmap = null;
				m_OutputGraphics.Dispose();
				m_OutputGraphics = null;
				m_OutputBitmap.Dispose();
				m_OutputBitmap = null;
			}

			base.Dispose(bDisposing);
		}
		protected override void ResizeInternal(bool disposing)
		{
			// Dispose(false) keeps the device and releases the bitmaps of the old size, so Paint
			// creates them again at the new size.
			Dispose(false);
			base.ResizeInternal(disposing);
		}
		internal override void Paint(System.Windows.Media.DrawingContext context, NWpfChartControlView view)
		{
			// A zero-size bitmap cannot be created, so an empty control paints nothing.
			if (m_Size.Width == 0 || m_Size.Height == 0)
				return;

			if (m_RepaintBitmap)
			{
				m_RepaintBitmap = false;

				// peek out if cached graphics must be recreated
				if (m_ContentGraphics == null)
				{
					// Created only when the content graphics is null, as it is first and after each
					// resize, so the bitmaps have the current size.
					m_ContentBitmap = new System.Drawing.Bitmap(m_Size.Width, m_Size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					m_ContentGraphics = System.Drawing.Graphics.FromImage(m_ContentBitmap);

					m_OverlayBitmap = new System.Drawing.Bitmap(m_Size.Width, m_Size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					m_OverlayGraphics = System.Drawing.Graphics.FromImage(m_OverlayBitmap);
					
					m_OutputBitmap = new System.Drawing.Bitmap(m_Size.Width, m_Size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					m_OutputGraphics = System.Drawing.Graphics.FromImage(m_OutputBitmap);
					m_OutputGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
					m_OverlayValid = false;
				}

				N2DDeviceGDI device = (N2DDeviceGDI)m_Device;

				// Chart content is redrawn only while flagged invalid; later repaints reuse the
				// cached content bitmap.
				if (!m_ContentValid)
				{
					m_ContentValid = true;
					// attach graphics to device
					device.Attach(m_ContentGraphics);

					NChart chart = view.m_OuterControl.m_Document;
					chart.Paint(view.Context, false, true);
				}

				// is document dirty, paint it
				// Overlays are redrawn only when the document is dirty; otherwise the overlay bitmap
				// keeps the last ones, which are composited again.
				if (view.Document.m_bIsDirty)
				{
					device.Attach(m_OverlayGraphics);
					// Clearing keeps the previous overlay pixels from showing through the
					// transparent areas when composited over the content.
					device.Clear();

					NChart chart = view.m_OuterControl.m_Document;
					chart.PaintOverlays(view.Context);
					view.m_Controller.PaintOverlays(view.Context);
					
					m_OverlayValid = true;
				}

				// draw images
				System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, m_Size.Width, m_Size.Height);
				// Content goes first and overlays over it, so overlays stay on top.
				m_OutputGraphics.DrawImage(m_ContentBitmap, rect);
				if (m_OverlayValid)
					m_OutputGraphics.DrawImage(m_OverlayBitmap, rect);

				// copy the data to WPF bitmap
				CopyBitmapRect(m_OutputBitmap);
			}

			// draw written bitmap on screen
			context.DrawImage(GetWritableBitmap(), new System.Windows.Rect(0, 0, view.m_OuterControl.ActualWidth, view.m_OuterControl.ActualHeight));
		}

		#endregion

		#region Protected Members

		protected System.Drawing.Graphics m_ContentGraphics = null;
		protected System.Drawing.Bitmap m_ContentBitmap = null;

		protected System.Drawing.Graphics m_OverlayGraphics = null;
		protected System.Drawing.Bitmap m_OverlayBitmap = null;
		protected bool m_OverlayValid = false;

		protected System.Drawing.Bitmap m_OutputBitmap = null;
		protected System.Drawing.Graphics m_OutputGraphics = null;

		#endregion
	}
}
