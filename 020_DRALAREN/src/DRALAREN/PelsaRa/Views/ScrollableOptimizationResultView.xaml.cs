/*
 * Passes printing, data context, y-axis scale and grid calls straight through to the inner
 * optimizationResultView element, which does all the work.
 */
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.Views
{
	public partial class ScrollableOptimizationResultView : UserControl
	{
		public ScrollableOptimizationResultView()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		public void Print()
		{
			// Nothing is printed while the inner view's dataset timestamp is empty.
			optimizationResultView.Print();
		}

    public void SetDataContext(SmartTuneResults.OptimizationResult dataContext)
    {
      optimizationResultView.SetDataContext(dataContext);
    }

    public void SetYAxisLogarithmicScale(bool isLogarithmic)
    {
      optimizationResultView.SetYAxisLogarithmicScale(isLogarithmic);
    }

    public void SetGrid(bool isOn)
    {
      optimizationResultView.SetGrid(isOn);
    }
  }
}
