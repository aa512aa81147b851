// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Xml.Serialization;

    using CommonControls;

    using Infragistics.Controls.Charts;

    using DRALAREN.PelsaRa.Utility;

    public class Graph : PropertyChangedNotifier
    {
        /// <summary>
        /// An index of -1 marks no point, and a NaN DacValue means no current setting is known.
        /// </summary>
        public Graph()
        {
            OptimumIndex = -1;
            DacValue = double.NaN;
            DacValueIndex = -1;
            Fit = CurveFit.None;
            ShowMarkers = true;
            IsLogarithmic = false;
            GridOn = true;
            IsInteractive = true;
        }

        public CurveFit Fit { get; set; }

        public string Title { get; set; }

        public string XAxisLabel { get; set; }

        public string YAxisLabel { get; set; }

        /// <summary>
        /// NaN until set, and passed to every curve as is.
        /// </summary>
        public double Threshold
        {
            get
            {
                return _threshold;
            }

            set
            {
                _threshold = value;
            }
        }

        public int OptimumIndex { get; set; }

        public double DacValue { get; set; }

        public int DacValueIndex { get; set; }

        public bool ShowMarkers { get; set; }

        public ObservableCollection<OptimizationResultCurve> ResultCurves { get; set; }

        [XmlIgnore]
        public bool IsLogarithmic { get; set; }

        [XmlIgnore]
        public bool GridOn { get; set; }
        
        [XmlIgnore]
        public Visibility IsTitleAvailable => !string.IsNullOrEmpty(Title) ? Visibility.Visible : Visibility.Hidden;

        [System.ComponentModel.Localizable(false)]
        [XmlIgnore]
        public string FitPath => "InfragisticsFit";

        public static TrendLineType CalculateInfragisticsFit(CurveFit fit)
        {
            switch (fit)
            {
                case CurveFit.Liniar:
                    return TrendLineType.LinearFit;
                case CurveFit.QuarticFit:
                    return TrendLineType.QuarticFit;
                // Any other fit, including None, draws no trend line.
                default:
                    return TrendLineType.None;
            }
        }

        [XmlIgnore]
        public TrendLineType InfragisticsFit => CalculateInfragisticsFit(Fit);

        /// <summary>
        /// A connecting line is drawn only when there is no fit. With a fit, a thickness of 0 hides
        /// it.
        /// </summary>
        public static double CalculateLineThickness(CurveFit fit)
        {
            switch (fit)
            {
                case CurveFit.None:
                    return 1;
                default:
                    return 0;
            }
        }

        [XmlIgnore]
        public double LineThickness => CalculateLineThickness(Fit);

        [XmlIgnore]
        public Visibility IsLegendVisible
        {
            get
            {
                // The legend appears only for two or more curves. ResultCurves must not be null.
                return ResultCurves.Count > 1
                    ? Visibility.Visible
                    : Visibility.Hidden;
            }
        }

        /// <summary>
        /// A single curve is always CadetBlue. With several curves, each title keeps one colour in
        /// a static map, so an analyte has the same colour on every graph.
        /// </summary>
        public void PropagateToCurves()
        {

            int palleteIndex = 0;

            foreach (var curve in ResultCurves)
            {
                

                Brush brush = Brushes.CadetBlue;
                if (ResultCurves.Count > 1)
                {
                    // Curves that share a title share a brush.
                    if (!analyteBrushMap.TryGetValue(curve.Title, out brush))
                    {
                        brush = 
                            ChartPalette
                            .SolidColorBrushes
                            .FirstOrDefault(x => !analyteBrushMap.ContainsValue(x)); // see if any of the colors in the pallete aren't already set in the dictionary

                        if (brush != null)
                        {
                            // add it so future calls are consistent
                            analyteBrushMap.Add(curve.Title, brush);
                        }
                        else // could NOT find one that's not already set, so we'll just go with a valid color from the pallete
                        {
                            // Once every palette colour is mapped, picks one not yet used by a
                            // curve on this graph. Unpropagated curves may still hold brushes from
                            // an earlier call.
                            brush =
                                ChartPalette
                                .SolidColorBrushes
                                .FirstOrDefault(x => !ResultCurves.Any(c => c.CurveBrush == x)); // see if any of the colors in the pallete aren't already used

                            if (brush == null) 
                            {
                                // simply go with one in the pallette
                                palleteIndex = GetValidPalleteIndex(palleteIndex, ChartPalette.SolidColorBrushes.Count);

                                brush = ChartPalette.SolidColorBrushes[palleteIndex++];
                            }
                        }
                    }
                }
                curve.PropagateToCurves(Fit, brush, ShowMarkers, OptimumIndex, DacValueIndex, Threshold);
            }
        }

        static int GetValidPalleteIndex(int curveIndex, int numBrushes)
        {
            // Throws DivideByZeroException if the palette is empty.
            return curveIndex % numBrushes;            
        }

        // map the analyte to a brush so it remains consistent all the time
        static Dictionary<string, Brush> analyteBrushMap = new Dictionary<string, Brush>();

        /// <summary>
        /// This indicates whether the end user can click a data marker on the graph
        /// and have the DAC value be set accordingly.
        /// </summary>
        public bool IsInteractive;

        private double _threshold = double.NaN;
    }
}
