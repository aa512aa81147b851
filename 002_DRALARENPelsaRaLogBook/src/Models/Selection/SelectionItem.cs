/*
 * Observable selection entry joining a filter and a value chooser: Values asks the chooser for
 * values from the filter's available performance checks, recomputing on each read. Display data
 * such as title, unit, brush, column and tag ride along, and the brush is mirrored as a
 * System.Drawing color. Values raises no change notice by itself; callers invoke
 * RaiseValuesChanged when the checks change.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Practices.Prism.ViewModel;
using DRALAREN.PelsaRa.LogBook.ViewModels;

namespace DRALAREN.PelsaRa.LogBook.Models.Selection
{
    public class SelectionItem : NotificationObject
    {
        #region Fields

        private System.Windows.Media.Brush _brush;
        private System.Drawing.Color _brushColor;

        #endregion

        #region Properties

        public string Unit { get; set; }

        public System.Windows.Media.Brush Brush
        {
            get { return _brush; }
            set
            {
                _brush = value;
                // Reset first so a non-solid brush, or null, leaves BrushColor as Color.Empty.
                BrushColor = System.Drawing.Color.Empty;

                if (_brush is System.Windows.Media.SolidColorBrush)
                {
                    var color = ((System.Windows.Media.SolidColorBrush)_brush).Color;
                    // Copies alpha and the RGB channels one to one, e.g. an opaque red brush
                    // becomes ARGB 255, 255, 0, 0.
                    BrushColor = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                }
            }
        }

        public Color BrushColor
        {
            get { return _brushColor; }
            private set { _brushColor = value; }
        }

        public string Title { get; set; }

        public GridColumnDefinition Column { get; set; }

        public object Tag { get; set; }

        public IPerformanceCheckFilter Filter { get; private set; }

        public IPerformanceCheckValueChooser ValueChooser { get; private set; }

        public IEnumerable<object> Values
        {
            get
            {
                return ValueChooser.GetValues(Filter.AvailablePerformanceChecks);
            }
        }
        public void RaiseValuesChanged()
        {
            RaisePropertyChanged(() => Values);
        }
        #endregion

        #region Constructors and Destructor

        public SelectionItem(IPerformanceCheckFilter filter, IPerformanceCheckValueChooser valueChooser)
        {
            Filter = filter;
            ValueChooser = valueChooser;
        }
        #endregion
    }
}
