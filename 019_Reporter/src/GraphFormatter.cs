/*
 * Post-processes an Infragistics chart scene graph before drawing, marking data points and
 * adjusting axis titles. Format resets the static state and then walks every primitive once.
 * Scatter point sets are made transparent and get bold "S" labels, line polylines get small black
 * squares, and title texts are moved or hidden according to their path. The new symbols are
 * gathered in a shared collection and appended after the walk. The secondary axis titles use
 * positions recorded from the primary titles, so they rely on the primary ones coming earlier in
 * the scene graph.
 */
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

namespace Reporter
{
    using System.Drawing;

    public class GraphFormatter
    {
        /// <summary>
        /// Minimum horizontal spacing, in pixels, required between the left edges of consecutive X2
        /// labels before the earlier one is hidden.
        /// </summary>
        private const int PixelWidthMaximum = 30;

        private const string BorderTitleGridX = "Border.Title.Grid.X";
        private const string BorderTitleGridX2 = "Border.Title.Grid.X2";
        private const string BorderTitleGridY = "Border.Title.Grid.Y";
        private const string BorderTitleGridY2 = "Border.Title.Grid.Y2";

        /// <summary>
        /// These static fields are shared by all calls and reset at the start of each Format call,
        /// so positions recorded in one pass do not carry into the next.
        /// </summary>
        private static int _yPositionOfXAxis;
        private static Text _previousX2Label;
        private static PrimitiveCollection _symbols;
        private static int _xPositionOfYAxis;

        private static bool _lineChartHasOneValidPoint;

        public static void Format(FillSceneGraphEventArgs fillSceneGraphEventArgs, bool lineChartHasOneValidPoint)
        {
            _symbols = new PrimitiveCollection();
            _previousX2Label = new Text();
            _yPositionOfXAxis = 0;
            _xPositionOfYAxis = 0;
            _lineChartHasOneValidPoint = lineChartHasOneValidPoint;

            var sceneGraph = fillSceneGraphEventArgs.SceneGraph;
            foreach (Primitive primitive in sceneGraph)
            {
                if (primitive is PointSet)
                {
                    DrawScatterPoint(primitive as PointSet);
                }
                if (primitive is Polyline)
                {
                    DrawLinePoints(primitive as Polyline);
                }
                if (primitive is Text)
                {
                    UpdateAxisLabel(primitive as Text);
                }
            }
            // The symbols are added after the loop so that the scene graph is not changed while it
            // is being enumerated.
            sceneGraph.AddRange(_symbols.ToArray());
        }

        private static void UpdateAxisLabel(Text currentAxisLabel)
        {
            if (currentAxisLabel.Path == BorderTitleGridX)
            {
                UpdateXAxisLabel(currentAxisLabel);
            }
            if (currentAxisLabel.Path == BorderTitleGridX2)
            {
                UpdateX2AxisLabel(currentAxisLabel);
            }
            if (currentAxisLabel.Path == BorderTitleGridY)
            {
                UpdateYAxisLabel(currentAxisLabel);
            }
            if (currentAxisLabel.Path == BorderTitleGridY2)
            {
                UpdateY2AxisLabel(currentAxisLabel);
            }
        }

        private static void UpdateY2AxisLabel(Text currentAxisLabel)
        {
            if (!string.IsNullOrEmpty(currentAxisLabel.GetTextString()))
            {
                // Aligns a non-empty Y2 title with the left edge recorded from the Y title, or
                // with 0 when no Y title came earlier in this pass.
                currentAxisLabel.bounds.X = _xPositionOfYAxis;
            }
        }

        private static void UpdateYAxisLabel(Text currentAxisLabel)
        {
            // The Y title is always hidden; only its left edge is kept, for use by the Y2 title.
            currentAxisLabel.Visible = false;
            _xPositionOfYAxis = currentAxisLabel.bounds.Left;
        }

        private static void UpdateX2AxisLabel(Text currentAxisLabel)
        {
            if (!string.IsNullOrEmpty(currentAxisLabel.GetTextString()))
            {
                currentAxisLabel.bounds.Y = _yPositionOfXAxis;
                // When the labels are too close, the previous label is hidden and remains the
                // reference, so the current label stays visible and the next label is measured
                // against the hidden one.
                if (LabelsOverlap(currentAxisLabel, _previousX2Label))
                {
                    _previousX2Label.Visible = false;
                    return;
                }
                _previousX2Label = currentAxisLabel;
            }
        }

        private static void UpdateXAxisLabel(Text currentAxisLabel)
        {
            // The X title is hidden when lineChartHasOneValidPoint is true; its bottom edge is
            // recorded for the X2 labels either way.
            currentAxisLabel.Visible = !_lineChartHasOneValidPoint;
            _yPositionOfXAxis = currentAxisLabel.bounds.Bottom;
        }

        private static bool LabelsOverlap(Text text, Text previousXLabel)
        {
            // For example, a previous label at left 100 and a current one at 125 overlap because
            // 100 + 30 > 125; a current label at 130 does not overlap.
            return previousXLabel.bounds.Left + PixelWidthMaximum > text.bounds.Left;
        }

        private static void DrawLinePoints(Polyline polyline)
        {
            foreach (DataPoint point in polyline.points)
            {
                if (IsWithinBounds(polyline.Layer.OuterBound, point))
                {
                    var symbol = new Symbol(point.point, SymbolIcon.Square, SymbolIconSize.Small);
                    symbol.PE.Fill = Color.Black;
                    _symbols.Add(symbol);
                }
            }
        }

        private static void DrawScatterPoint(PointSet pointSet)
        {
            // The native scatter markers are made transparent so that only the "S" labels added
            // below are seen.
            pointSet.PE.Fill = Color.Transparent;
            pointSet.PE.Stroke = Color.Transparent;
            foreach (DataPoint point in pointSet.points)
            {
                DrawShutdownScatterPoint(pointSet, point);
            }
        }

        private static void DrawShutdownScatterPoint(PointSet pointSet, DataPoint point)
        {
            if (IsWithinBounds(pointSet.Layer.OuterBound, point))
            {
                var symbolX = new Text(
                    point.point,
                    "S",
                    new LabelStyle
                    {
                        HorizontalAlign = StringAlignment.Center,
                        VerticalAlign = StringAlignment.Center,
                        FontColor = Color.Black,
                        Font = new Font("Microsoft Sans Serif", 9, FontStyle.Bold)
                    });
                _symbols.Add(symbolX);
            }
        }

        private static bool IsWithinBounds(Rectangle outerBound, DataPoint point)
        {
            // The edges are inclusive, so a point lying exactly on the layer's outer bound still
            // gets a marker.
            return outerBound.Right >= point.point.X && outerBound.Left <= point.point.X
                   && outerBound.Bottom >= point.point.Y && outerBound.Top <= point.point.Y;
        }
    }
}
