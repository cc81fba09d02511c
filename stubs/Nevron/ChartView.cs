// Stand-in for the charting library's core (no drawing): the view base, the controller with its tools, and the state serializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Nevron.GraphicsCore;

namespace Nevron.Chart.View
{
	public abstract class NView : INServiceProvider, INReferenceProvider, IDisposable
	{
		protected NView(NDocument document, NSize size, NResolution resolution)
		{
			m_Document = document;
			m_Size = size;
			m_Resolution = resolution;
		}

		protected NDocument m_Document;
		protected NSize m_Size;
		protected NResolution m_Resolution;
		protected NChartRenderingContext m_Context;

		public NDocument Document
		{
			get { return m_Document; }
			set { m_Document = value; }
		}

		// The 2D (GDI) surface; nothing here selects OpenGL.
		public bool Use2DDevice { get; set; } = true;

		// Created on first use once the view has a size, and again when the surface no longer fits.
		public NChartRenderingContext Context
		{
			get
			{
				if (m_Context == null ? m_Size.Width > 0 && m_Size.Height > 0 : NeedRecreateContext)
					CreateContext();
				return m_Context;
			}
		}

		public void Resize(NSize size)
		{
			m_Size = size;
			N2DRenderSurface surface = m_Context == null ? null : m_Context.RenderSurface as N2DRenderSurface;
			if (surface != null)
				surface.Resize(size);
		}

		public virtual void CreateContext()
		{
			if (m_Context != null)
				m_Context.Dispose();
			IRenderSurface surface = CreateRenderSurface();
			m_Context = surface == null ? null : new NChartRenderingContext(surface);
		}

		public virtual void Invalidate(bool internalUpdate)
		{
			N2DRenderSurface surface = m_Context == null ? null : m_Context.RenderSurface as N2DRenderSurface;
			if (surface != null)
				surface.Invalidate();
		}

		public virtual void InvalidateOverlay()
		{
			N2DRenderSurface surface = m_Context == null ? null : m_Context.RenderSurface as N2DRenderSurface;
			if (surface != null)
				surface.InvalidateOverlay();
		}

		public virtual void Dispose()
		{
			if (m_Context != null)
				m_Context.Dispose();
			m_Context = null;
		}

		public virtual INService GetServiceOfType(Type serviceType)
		{
			return m_Document.GetServiceOfType(serviceType);
		}

		public virtual object ProvideReference(Type referenceType)
		{
			if (referenceType.IsInstanceOfType(this))
				return this;
			if (referenceType.IsInstanceOfType(m_Document))
				return m_Document;
			return null;
		}

		public virtual void OnSettingsChanged()
		{
		}

		public virtual void UpdateFieldReferences(INReferenceProvider provider)
		{
		}

		public virtual void CreateFieldNonSerializedObjects()
		{
		}

		internal virtual bool SupportsColorPicking
		{
			get { return false; }
		}

		internal virtual System.Windows.Forms.Cursor Cursor
		{
			set { }
		}

		internal virtual bool Capture { get; set; }

		internal virtual NPoint ClientMousePosition
		{
			get { return new NPoint(0, 0); }
		}

		internal virtual void Focus()
		{
		}

		internal virtual void SetTooltip(NPointF mousePosition, string tooltip, Nevron.Chart.Windows.NTooltipTool tool)
		{
		}

		internal virtual void ClearTooltip()
		{
		}

		protected virtual bool NeedRecreateContext
		{
			get { return false; }
		}

		protected abstract IRenderSurface CreateRenderSurface();
	}
}

namespace Nevron.Chart.Windows
{
	public class NTool
	{
	}

	public class NTooltipTool : NTool
	{
	}

	public class NDataZoomTool : NTool
	{
	}

	public class NDataPanTool : NTool
	{
	}

	public class NToolCollection : List<NTool>
	{
		internal List<NTool> m_Impl
		{
			get { return this; }
		}
	}

	// Takes the view's input events; the stand-in has no interactive tools that act on them.
	public class NController
	{
		internal INReferenceProvider m_ReferenceProvider;

		public NToolCollection Tools { get; set; } = new NToolCollection();

		public void UpdateReferences(INReferenceProvider provider)
		{
			m_ReferenceProvider = provider;
		}

		public void CreateNonSerializedObjects()
		{
		}

		public void PaintOverlay(NChartRenderingContext context)
		{
		}

		public void PaintOverlays(NChartRenderingContext context)
		{
		}

		public void OnMouseEnter(object sender, EventArgs e)
		{
		}

		public void OnMouseLeave(object sender, EventArgs e)
		{
		}

		public void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		public void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		public void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		public void OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		public void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		public void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
	}
}

namespace Nevron.Serialization
{
	public enum PersistencyFormat
	{
		Binary,
		Xml,
		Soap,
		CustomBinary,
		CustomXml
	}

	public interface INSerializationFilter
	{
	}

	// Every format is written as XML: binary serialization is not available on this runtime.
	public abstract class NControlSerializer
	{
		public Type[] XmlExtraTypes { get; set; } = new Type[0];
		public string LocalizationContextName { get; set; } = "NControlSerializer";

		public abstract bool SaveControlStateToFile();
		public abstract bool LoadControlStateFromFile();
		public abstract void SaveControlStateToFile(string filePath, PersistencyFormat format, INSerializationFilter filter);
		public abstract void LoadControlStateFromFile(string filePath, PersistencyFormat format, INSerializationFilter filter);
		public abstract void SaveControlStateToStream(Stream stream, PersistencyFormat format, INSerializationFilter filter);
		public abstract void LoadControlStateFromStream(Stream stream, PersistencyFormat format, INSerializationFilter filter);

		public void SaveToFile(object state, string filePath, PersistencyFormat format, INSerializationFilter filter)
		{
			using (FileStream stream = File.Create(filePath))
				SaveToStream(state, stream, format, filter);
		}

		public object LoadFromFile(Type type, string filePath, PersistencyFormat format, INSerializationFilter filter)
		{
			using (FileStream stream = File.OpenRead(filePath))
				return LoadFromStream(type, stream, format, filter);
		}

		public void SaveToStream(object state, Stream stream, PersistencyFormat format, INSerializationFilter filter)
		{
			// The filter is ignored too, so XmlSerializer writes every public field and property
			// it can reach. Any state type saved this way needs a public parameterless
			// constructor.
			new XmlSerializer(state.GetType(), XmlExtraTypes).Serialize(stream, state);
		}

		public object LoadFromStream(Type type, Stream stream, PersistencyFormat format, INSerializationFilter filter)
		{
			return new XmlSerializer(type, XmlExtraTypes).Deserialize(stream);
		}
	}
}
