/*
 * Holds one cell of a condition: the value for a single mode, paired with the presentation state
 * that controls how that cell is shown and selected.
 */
namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    public class ConditionModeViewModel : ViewModel
    {
        public ConditionModeViewModel(double? value, PresentationInfo presentationInfo)
        {
            Value = value;
            PresentationInfo = presentationInfo;
        }

        public double? Value
        {
            get;
            private set;
        }

        public PresentationInfo PresentationInfo
        {
            get;
            private set;
        }
    }
    
}
