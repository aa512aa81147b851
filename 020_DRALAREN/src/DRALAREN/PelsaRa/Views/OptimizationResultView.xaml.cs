/*
 * Displays one SmartTune optimization result through its DataContext and prints it as an
 * Infragistics report. SetYAxisLogarithmicScale and SetGrid change the result object, then detach
 * and reattach it so the bindings read it again. BoolToBrushStrokeConverter turns a bool into a
 * visible or transparent stroke brush for the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Infragistics.Windows.Reporting;

namespace DRALAREN.PelsaRa.Views
{
	public partial class OptimizationResultView : UserControl
	{
    public SmartTuneResults.OptimizationResult Result { get; set; }

    public OptimizationResultView()
    {
      InitializeComponent();
    }

    public void SetDataContext(SmartTuneResults.OptimizationResult dataContext)
    {
      // A null result leaves the current DataContext in place.
      if (dataContext == null) return;
      Workaround(dataContext);
      DataContext = dataContext;
    }

    private static void Workaround(SmartTuneResults.OptimizationResult dataContext)
    {
      // For detached OptimizationResultView some empty 3D coordinates had to be added for SmartTune Select view to show more than 1 graphic item (no idea - a bug)
      if (0 < dataContext.XYData.Count) return;
      dataContext.XYData.Add(new SmartTuneResults.Point3D());
      dataContext.XYData.Add(new SmartTuneResults.Point3D());
      dataContext.XYData.Add(new SmartTuneResults.Point3D());
    }

    public void Print()
    {
      // The timestamp field is bound from the result, so an empty text means no result data is
      // loaded.
      if (string.IsNullOrEmpty(datasetFileTimestamp.Text)) return; // Prevent printing before results are calculated
      var report = new Report();
      // The control itself is embedded as the report section, printed as currently shown.
      report.Sections.Add(new EmbeddedVisualReportSection(this));
      report.ReportSettings.HorizontalPaginationMode = HorizontalPaginationMode.Mosaic;
      report.Print();
    }

    public void SetYAxisLogarithmicScale(bool isLogarithmic)
    {
      // The cast accepts a null DataContext, which the next line handles; any other non-result
      // type throws.
      var dataContext = (SmartTuneResults.OptimizationResult)DataContext;
      if (dataContext == null) return;
      // Setting null and then the same object back makes every binding read the changed scale from
      // the result.
      DataContext = null;
      dataContext.SetYAxisLogarithmicScale(isLogarithmic);
      DataContext = dataContext;
    }

    public void SetGrid(bool isOn)
    {
      var dataContext = (SmartTuneResults.OptimizationResult)DataContext;
      if (dataContext == null) return;
      // Same detach and reattach as the scale change, here for the grid setting.
      DataContext = null;
      dataContext.SetGrid(isOn);
      DataContext = dataContext;
    }
  }

  public class BoolToBrushStrokeConverter : IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter,
                          System.Globalization.CultureInfo culture)
    {
      // True gives a DimGray stroke and false a transparent one; a null or non-bool value throws
      // on unboxing.
      if (!(bool)value) return new SolidColorBrush(Colors.Transparent);
      return new SolidColorBrush(Colors.DimGray);
    }

    public object ConvertBack(object value, System.Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
    {
      // Always returns null, so the converter is only useful for one-way bindings.
      return null;
    }
  }
}
