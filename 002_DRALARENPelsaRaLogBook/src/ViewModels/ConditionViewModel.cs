/*
 * One condition of a performance check row: its name, unit and an array of per-mode cells, indexed
 * by mode number.
 */
using Microsoft.Practices.Prism.ViewModel;
using DRALAREN.PelsaRa.LogBook.Models;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    public class ConditionViewModel : ViewModel, INamedObject
    {
        private ConditionModeViewModel[] _modes;

        public string Name
        {
            get;
            set;
        }

        public string Unit
        {
            get;
            set;
        }
        
        public ConditionModeViewModel[] ConditionModes
        {
            get { return _modes; }

            set 
            { 
                // Only a different array reference raises change notification; editing elements of
                // the current array notifies nothing.
                if(_modes != value)
                {
                    _modes = value;
                    RaisePropertyChanged(() => ConditionModes);
                }
            }
        }
    }
}
