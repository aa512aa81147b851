/*
 * Hosts the SmartTune results: a combo box of optimizations, a scrollable result view, a summary
 * text and tabs. SetOptimizations must run first, because it creates the view model that every
 * other public method and the combo handler dereference. Choosing an optimization in the combo box
 * loads the data and passes that optimization's result to the scrollable view. SetDacValue,
 * RefreshCurrentOptimization and ClearCurrentOptimization re-select the current optimization. A
 * DAC value routed up from the chart is passed to subscribers of OnSetDacValueToInstrument
 * together with the current optimization. PrintAll prints every result that has a dataset
 * timestamp as one report.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DRALAREN.PelsaRa.Views;
using Infragistics.Windows.Reporting;
using DRALAREN.PelsaRa.ViewModels;

namespace DRALAREN.PelsaRa
{
  public partial class SmartTuneResultsView
  {
    public delegate void SetDacValueToInstrument(SmartTuneResults.Optimization optimization, double dacValue);
    /// <summary>
    /// Raised with the current optimization and the DAC value from the chart's routed event; it is
    /// not raised when nothing subscribes.
    /// </summary>
    public event SetDacValueToInstrument OnSetDacValueToInstrument;

    private CurrentOptimizationViewModel OptimizationViewModel = null;
    /// <summary>
    /// Set by ClearCurrentOptimization and reset by RefreshCurrentOptimization; while it is set,
    /// every successful data load clears this optimization again.
    /// </summary>
    private SmartTuneResults.Optimization ongoingOptimization = null;

    /// <summary>
    /// Store results in this class to get them available for plot etc. immediately.
    /// Store an entered DAC value in the SmartTuneResult object (if any) and in this object.
    /// </summary>
    /// <param name="optimization"></param>
    /// <param name="dacValue"></param>
    public void SetDacValue(SmartTuneResults.Optimization optimization, double dacValue)
    {
      StoreDacValue(optimization, dacValue);

      // Refresh current optimization? THIS IS TO CIRCUMVENT BUG IN BINDING OF SCROLLABLE RESULTS VIEW
      if (Equals(optimization, OptimizationViewModel.CurrentOptimization))
      {
        SetCurrentOptimization(optimization);
      }
    }

    public void StoreDacValue(SmartTuneResults.Optimization optimization, double dacValue)
    {
      OptimizationViewModel.SetDacValue(optimization, dacValue);
    }

    public SmartTuneResultsView()
    {
      InitializeComponent();
      // Catches the chart's routed event from any child element, so the chart does not need a
      // reference to this view.
      AddHandler(SmartTuneChart.SendDacValueToInstrumentEvent, new RoutedEventHandler(SendDacValueToInstrument));
    }

    public void SetOptimizations(bool isUCT, Collection<SmartTuneResults.OptimizationWithName> optimizations)
    {
      OptimizationViewModel = new CurrentOptimizationViewModel(optimizations);
      comboBoxOptimizations.DataContext = OptimizationViewModel;
      SetOptimizationResultsDataContext();
      // Select optimization result, view update
      SetCurrentOptimization(isUCT ? OptimizationViewModel.GetGasIndependentOptimizationFromId(SmartTuneResults.OptimizationNames.SZ_BASIC_AUTOLENS)
                                  : OptimizationViewModel.GetGasIndependentOptimizationFromId(SmartTuneResults.OptimizationNames.SZ_AC_ROD_OFFSET));
    }

    private void SetOptimizationResultsDataContext()
    {
      var optimization = (SmartTuneResults.OptimizationWithName)comboBoxOptimizations.SelectedItem;
      scrollableOptimizationResultView.SetDataContext(OptimizationViewModel.GetResult(optimization));
    }

    public void SetCurrentOptimization(SmartTuneResults.Optimization optimization)
    {
      // Setting null first means the second call always changes the value, so the view model
      // registers a change even when the same optimization is set again.
      OptimizationViewModel.SetCurrentOptimization(null);
      OptimizationViewModel.SetCurrentOptimization(optimization);
    }

    public void RefreshCurrentOptimization(SmartTuneResults.Optimization optimization)
    {
      // Reset before the comparison, so it is cleared even when the optimization is null or not
      // the current one.
      ongoingOptimization = null; // important to allow updating
      if (optimization != null && Equals(optimization, OptimizationViewModel.CurrentOptimization))
      {
        SetCurrentOptimization(optimization);
      }
    }

    public void ClearCurrentOptimization(SmartTuneResults.Optimization optimization)
    {
      ongoingOptimization = optimization;
      OptimizationViewModel.ClearOptimization(optimization);
      if (Equals(optimization, OptimizationViewModel.CurrentOptimization))
      {
        SetCurrentOptimization(optimization);
      }
    }

    public string GetStatus(SmartTuneResults.Optimization optimization)
    {
      return OptimizationViewModel.GetStatus(optimization);
    }

    /// <summary>
    /// Set plot log-lin plot and grid state
    /// </summary>
    private void comboBoxOptimizations_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // If loading fails, a message box is shown and the data context, scale and grid keep their
      // state.
      if (!LoadOptimizationResultsData()) return;
      SetOptimizationResultsDataContext();
      // Setting IsChecked does not raise Click, so linScale_Click and gridOn_Click do not run
      // here; only the radio states are reset.
      linScale.IsChecked = true;
      gridOn.IsChecked = true;
    }

    private bool LoadOptimizationResultsData()
    {
      var msg = "";
      if (!OptimizationViewModel.LoadOptimizationResultsData(ref msg))
      {
        MessageBox.Show(msg);
        return false;
      }
      // Clears the recorded optimization again after each successful load, until
      // RefreshCurrentOptimization resets the field.
      if (ongoingOptimization != null) OptimizationViewModel.ClearOptimization(ongoingOptimization);
      return true;
    }

    private void OnPrint(object sender, RoutedEventArgs e)
    {
      scrollableOptimizationResultView.Print();
    }

    private void SendDacValueToInstrument(object sender, RoutedEventArgs eventArgs)
    {
      if (OptimizationViewModel == null) return;
      var optimization = OptimizationViewModel.CurrentOptimization;
      if (optimization == null) return;
      // The chart places the DAC value in OriginalSource; unboxing fails with InvalidCastException
      // unless it is a boxed double.
      if (OnSetDacValueToInstrument != null) OnSetDacValueToInstrument(optimization, (double)eventArgs.OriginalSource);
    }

    private void linScale_Click(object sender, RoutedEventArgs e)
    {
      SetYAxisLogarithmicScale(false);
    }

    private void logScale_Click(object sender, RoutedEventArgs e)
    {
      SetYAxisLogarithmicScale(true);
    }

    private void gridOn_Click(object sender, RoutedEventArgs e)
    {
      SetGrid(true);
    }

    private void gridOff_Click(object sender, RoutedEventArgs e)
    {
      SetGrid(false);
    }

    private void SetYAxisLogarithmicScale(bool isLogarithmic)
    {
      // Guards the case where the named element is not yet assigned.
      if (scrollableOptimizationResultView == null) return;
      scrollableOptimizationResultView.SetYAxisLogarithmicScale(isLogarithmic);
    }

    private void SetGrid(bool isOn)
    {
      if (scrollableOptimizationResultView == null) return;
      scrollableOptimizationResultView.SetGrid(isOn);
    }

    public void SetSummary(string summary)
    {
      summaryText.Text = summary;
    }

    public string GetSummary()
    {
      return summaryText.Text;
    }

    public void ShowHeader(bool show)
    {
      SmartTuneResultPanelLabel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
      WhiteSeparator.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
    }

    public void SelectSummaryTab()
    {
      // Index 0 is the summary tab and index 1 the optimization details tab.
      TabControl.SelectedIndex = 0;
    }
    
    public void SelectOptimizationDetailsTab()
    {
      TabControl.SelectedIndex = 1;
    }
    
    private void PrintAll(object sender, RoutedEventArgs e)
    {
      Cursor = Cursors.Wait;
      var report = new Report();
      foreach (var optimization in OptimizationViewModel.OptimizationList)
      {
        var optimizationResult = OptimizationViewModel.GetResult(optimization);
        // Results without a dataset timestamp are skipped, so optimizations that were never run
        // are not printed.
        if (!string.IsNullOrEmpty(optimizationResult.DatasetFileTimestamp))
        {
          // A new view is built for each result, so the on-screen view and its data context stay
          // unchanged.
          var optimizationResultView = new OptimizationResultView();
          optimizationResultView.SetDataContext(optimizationResult);
          report.Sections.Add(new EmbeddedVisualReportSection(optimizationResultView));
        }
      }
      report.ReportSettings.HorizontalPaginationMode = HorizontalPaginationMode.Mosaic;
      progressInfo.Report = report;
      // If no result qualifies, the progress popup is not opened and nothing is printed.
      if (report.Sections.Count > 0)
      {
        // The popup is open only while the Print call runs, then closed.
        popupProgress.IsOpen = true;
        report.Print(false, true);
        popupProgress.IsOpen = false;
      }
      Cursor = null;
    }
  }
}
