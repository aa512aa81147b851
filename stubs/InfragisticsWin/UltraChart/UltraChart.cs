// Stand-in for Infragistics WinForms charts (Infragistics.Win.UltraWinChart.UltraChart and the
// Infragistics.UltraChart.* namespaces): the chart control, its appearance property bags, label renderers,
// scene-graph primitives and events, at compile level. The chart draws nothing; SaveTo writes a blank
// image of the chart's size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Shared.Styles
{
    public enum ChartType { ScatterLineChart }

    public enum PaintElementType { None }

    public enum TextOrientation { Horizontal, VerticalLeftFacing, Custom }

    public enum AxisLabelLayoutBehaviors { Auto }

    public enum LineDrawStyle { Dot }

    public enum AxisIntervalType { Hours, Years }

    public enum AxisTickStyle { Percentage, Smart }

    public enum RulerGenre { Continuous }

    public enum AxisRangeType { Custom }

    public enum ColorModels { CustomLinear }

    public enum ChartTypeData { ScatterData }

    public enum NullHandling { DontPlot }

    public enum AxisNumber { X_Axis }

    public enum SymbolIcon { Square }

    public enum SymbolIconSize { Small }
}

namespace Infragistics.UltraChart.Resources
{
    /// <summary>Renders a label from the chart's context values (ITEM_LABEL, DATA_VALUE, ...).</summary>
    public interface IRenderLabel
    {
        string ToString(Hashtable context);
    }
}

namespace Infragistics.UltraChart.Resources.Appearance
{
    public class PaintElement
    {
        public PaintElementType ElementType { get; set; }

        public Color Fill { get; set; }

        public Color Stroke { get; set; }
    }

    public class TimeAxisAppearance
    {
        public RulerGenre TimeAxisStyle { get; set; }
    }

    public class GradientEffect
    {
    }

    public class EffectsCollection : List<object>
    {
    }

    public class EffectsAppearance
    {
        public EffectsAppearance()
        {
            Effects = new EffectsCollection();
        }

        public EffectsCollection Effects { get; private set; }
    }

    public class DataAppearance
    {
        public bool SwapRowsAndColumns { get; set; }

        public object DataSource { get; set; }
    }

    public class LineChartAppearance
    {
        public NullHandling NullHandling { get; set; }
    }

    public class ScatterChartAppearance
    {
        public int ColumnX { get; set; }

        public int ColumnY { get; set; }

        public NullHandling NullHandling { get; set; }

        public bool UseGroupByColumn { get; set; }
    }

    public class ScatterLineAppearance
    {
        public ScatterLineAppearance()
        {
            Line = new LineChartAppearance();
            LineData = new DataAppearance();
            Scatter = new ScatterChartAppearance();
            ScatterData = new DataAppearance();
        }

        public LineChartAppearance Line { get; set; }

        public DataAppearance LineData { get; set; }

        public ScatterChartAppearance Scatter { get; set; }

        public DataAppearance ScatterData { get; set; }
    }

    public class LabelLayoutAppearance
    {
        public AxisLabelLayoutBehaviors Behavior { get; set; }

        public int Padding { get; set; }
    }

    public class LabelAppearanceBase
    {
        public LabelAppearanceBase()
        {
            Layout = new LabelLayoutAppearance();
            Visible = true;
        }

        public Font Font { get; set; }

        public Color FontColor { get; set; }

        public StringAlignment HorizontalAlign { get; set; }

        public StringAlignment VerticalAlign { get; set; }

        public TextOrientation Orientation { get; set; }

        public LabelLayoutAppearance Layout { get; private set; }

        public bool Visible { get; set; }

        public string FormatString { get; set; }
    }

    public class AxisSeriesLabelAppearance : LabelAppearanceBase
    {
    }

    public class AxisLabelAppearance : LabelAppearanceBase
    {
        public AxisLabelAppearance()
        {
            SeriesLabels = new AxisSeriesLabelAppearance();
        }

        public string ItemFormatString { get; set; }

        public AxisSeriesLabelAppearance SeriesLabels { get; private set; }
    }

    public class GridLinesAppearance
    {
        public byte AlphaLevel { get; set; }

        public Color Color { get; set; }

