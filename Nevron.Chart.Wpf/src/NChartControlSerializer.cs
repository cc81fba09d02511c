/*
 * Saves and loads the chart control's state, meaning the document state plus the controller's
 * tools, to files or streams in several persistence formats. The dialog-based overloads let the
 * user pick a path, map its extension to a format and call the path-based overloads, which use the
 * base class's SaveToFile and LoadFromFile. Loading replaces the control's document with a new
 * one, attaches it to the view, applies the loaded state and always refreshes the control, even
 * when loading fails. NChartControlState extends the document state with the tool collection and
 * exposes it to XML serialization as an array.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Nevron.Chart.Windows;
using Nevron.Globalization;
using Nevron.Serialization;

namespace Nevron.Chart.Wpf
{
	/// <summary>
	/// Represents a serializer for the NChartControl class. The serializer allows to save/load the control state 
	/// to disk or to stream using predefined file chooser dialogs (if you use the SaveControlStateToFile and 
	/// LoadControlStateFromFile methods) or to save/load just from a given file using any file format.
	/// </summary>
	public class NChartControlSerializer : NControlSerializer
	{
		#region Implementation

		internal NChartControlSerializer(NChartControl control)
		{
			m_Control = control;
			// Keeps the control for every later save and load, and sets the two style types on the
			// base class's XmlExtraTypes.
			XmlExtraTypes = new System.Type[] {typeof(NDataLabelStyle), typeof(NMarkerStyle)};
		}

		#endregion
		#region NControlSerializer Overrides

		/// <summary>
		/// Saves the control state to a file opened through a SaveFileDialog.
		/// </summary>
		public override bool SaveControlStateToFile()
		{
			// Returns false if the user cancels. Returns true only after the save call completes;
			// exceptions from saving propagate to the caller.
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = GetFileFilter();

			if (dlg.ShowDialog() != DialogResult.OK)
				return false;

			// The format is taken from the typed extension, not from the filter entry the user
			// selected.
			PersistencyFormat format = GetFileFormat(dlg.FileName);
			SaveControlStateToFile(dlg.FileName, format, null);
			return true;
		}

		/// <summary>
		/// Loads the control state from a file opened through an OpenFileDialog.
		/// </summary>
		public override bool LoadControlStateFromFile()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = GetFileFilter();

			if (dlg.ShowDialog() != DialogResult.OK)
				return false;

			PersistencyFormat format = GetFileFormat(dlg.FileName);
			LoadControlStateFromFile(dlg.FileName, format, null);
			return true;
		}

		/// <summary>
		/// Saves the control state to a given file with a given persistency format and filter.
		/// </summary>
		public override void SaveControlStateToFile(string filePath, PersistencyFormat format, INSerializationFilter filter)
		{
			// The snapshot combines the document state with the controller's tools. The Controller
			// must be non-null, because its Tools property is read directly.
			NChartControlState state = new NChartControlState(m_Control.m_Document.State);
			state.Tools = m_Control.Controller.Tools;
			SaveToFile(state, filePath, format, filter);
		}


		/// <summary>
		/// Loads the control state from a given file with a given persistency format and filter.
		/// </summary>
		public override void LoadControlStateFromFile(string filePath, PersistencyFormat format, INSerializationFilter filter)
		{
			// The requested type is NChartControlState. LoadState then handles the result as
			// document state, control state, or both.
			object state = LoadFromFile(typeof(NChartControlState), filePath, format, filter);
			LoadState(state);
		}

		/// <summary>
		/// Saves the control state to a given stream with a given persistency format and filter.
		/// </summary>
		public override void SaveControlStateToStream(Stream stream, PersistencyFormat format, INSerializationFilter filter)
		{
			SaveToStream(new NChartControlState(m_Control.m_Document.State) { Tools = m_Control.Controller.Tools }, stream, format, filter);
		}


		/// <summary>
		/// Loads the control state to a given stream with a given persistency format and filter.
		/// </summary>
		public override void LoadControlStateFromStream(Stream stream, PersistencyFormat format, INSerializationFilter filter)
		{
			object state = LoadFromStream(typeof(NChartControlState), stream, format, filter);
			LoadState(state);
		}

		/// <summary>
		/// Because NChartControlState derives from NChartDocumentState, a control state passes both
		/// checks: the document is rebuilt and the tools are restored. A plain document state only
		/// rebuilds the document. Any other object changes nothing but still causes a refresh.
		/// </summary>
		private void LoadState(object state)
		{
			try
			{
				NChartDocumentState chartState = state as NChartDocumentState;
				if (chartState != null)
				{
					// The old document is discarded. The view is then given the control's Document
					// property and receives the loaded state through it.
					m_Control.m_Document = new NDocument();
					m_Control.m_View.Document = m_Control.Document;
					m_Control.m_View.Document.State = chartState;
					// The settings change is reported only after the new state is in place.
					m_Control.Document.Settings.OnSettingsChanged();
				}

				NChartControlState controlState = state as NChartControlState;
				if (controlState != null)
				{
					m_Control.Controller.Tools = controlState.Tools;
				}
			}
			catch (System.Exception)
			{
				// The control is refreshed so it repaints whatever state was reached before the
				// failure. A bare throw then rethrows the exception with its original stack.
				m_Control.Refresh();
				throw;
			}

			m_Control.Refresh();
		}

		/// <summary>
		/// Builds six description|pattern pairs for the file dialogs; the last pair matches all
		/// five extensions. Each description is translated through the localization manager in
		/// LocalizationContextName.
		/// </summary>
		string GetFileFilter(){
			return String.Format(
					"{0} (*.ncb)|*.ncb|{1} (*.ncx)|*.ncx|{2} (*.ncs)|*.ncs|{3} (*.cncb)|*.cncb|{4} (*.cncx)|*.cncx|{5} (*.ncb;*.ncx;*.ncs;*.cncb;*.cncx)|*.ncb;*.ncx;*.ncs;*.cncb;*.cncx"
					, NLocalizationManager.Instance.Translate("Nevron Chart Binary", LocalizationContextName)
					, NLocalizationManager.Instance.Translate("Nevron Chart XML", LocalizationContextName)
					, NLocalizationManager.Instance.Translate("Nevron Chart SOAP", LocalizationContextName)
					, NLocalizationManager.Instance.Translate("Nevron Chart Custom Binary", LocalizationContextName)
					, NLocalizationManager.Instance.Translate("Nevron Chart Custom XML", LocalizationContextName)
					, NLocalizationManager.Instance.Translate("All Nevron Chart files", LocalizationContextName));
		}
		
		/// <summary>
		/// Matching ignores case: "Chart.NCB" gives ".NCB", then ".ncb", then Binary. The .bin and
		/// .xml extensions also map to formats, and any other extension falls back to Xml.
		/// </summary>
		static PersistencyFormat GetFileFormat(string fileName)
		{
			string ext = System.IO.Path.GetExtension(fileName);

			switch (ext.ToLowerInvariant())
			{
				case (".ncb"):
					return PersistencyFormat.Binary;
				case (".ncx"):
					return PersistencyFormat.Xml;
				case (".ncs"):
					return PersistencyFormat.Soap;
				case (".cncb"):
					return PersistencyFormat.CustomBinary;
				case (".cncx"):
					return PersistencyFormat.CustomXml;
				//keep for backward compatibility
				case (".bin"):
					return PersistencyFormat.Binary;
				case (".xml"):
					return PersistencyFormat.Xml;
				default:
					return PersistencyFormat.Xml;
			}
		}

		#endregion

		#region Fields

		private NChartControl m_Control;

		#endregion
	}

	/// <summary>
	/// Custom state of the control, that is saved/loaded with the SaveControlState/LoadControlState methods and the Serializer.
	/// </summary>
	[Serializable]
	public class NChartControlState : NChartDocumentState
	{
		#region Constructor

		public NChartControlState()
		{
		}

		public NChartControlState(NChartDocumentState documentState)
			: base(documentState)
		{
		}


		#endregion

		#region Fields

		/// <summary>
		/// Filled by the serializer before saving and copied into the controller after loading.
		/// </summary>
		internal NToolCollection m_Tools;

		#endregion

		#region Public Methods and Properties
		///<exclude/>
		[System.Xml.Serialization.XmlIgnore]
		public NToolCollection Tools
		{
			// This collection property is ignored by XML serialization; XML reads and writes the
			// tools through ToolsXML.
			get { return m_Tools; }
			set { m_Tools = value; }
		}
		#endregion

		#region Xml Serialization

		///<exclude/>
		[System.Xml.Serialization.XmlArray("Tools")]
		public NTool[] ToolsXML
		{
			get
			{
				// Copies the collection into a new array, which the XML serializer writes as an
				// array element named Tools.
				NTool[] tools = new NTool[m_Tools.Count];
				m_Tools.CopyTo(tools, 0);
				return tools;
			}
			set
			{
				// Builds a new collection from the array through its internal m_Impl, replacing
				// any earlier collection.
				NToolCollection collection = new NToolCollection();
				collection.m_Impl.AddRange(value);
				m_Tools = collection;
			}
		}
		#endregion


	}

}
