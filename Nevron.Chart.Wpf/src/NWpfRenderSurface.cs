/*
 * Base for the WPF render surfaces. It tracks whether content and bitmap need repainting and keeps
 * a WriteableBitmap at the surface's pixel size, created lazily and dropped on every resize.
 * Subclasses render into a GDI bitmap and push its pixels with CopyBitmapRect. Dispose runs the
 * subclass teardown through ResizeInternal(true).
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Nevron.GraphicsCore;

namespace Nevron.Chart.Wpf
{
    internal abstract class NWpfRenderSurface : N2DRenderSurface
    {
        internal abstract void Paint(DrawingContext drawingContext, NWpfChartControlView view);


        public NWpfRenderSurface(NSize size, NResolution resolution)
				: base(size, resolution)
		{
			// Starts invalid, so the first Paint always renders.
			m_RepaintBitmap = true;
		}

        internal virtual bool IsWindow
		{
			get
			{
				return false;
			}
		}

        internal virtual bool Is2D
		{
			get
			{
				return true;
			}
		}

        protected bool m_ContentValid;
        /// <summary>
        /// Checked by the subclass Paint: it renders only while this flag is set and otherwise
        /// redraws the cached bitmap.
        /// </summary>
        protected bool m_RepaintBitmap;
        WriteableBitmap m_WritableBitmap;

		protected virtual void ResizeInternal(bool disposing)
		{
			m_WritableBitmap = null;
		}

        internal void Invalidate(bool content, bool overlay)
		{
			m_ContentValid = content;
		}

        internal override void Resize(NSize size)
		{
			// Acts only when a dimension changes. The same size keeps the cached bitmap and the GL
			// resources.
			if (m_Size.Width != size.Width || m_Size.Height != size.Height)
			{
				this.m_ContentValid = false;
				this.m_RepaintBitmap = true;
				this.m_Size = size;
				ResizeInternal(false);
			}
		}

        public override void Invalidate()
        {
			this.m_ContentValid = false;
			this.m_RepaintBitmap = true;
		}

        public override void InvalidateOverlay()
		{
			// Overlay invalidation forces a repaint but leaves m_ContentValid unchanged.
			this.m_RepaintBitmap = true;
		}

		internal virtual WriteableBitmap GetWritableBitmap()
		{
			if (m_WritableBitmap == null)
			{
				m_WritableBitmap = CreateWritableBitmap();
			}
			return m_WritableBitmap;
		}

        internal virtual WriteableBitmap CreateWritableBitmap()
        {
            float dpi = NResolution.ScreenResolution.DpiX;
            // Uses Bgra32 at the horizontal screen DPI for both axes.
            return new WriteableBitmap(m_Size.Width, m_Size.Height, dpi, dpi, PixelFormats.Bgra32, null);
        }

        protected void CopyBitmapRect(Bitmap bitmap)
        {
            // LockBits converts to 32-bit ARGB, which in memory is B, G, R, A byte order and
            // matches Bgra32. The buffer size passed on is stride times height.
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, m_Size.Width, m_Size.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            WriteableBitmap writableBitmap = GetWritableBitmap();
            writableBitmap.Lock();
            try
            {
                writableBitmap.WritePixels(new System.Windows.Int32Rect(0, 0, m_Size.Width, m_Size.Height), bitmapData.Scan0, bitmapData.Stride * bitmapData.Height, bitmapData.Stride, 0, 0);
            }
            finally
            {
                // Both locks are released even if WritePixels throws.
                bitmap.UnlockBits(bitmapData);
                writableBitmap.Unlock();
            }
        }

        public override void Dispose()
        {
            // Releases subclass resources before the base disposal runs.
            ResizeInternal(true);
            base.Dispose();
        }
    }
}
