// Stand-in for the charting library's core (no drawing): document, panels, axes, series and gauges keep what the code sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Nevron.Chart.Windows;
using Nevron.GraphicsCore;
using Nevron.GraphicsGL;

namespace Nevron.Chart
{
	public enum StandardAxis
	{
		PrimaryY,
		PrimaryX,
		SecondaryY,
		SecondaryX,
		Depth
	}

	public enum AxisOrientation
	{
		Y
	}

	public enum AxisDockZone
	{
		FrontBottom,
		FrontLeft,
		FrontRight,
		FrontTop,
		Left
	}

	public enum ChartWallType
	{
		Back,
		Floor,
		Left
	}

	public enum DisplayCellCountMode
	{
		Auto,
		Dynamic,
		Explicit,
		Fixed
	}

	public enum DisplayDirection
	{
		East,
		LeftToRight
	}

	public enum DisplaySignMode
	{
		OnlyNegative
	}

	public enum DisplayStyle
	{
		MatrixNormal,
		Segment14Std,
		SevenSegment,
		SevenSegmentNoCorner,
		SevenSegmentNormal
	}

	public enum VisibilityMode
	{
		Hidden,
		Visible
	}

	public enum OriginMode
	{
		ScaleMax
	}

	public enum PanelDockMode
	{
		Fill
	}

	public enum PanelSide
	{
		Left,
		Top
	}

	public enum PredefinedScaleStyle
	{
		Alphanumeric,
		Gauge4,
		PresentationNoStroke,
		Scientific
	}

	public enum PredefinedStyleSheet
	{
		Dark,
		Light,
		WordPad
	}

	public enum RenderSurface
	{
		Auto
	}

	public enum ScaleLabelAngleMode
	{
		FixedAngle,
		OutsideScale,
		Scale
	}

	public enum SeriesSamplingMode
	{
		DistanceFromLastPoint,
		Enabled
	}

	public enum SeriesType
	{
		Point
	}

	#region Services and document support

	public interface INService
	{
	}

	public interface INServiceProvider
	{
		INService GetServiceOfType(Type serviceType);
	}

	public interface INReferenceProvider
	{
		object ProvideReference(Type referenceType);
	}

	public interface INChartControl
	{
	}

	public class NService : INService
	{
	}

	public class NMouseService : NService
	{
	}

	public class NTimerService : NService
	{
	}

	public class NHitTestCacheService : NService
	{
	}

	public class NAutoJitterService : NService
	{
		public void OnSettingsChanged()
		{
		}
	}

	public class NServiceManager
	{
		private readonly List<NService> m_Services = new List<NService>();
		internal INReferenceProvider m_ReferenceProvider;

		public void AddService(NService service)
		{
			m_Services.Add(service);
		}

		public INService GetServiceOfType(Type serviceType)
		{
			return m_Services.Find(serviceType.IsInstanceOfType);
		}

		public void UpdateReferences(INReferenceProvider provider)
		{
			m_ReferenceProvider = provider;
		}

		public void CreateNonSerializedObjects()
		{
		}
	}

	public class NDocumentServiceManager : NServiceManager
	{
		public NDocumentServiceManager()
		{
			AddService(AutoJitterService);
		}

		public NAutoJitterService AutoJitterService { get; } = new NAutoJitterService();
	}

	public class NSettings
	{
		private readonly INJGL_Settings m_GLSettings = new INJGL_Settings();

		public RenderSurface RenderSurface { get; set; }
		public int AnimationInterval { get; set; }

		public INJGL_Settings GetNJGL_Settings()
		{
			return m_GLSettings;
		}

		public void OnSettingsChanged()
		{
		}
	}

	public class NChartRenderingContext : IDisposable
	{
		public NChartRenderingContext(IRenderSurface renderSurface)
		{
			RenderSurface = renderSurface;
		}

		public IRenderSurface RenderSurface { get; }

		public void Dispose()
		{
			RenderSurface.Dispose();
		}
	}

	[Serializable]
	public class NChartDocumentState
	{
		public NChartDocumentState()
		{
		}

