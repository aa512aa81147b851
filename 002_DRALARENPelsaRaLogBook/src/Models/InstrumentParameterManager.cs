/*
 * Singleton that forwards instrument condition and mass calibration requests to an applier
 * registered through Initialize. Until an applier is set, the load methods return false and the
 * apply methods do nothing.
 */
namespace DRALAREN.PelsaRa.LogBook.Models
{
    public class InstrumentParameterManager
    {
        private static InstrumentParameterManager _instance = new InstrumentParameterManager();
        private IInstrumentParameterApplier _applier;

        public static InstrumentParameterManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Replaces any earlier applier; passing null turns every later call back into a no-op.
        /// </summary>
        public void Initialize(IInstrumentParameterApplier applier)
        {
            _applier = applier;
        }
        
        /// <summary>
        /// Short-circuits to false without an applier; otherwise returns whatever the applier
        /// reports for the file.
        /// </summary>
        public bool LoadConditionFile(string conditionFile)
        {
            return _applier != null && _applier.LoadConditionFile(conditionFile);
        }

        public bool LoadMassCalFile(string massCalFile)
        {
            return _applier != null && _applier.LoadMassCalFile(massCalFile);
        }

        public void ApplyConditionFromPerformanceCheck(PerformanceCheck performanceCheck, bool saveToFile)
        {
            if (_applier != null)
            {
                _applier.ApplyConditionFromPerformanceCheck(performanceCheck, saveToFile);
            }
        }

        public void ApplyMassCalFromPerformanceCheck(PerformanceCheck performanceCheck, bool saveToFile)
        {
            if (_applier != null)
            {
                _applier.ApplyMassCalFromPerformanceCheck(performanceCheck, saveToFile);
            }
        }
    }
}
