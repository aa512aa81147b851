/*
 * Keeps the list of named optimizations a view picks from, the one currently chosen, and the smart
 * tune results read from SmartTuneResults.xml in the program directory. Every result method reads
 * or changes the one private results store, so GetResult and GetStatus see file data only after
 * LoadOptimizationResultsData has succeeded. Setting CurrentOptimization raises PropertyChanged
 * for bound views, whether it is set directly or from a plain Optimization through
 * SetCurrentOptimization.
 */
namespace DRALAREN.PelsaRa.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;

    using CommonControls;
    using CommonControls.XmlSerialization;

    using SmartTuneResults;

    public class CurrentOptimizationViewModel : INotifyPropertyChanged
    {
        private readonly OptimizationResultsData _optimizationResultsData = new OptimizationResultsData();

        private OptimizationWithName _currentOptimization;

        /// <summary>
        /// Copies the entries into a new observable list. The entry objects are shared with the
        /// caller, but later adds or removes on the given collection don't reach this list.
        /// </summary>
        public CurrentOptimizationViewModel(Collection<OptimizationWithName> optimizations)
        {
            OptimizationList = new ObservableCollection<OptimizationWithName>();
            foreach (var optimization in optimizations)
            {
                OptimizationList.Add(optimization);
            }
        }

        protected delegate void PropertyChangedDelegate(object sender, string propertyName);

        public ObservableCollection<OptimizationWithName> OptimizationList { get; set; }

        [Localizable(false)]
        public OptimizationWithName CurrentOptimization
        {
            get
            {
                return _currentOptimization;
            }

            set
            {
                _currentOptimization = value;
                // Raised on every set, even when the same item is assigned again.
                OnPropertyChanged("CurrentOptimization");
            }
        }

        public void SetCurrentOptimization(Optimization optimization)
        {
            // Gets null when no listed entry equals the optimization, which clears the selection.
            CurrentOptimization = FromOptimization(optimization);
        }

        /// <summary>
        ///  The event signals to all subscribed views that a property of the view model has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public void SetDacValue(Optimization optimization, double dacValue)
        {
            _optimizationResultsData.SetDacValue(optimization, dacValue);
        }

        public bool LoadOptimizationResultsData(ref string errorMessage)
        {
            try
            {
                // A null from deserialization becomes a new empty store, so the current results
                // are then replaced with that empty store's Results.
                var dataFromFile = (OptimizationResultsData)XmlSerialization.Deserialize(Path.Combine(PelsaraRegistry.GetProgramDirectory(), "SmartTuneResults.xml"), typeof(OptimizationResultsData)) ?? new OptimizationResultsData();

                _optimizationResultsData.Results = dataFromFile.Results;
            }
            catch (Exception ex)
            {
                // A read or parse failure leaves the previously loaded results untouched and hands
                // the message back through the ref argument.
                errorMessage = ex.Message;
                return false;
            }

            return true;
        }

        public OptimizationResult GetResult(OptimizationWithName optimization)
        {
            if (optimization == null)
            {
                return new OptimizationResult();
            }

            OptimizationResult result;
            // A missing key leaves result null. Both that case and a null argument give a new
            // empty result rather than null.
            _optimizationResultsData.ToDictionary.TryGetValue(optimization, out result);
            if (result == null)
            {
                return new OptimizationResult();
            }

            // Pushes the fit, brush, markers and the optimum and DAC points down to each graph's
            // curves so the charts can draw them.
            result.PropagateToCurves();
            return result;
        }

        public void ClearOptimization(Optimization optimization)
        {
            _optimizationResultsData.ClearOptimization(optimization);
        }

        public string GetStatus(Optimization optimization)
        {
            return _optimizationResultsData.GetStatus(optimization);
        }

        public OptimizationWithName FromOptimization(Optimization optimization)
        {
            // Uses Optimization's equality, which ignores Name, so a plain Optimization finds its
            // named entry. Returns null when none matches.
            return OptimizationList.FirstOrDefault(optimizationWithName => Equals(optimizationWithName, optimization));
        }

        public Optimization GetGasIndependentOptimizationFromId(OptimizationNames id)
        {
            // Takes the first entry with this Id whatever its GasDac, or null when no entry has
            // it.
            return OptimizationList.FirstOrDefault(optimizationWithName => optimizationWithName.Id == id);
        }
    }
}