		public NChartDocumentState(NChartDocumentState state)
		{
		}
	}

	public class NBackgroundStyle
	{
		public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.White);
		public NFrameStyle FrameStyle { get; } = new NFrameStyle();
	}

	public class NImageExporter
	{
		public NImageExporter(NDocument document, NSize size)
		{
			Document = document;
			Size = size;
		}

		public NDocument Document { get; }
		public NSize Size { get; }
	}

	public class NHitTestResult
	{
	}

	public class NDataBindingManager
	{
	}

	public class NGaugeCollection
	{
	}

	public class NInteractivityStyle
	{
	}

	public class NLabelCollection
	{
	}

	public class NNumericDisplayCollection
	{
	}

	public class NStateIndicatorCollection
	{
	}

	public class NWatermarkCollection
	{
	}

	public class NPrintManager
	{
	}

	public class NChartLoadAssemblyType
	{
	}

	public class NStyleSheet
	{
		public PredefinedStyleSheet Style { get; private set; }

		public static NStyleSheet CreatePredefinedStyleSheet(PredefinedStyleSheet style)
		{
			return new NStyleSheet { Style = style };
		}
	}

	#endregion

	#region Panels

	public class NChartElement
	{
		public string Name { get; set; } = "";
		public object Tag { get; set; }

		/// <summary>
		/// Gives null for every element except a document itself, unlike the library, where an
		/// element reports the document that contains it.
		/// </summary>
		public NDocument Document
		{
			get { return this as NDocument; }
		}
	}

	public class NPanelCollection : List<NPanel>
	{
	}

	public class NPanel : NChartElement
	{
		public NPanelCollection ChildPanels { get; } = new NPanelCollection();
		public BoundsMode BoundsMode { get; set; }
		public PanelDockMode DockMode { get; set; }
		public ContentAlignment ContentAlignment { get; set; } = ContentAlignment.TopLeft;
		public NPointL Location { get; set; }
		public NSizeL Size { get; set; }
		public NMarginsL Margins { get; set; }
		public NMarginsL Padding { get; set; }
		public bool UseAutomaticSize { get; set; }
		public bool Cache { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class NGuideline
	{
	}

	public class NSideGuideline : NGuideline
	{
		public NSideGuideline(PanelSide side)
		{
			Side = side;
		}

		public PanelSide Side { get; }
		public NPanelCollection Targets { get; } = new NPanelCollection();
	}

	public class NGuidelineCollection : List<NGuideline>
	{
	}

	public class NDockPanel : NPanel
	{
		public NGuidelineCollection Guidelines { get; } = new NGuidelineCollection();
	}

	public class NChartWall
	{
		public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.White);
	}

	public class NChart : NDockPanel
	{
		private readonly Dictionary<ChartWallType, NChartWall> m_Walls = new Dictionary<ChartWallType, NChartWall>();

		public NSeriesCollection Series { get; } = new NSeriesCollection();
		public NAxisCollection Axes { get; } = new NCartesianAxisCollection();
		public NLegend DisplayOnLegend { get; set; }
		public NRangeSelectionCollection RangeSelections { get; } = new NRangeSelectionCollection();

		public NAxis Axis(StandardAxis axis)
		{
			NAxis result = Axes.Find(a => a.AxisId == (int)axis);
			if (result == null)
			{
				result = new NAxis { AxisId = (int)axis };
				Axes.Add(result);
			}
			return result;
		}

		public NChartWall Wall(ChartWallType wall)
		{
			if (!m_Walls.ContainsKey(wall))
				m_Walls[wall] = new NChartWall();
			return m_Walls[wall];
		}

		public void Paint(NChartRenderingContext context, bool overlay, bool content)
		{
		}

		public void PaintOverlays(NChartRenderingContext context)
		{
		}
	}

	public class NCartesianChart : NChart
	{
	}

	// Views of the charts and legends placed in the root panel.
	public class NChartCollection
	{
		private readonly NPanelCollection m_Panels;

		internal NChartCollection(NPanelCollection panels)
		{
			m_Panels = panels;
		}

		public int Count
		{
			get { return m_Panels.OfType<NChart>().Count(); }
		}

		public NChart this[int index]
		{
			get { return m_Panels.OfType<NChart>().ElementAt(index); }
		}
	}

	public class NLegendCollection
	{
		private readonly NPanelCollection m_Panels;

		internal NLegendCollection(NPanelCollection panels)
		{
			m_Panels = panels;
		}

		public int Count
		{
			get { return m_Panels.OfType<NLegend>().Count(); }
		}

		public void Clear()
		{
			m_Panels.RemoveAll(p => p is NLegend);
		}
	}

	public class NDocument : NChart
	{
		internal bool m_bIsDirty = true;

		public NDocument()
		{
			Charts = new NChartCollection(RootPanel.ChildPanels);
			Legends = new NLegendCollection(RootPanel.ChildPanels);
		}

		public NDockPanel RootPanel { get; } = new NDockPanel();
		public NChartCollection Charts { get; }
		public NLegendCollection Legends { get; }
		public NBackgroundStyle BackgroundStyle { get; set; } = new NBackgroundStyle();
		public NSettings Settings { get; set; } = new NSettings();
		public NDocumentServiceManager ServiceManager { get; } = new NDocumentServiceManager();
		public NChartDocumentState State { get; set; } = new NChartDocumentState();
		public NInteractivityStyle InteractivityStyle { get; set; } = new NInteractivityStyle();
		public NDataBindingManager DataBindingManager { get; } = new NDataBindingManager();
		public NGaugeCollection Gauges { get; } = new NGaugeCollection();
		public NLabelCollection Labels { get; } = new NLabelCollection();
		public NNumericDisplayCollection NumericDisplays { get; } = new NNumericDisplayCollection();
		public NStateIndicatorCollection StateIndicators { get; } = new NStateIndicatorCollection();
		public NWatermarkCollection Watermarks { get; } = new NWatermarkCollection();

		public void Refresh()
		{
			m_bIsDirty = true;
		}

		public void RefreshOverlay()
		{
			m_bIsDirty = true;
		}

		public INService GetServiceOfType(Type serviceType)
		{
			return ServiceManager.GetServiceOfType(serviceType);
		}

		// Nothing is drawn, so nothing is hit.
		public NHitTestResult HitTest(NChartRenderingContext context, NPointF point)
		{
			return new NHitTestResult();
		}

		public NHitTestResult[] HitTest(NChartRenderingContext context, bool containOrIntersect, NRectangleF rect)
		{
			return new NHitTestResult[0];
		}

		public void PaintOverlay(NChartRenderingContext context)
		{
		}
	}

	public class NLegend : NDockPanel
	{
	}

	public class NLegendItemCellData
	{
	}

	public class NLabel : NDockPanel
	{
		public NLabel()
		{
		}

		public NLabel(string text)
		{
			Text = text;
		}

		public string Text { get; set; } = "";
		public NTextStyle TextStyle { get; set; } = new NTextStyle();
	}

	public class NNumericDisplayPanel : NDockPanel
	{
		public object Value { get; set; } = 0.0;
		public NFillStyle BackgroundFillStyle { get; set; } = new NColorFillStyle(Color.Black);
		public NFillStyle LitFillStyle { get; set; } = new NColorFillStyle(Color.Lime);
		public NFillStyle DimFillStyle { get; set; } = new NColorFillStyle(Color.DarkGreen);
		public NFillStyle DecimalLitFillStyle { get; set; } = new NColorFillStyle(Color.Lime);
		public NFillStyle DecimalDimFillStyle { get; set; } = new NColorFillStyle(Color.DarkGreen);
		public NBorderStyle BorderStyle { get; set; } = new NEdgeBorderStyle(BorderShape.Auto);
		public NPaintEffectStyle PaintEffect { get; set; } = new NPaintEffectStyle();
		public VertAlign CellAlignment { get; set; }
		public int CellCount { get; set; }
		public DisplayCellCountMode CellCountMode { get; set; }
		public NSizeL CellSize { get; set; }
		public NSizeL DecimalCellSize { get; set; }
		public NLength SegmentGap { get; set; }
		public NLength SegmentWidth { get; set; }
		public DisplayDirection DisplayDirection { get; set; }
		public DisplayStyle DisplayStyle { get; set; }
		public DisplaySignMode SignMode { get; set; }
		public VisibilityMode VisibilityMode { get; set; } = VisibilityMode.Visible;
		public bool EnableDecimalFormatting { get; set; }
		public bool ShowDecimalSeparator { get; set; }
		public bool ShowLeadingZeros { get; set; }
	}

	public class NGaugePanel : NDockPanel
	{
		public NGaugeAxisCollection Axes { get; } = new NGaugeAxisCollection { new NGaugeAxis() };
		public NIndicatorCollection Indicators { get; } = new NIndicatorCollection();
		public NFillStyle BackgroundFillStyle { get; set; } = new NColorFillStyle(Color.White);
		public NBorderStyle BorderStyle { get; set; } = new NEdgeBorderStyle(BorderShape.Auto);
		public NPaintEffectStyle PaintEffect { get; set; } = new NPaintEffectStyle();
	}

	public class NRadialGaugePanel : NGaugePanel
	{
		public float BeginAngle { get; set; }
		public float SweepAngle { get; set; }
	}

	public class NLinearGaugePanel : NGaugePanel
	{
	}

	#endregion

	#region Axes and scales

	public class NAxisAnchor
	{
	}

	public class NDockAxisAnchor : NAxisAnchor
	{
		public NDockAxisAnchor(AxisDockZone zone, bool option)
		{
			Zone = zone;
			Option = option;
		}

		public AxisDockZone Zone { get; }
		public bool Option { get; }
	}

	public class NAxisView
	{
	}

	public class NRangeAxisView : NAxisView
	{
		/// <summary>
		/// This stub drops fixedBegin and fixedEnd and keeps only the range, while the library's
		/// view uses them to decide whether each end of the range stays fixed.
		/// </summary>
		public NRangeAxisView(NRange1DD range, bool fixedBegin, bool fixedEnd)
		{
			Range = range;
		}

		public NRange1DD Range { get; }
	}

	public class NPagingView
	{
		public double BeginValue { get; set; }
		public double EndValue { get; set; }
	}

	public class NAxis : NChartElement
	{
		private NAxisView m_View = new NAxisView();

		public int AxisId { get; internal set; }
		public NAxisAnchor Anchor { get; set; } = new NAxisAnchor();
		public NScaleConfigurator ScaleConfigurator { get; set; } = new NLinearScaleConfigurator();
		public NAxisCursorCollection Cursors { get; } = new NAxisCursorCollection();
		public NPagingView PagingView { get; } = new NPagingView();
		public NAxisConstLineCollection ConstLines { get; } = new NAxisConstLineCollection();
		public bool Visible { get; set; } = true;

		// A range view also sets the visible (paging) range.
		public NAxisView View
		{
			get { return m_View; }
			set
			{
				m_View = value;
				NRangeAxisView rangeView = value as NRangeAxisView;
				if (rangeView != null)
				{
					PagingView.BeginValue = rangeView.Range.Begin;
					PagingView.EndValue = rangeView.Range.End;
				}
			}
		}
	}

	public class NAxisCollection : List<NAxis>
	{
	}

	public class NCartesianAxisCollection : NAxisCollection
	{
		// Custom axes take the ids after the standard ones.
		public NAxis AddCustomAxis(AxisOrientation orientation, AxisDockZone zone)
		{
			int id = (int)StandardAxis.Depth + 1;
			foreach (NAxis axis in this)
				id = Math.Max(id, axis.AxisId + 1);
			NAxis result = new NAxis { AxisId = id, Anchor = new NDockAxisAnchor(zone, false) };
			Add(result);
			return result;
		}
	}

	public class NGaugeAxis : NAxis
	{
		public NRange1DD Range { get; set; } = new NRange1DD(0, 100);
	}

	public class NGaugeAxisCollection : List<NGaugeAxis>
	{
	}

	// The changed events below are raised only when the value really changes.
	public class NValueAxisMarker : NChartElement
	{
		private double m_Value;

		public event EventHandler ValueChanged;

		public double Value
		{
			get { return m_Value; }
			set
			{
				if (m_Value == value)
					return;
				m_Value = value;
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public class NAxisCursor : NValueAxisMarker
	{
	}

	public class NAxisCursorCollection : List<NAxisCursor>
	{
	}

	public class NRangeSelection : NChartElement
	{
		private NRange1DD m_HorizontalAxisRange;

		public event EventHandler HorizontalAxisRangeChanged;

		public NRange1DD HorizontalAxisRange
		{
			get { return m_HorizontalAxisRange; }
			set
			{
				if (m_HorizontalAxisRange.Begin == value.Begin && m_HorizontalAxisRange.End == value.End)
					return;
				m_HorizontalAxisRange = value;
				HorizontalAxisRangeChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public class NRangeSelectionCollection : List<NRangeSelection>
	{
	}

	// A line across the chart at a value of its axis.
	public class NAxisConstLine : NChartElement
	{
		public double Value { get; set; }
		public NStrokeStyle StrokeStyle { get; } = new NStrokeStyle();
	}

	public class NAxisConstLineCollection : List<NAxisConstLine>
	{
	}

	public class NScaleTitle
	{
		public string Text { get; set; } = "";
		public NTextStyle TextStyle { get; } = new NTextStyle();
	}

	public class NScaleConfigurator
	{
		public NScaleTitle Title { get; } = new NScaleTitle();
	}

	public class NScaleLabelAngle
	{
		public NScaleLabelAngle(ScaleLabelAngleMode mode, float angle)
		{
			Mode = mode;
			Angle = angle;
		}

		public ScaleLabelAngleMode Mode { get; }
		public float Angle { get; }
	}

	public class NScaleLabelStyle
	{
		public NTextStyle TextStyle { get; } = new NTextStyle();
		public NScaleLabelAngle Angle { get; set; } = new NScaleLabelAngle(ScaleLabelAngleMode.Scale, 0);
	}

	public class NScaleRulerStyle
	{
		public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.Black);
		public NStrokeStyle BorderStyle { get; } = new NStrokeStyle();
	}

	public class NScaleTickStyle
	{
		public NStrokeStyle LineStyle { get; } = new NStrokeStyle();
	}

	public class NScaleGridStyle
	{
		public ChartWallType[] ShowAtWalls { get; set; } = new ChartWallType[0];
		public NStrokeStyle LineStyle { get; } = new NStrokeStyle();
	}

	public class NScaleSectionStyle
	{
		public NRange1DD Range { get; set; }
		public NFillStyle MajorTickFillStyle { get; set; } = new NColorFillStyle(Color.Black);
		public NFillStyle MinorTickFillStyle { get; set; } = new NColorFillStyle(Color.Black);
		public NTextStyle LabelTextStyle { get; set; } = new NTextStyle();
	}

	public class NScaleSectionStyleCollection : List<NScaleSectionStyle>
	{
	}

	public class NStandardScaleConfigurator : NScaleConfigurator
	{
		public PredefinedScaleStyle ScaleStyle { get; private set; }
		public NScaleLabelStyle LabelStyle { get; } = new NScaleLabelStyle();
		public NScaleRulerStyle RulerStyle { get; } = new NScaleRulerStyle();
		public NScaleTickStyle InnerMajorTickStyle { get; } = new NScaleTickStyle();
		public NScaleTickStyle OuterMajorTickStyle { get; } = new NScaleTickStyle();
		public NScaleGridStyle MajorGridStyle { get; } = new NScaleGridStyle();
		public NScaleSectionStyleCollection Sections { get; } = new NScaleSectionStyleCollection();
		public int MinorTickCount { get; set; }

		/// <summary>
		/// This stub only records the chosen style; the library also applies that style's label,
		/// tick and ruler settings to this configurator.
		/// </summary>
		public void SetPredefinedScaleStyle(PredefinedScaleStyle style)
		{
			ScaleStyle = style;
		}
	}

	public class NLinearScaleConfigurator : NStandardScaleConfigurator
	{
	}

	public class NValueFormatter
	{
	}

	public class NNumericValueFormatter : NValueFormatter
	{
		public NNumericValueFormatter(string format)
		{
			Format = format;
		}

		public string Format { get; }
	}

	#endregion

	#region Series

	public class NDataSeriesDouble
	{
		private readonly List<double> m_Values = new List<double>();

		public NValueFormatter ValueFormatter { get; set; } = new NValueFormatter();

		public int Count
		{
			get { return m_Values.Count; }
		}

		public object this[int index]
		{
			get { return m_Values[index]; }
		}

		public int Add(object value)
		{
			m_Values.Add(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			return m_Values.Count - 1;
		}

		public void AddRange(IEnumerable values)
		{
			foreach (object value in values)
				Add(value);
		}

		public void RemoveAt(int index)
		{
			m_Values.RemoveAt(index);
		}

		public void Clear()
		{
			m_Values.Clear();
		}
	}

	// Per-point fill styles by data point index.
	public class NIndexedAttributeSeries : Dictionary<int, NFillStyle>
	{
	}

	public class NDataLabelStyle
	{
		public bool Visible { get; set; } = true;
		public VertAlign VertAlign { get; set; }
		public NStrokeStyle ArrowStrokeStyle { get; } = new NStrokeStyle();
		public NTextStyle TextStyle { get; } = new NTextStyle();
	}

	public class NMarkerStyle
	{
	}

	public class NSeries : NChartElement
	{
		// Axis id -> shown on it.
		internal readonly Dictionary<int, bool> m_DisplayOnAxis = new Dictionary<int, bool>();

		public NDataSeriesDouble Values { get; } = new NDataSeriesDouble();
		public NDataSeriesDouble XValues { get; } = new NDataSeriesDouble();
		public NIndexedAttributeSeries FillStyles { get; } = new NIndexedAttributeSeries();
		public NDataLabelStyle DataLabelStyle { get; } = new NDataLabelStyle();
		public NStrokeStyle BorderStyle { get; } = new NStrokeStyle();
		public bool UseXValues { get; set; }

		public void DisplayOnAxis(StandardAxis axis, bool display)
		{
			DisplayOnAxis((int)axis, display);
		}

		public void DisplayOnAxis(int axisId, bool display)
		{
			m_DisplayOnAxis[axisId] = display;
		}
	}

	public class NLineSeries : NSeries
	{
		public SeriesSamplingMode SamplingMode { get; set; }
		public NLength SampleDistance { get; set; }
	}

	public class NPointSeries : NSeries
	{
		public NLength Size { get; set; }
	}

	public class NSeriesCollection : List<NSeries>
	{
		/// <summary>
		/// The type argument is ignored here and a point series is always created and added, unlike
		/// the library, which creates a series of the requested type.
		/// </summary>
		public NSeries Add(SeriesType type)
		{
			NSeries series = new NPointSeries();
			Add(series);
			return series;
		}
	}

	#endregion

	#region Indicators

	public class NIndicator : NChartElement
	{
		public double Value { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class NIndicatorCollection : List<NIndicator>
	{
	}

	public class NRangeIndicator : NIndicator
	{
		public NLength BeginWidth { get; set; }
		public NLength EndWidth { get; set; }
		public OriginMode OriginMode { get; set; }
		public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.Red);
		public NStrokeStyle StrokeStyle { get; } = new NStrokeStyle();
	}

	public class NNeedleShape
	{
		public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.Red);
		public NStrokeStyle StrokeStyle { get; } = new NStrokeStyle();
	}

	public class NNeedleValueIndicator : NIndicator
	{
		public NNeedleShape Shape { get; } = new NNeedleShape();
		public NLength OffsetFromScale { get; set; }
		public bool EnableDampening { get; set; }
		public int DampeningInterval { get; set; }
		public int DampeningSteps { get; set; }
	}

	#endregion

	public class NDataCursorTool : NTool
	{
	}
}