        public LineDrawStyle DrawStyle { get; set; }

        public bool Visible { get; set; }
    }

    public class AxisMarginValue
    {
        public double Value { get; set; }
    }

    public class AxisMargin
    {
        public AxisMargin()
        {
            Far = new AxisMarginValue();
            Near = new AxisMarginValue();
        }

        public AxisMarginValue Far { get; private set; }

        public AxisMarginValue Near { get; private set; }
    }

    public class ScrollScaleAppearance
    {
        public ScrollScaleAppearance()
        {
            Scale = 1;
        }

        public int Height { get; set; }

        public bool Visible { get; set; }

        public double Scale { get; set; }

        public double Scroll { get; set; }
    }

    public class AxisItem
    {
        public AxisItem()
        {
            Labels = new AxisLabelAppearance();
            MajorGridLines = new GridLinesAppearance();
            MinorGridLines = new GridLinesAppearance();
            Margin = new AxisMargin();
            ScrollScale = new ScrollScaleAppearance();
            TimeAxisStyle = new TimeAxisAppearance();
        }

        public int Extent { get; set; }

        public AxisLabelAppearance Labels { get; private set; }

        public int LineThickness { get; set; }

        public GridLinesAppearance MajorGridLines { get; private set; }

        public GridLinesAppearance MinorGridLines { get; private set; }

        public AxisMargin Margin { get; private set; }

        public ScrollScaleAppearance ScrollScale { get; private set; }

        public double TickmarkInterval { get; set; }

        public AxisIntervalType TickmarkIntervalType { get; set; }

        public double TickmarkPercentage { get; set; }

        public AxisTickStyle TickmarkStyle { get; set; }

        public TimeAxisAppearance TimeAxisStyle { get; set; }

        public bool Visible { get; set; }

        public double RangeMax { get; set; }

        public AxisRangeType RangeType { get; set; }
    }

    public class AxisAppearance
    {
        public AxisAppearance()
        {
            X = new AxisItem();
            X2 = new AxisItem();
            Y = new AxisItem();
            Y2 = new AxisItem();
            Z = new AxisItem();
            Z2 = new AxisItem();
            PE = new PaintElement();
        }

        public Color BackColor { get; set; }

        public PaintElement PE { get; set; }

        public AxisItem X { get; private set; }

        public AxisItem X2 { get; private set; }

        public AxisItem Y { get; private set; }

        public AxisItem Y2 { get; private set; }

        public AxisItem Z { get; private set; }

        public AxisItem Z2 { get; private set; }
    }

    public class ColorAppearance
    {
        public byte AlphaLevel { get; set; }

        public Color ColorBegin { get; set; }

        public Color ColorEnd { get; set; }

        public ColorModels ModelStyle { get; set; }

        public Color[] CustomPalette { get; set; }
    }

    public class Margins
    {
        public int Bottom { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }
    }

    public class LegendAppearance
    {
        public LegendAppearance()
        {
            Margins = new Margins();
        }

        public Color BackgroundColor { get; set; }

        public int BorderThickness { get; set; }

        public ChartTypeData DataAssociation { get; set; }

        public Margins Margins { get; private set; }

        public bool Visible { get; set; }

        public string FormatString { get; set; }
    }

    public class TitleAppearance
    {
        public TitleAppearance()
        {
            Margins = new Margins();
        }

        public int Extent { get; set; }

        public Font Font { get; set; }

        public StringAlignment HorizontalAlign { get; set; }

        public StringAlignment VerticalAlign { get; set; }

        public Margins Margins { get; private set; }

        public bool Visible { get; set; }

        public string Text { get; set; }
    }

    public class TooltipsAppearance
    {
        public Font Font { get; set; }

        public string FormatString { get; set; }

        public Color HighlightFillColor { get; set; }

        public Color HighlightOutlineColor { get; set; }
    }
}

namespace Infragistics.UltraChart.Core.Primitives
{
    public class LayerBounds
    {
        public Rectangle OuterBound { get; set; }
    }

    public abstract class Primitive
    {
        protected Primitive()
        {
            PE = new PaintElement();
            Visible = true;
        }

        public PaintElement PE { get; set; }

        public bool Visible { get; set; }

        public string Path { get; set; }

        public LayerBounds Layer { get; set; }
    }

    public class DataPoint : Primitive
    {
        public Point point;
    }

    public class PointSet : Primitive
    {
        public DataPoint[] points = new DataPoint[0];
    }

    public class Polyline : Primitive
    {
        public DataPoint[] points = new DataPoint[0];
    }

    public class LabelStyle
    {
        public StringAlignment HorizontalAlign { get; set; }

        public StringAlignment VerticalAlign { get; set; }

        public Color FontColor { get; set; }

        public Font Font { get; set; }
    }

    public class Text : Primitive
    {
        public Rectangle bounds;

        private string _text = "";

        public Text()
        {
        }

        public Text(Point point, string text, LabelStyle labelStyle)
        {
            bounds = new Rectangle(point, Size.Empty);
            _text = text;
            LabelStyle = labelStyle;
        }

        public LabelStyle LabelStyle { get; set; }

        public string GetTextString()
        {
            return _text;
        }
    }

    public class Symbol : Primitive
    {
        /// <summary>
        /// The icon and icon size are dropped and only the point is kept, unlike Infragistics,
        /// whose symbol draws the given icon at that size.
        /// </summary>
        public Symbol(Point point, SymbolIcon icon, SymbolIconSize iconSize)
        {
            this.point = point;
        }

        public Point point;
    }

    public class PrimitiveCollection : List<Primitive>
    {
    }

    public class SceneGraph : List<Primitive>
    {
    }
}

namespace Infragistics.UltraChart.Shared.Events
{
    public class ChartScrollScaleEventArgs : EventArgs
    {
        /// <summary>
        /// This value and NewValue stay at their defaults, since nothing in the stub sets them.
        /// </summary>
        public AxisNumber AxisNumber { get; private set; }

        public double NewValue { get; private set; }
    }

    public delegate void ChartScrollScaleEventHandler(object sender, ChartScrollScaleEventArgs e);

    public class FillSceneGraphEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing sets this, so a handler would always see null here, whereas Infragistics passes
        /// the chart's scene graph.
        /// </summary>
        public SceneGraph SceneGraph { get; private set; }
    }

    public delegate void FillSceneGraphEventHandler(object sender, FillSceneGraphEventArgs e);
}

namespace Infragistics.Win.UltraWinChart
{
    public class UltraChart : Control, ISupportInitialize
    {
        public UltraChart()
        {
            Axis = new AxisAppearance();
            ColorModel = new ColorAppearance();
            Effects = new EffectsAppearance();
            Legend = new LegendAppearance();
            ScatterLineChart = new ScatterLineAppearance();
            TitleBottom = new TitleAppearance();
            TitleLeft = new TitleAppearance();
            Tooltips = new TooltipsAppearance();
            LabelHash = new Hashtable();
        }

        public event ChartScrollScaleEventHandler Scrolling;

        public event ChartScrollScaleEventHandler Scaling;

        /// <summary>
        /// None of this chart's events is ever raised in this stub, unlike Infragistics, whose
        /// chart raises FillSceneGraph as it renders so that handlers can add or change primitives.
        /// </summary>
        public event FillSceneGraphEventHandler FillSceneGraph;

        public event EventHandler Updated;

        public event EventHandler Load;

        public ChartType ChartType { get; set; }

        public AxisAppearance Axis { get; private set; }

        public ColorAppearance ColorModel { get; private set; }

        public EffectsAppearance Effects { get; private set; }

        public LegendAppearance Legend { get; private set; }

        public ScatterLineAppearance ScatterLineChart { get; set; }

        public TitleAppearance TitleBottom { get; private set; }

        public TitleAppearance TitleLeft { get; private set; }

        public TooltipsAppearance Tooltips { get; private set; }

        /// <summary>
        /// Renderers placed in this table are never called in this stub, unlike Infragistics, which
        /// calls the matching renderer for each key named in a label format string.
        /// </summary>
        public Hashtable LabelHash { get; set; }

        public Bitmap ScrollBarImage { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void SaveTo(Stream stream, ImageFormat imageFormat)
        {
            using (var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                bitmap.Save(stream, imageFormat);
            }
        }
    }
}
