/*
 * Formats one calibration sample's intensity and concentration as display text for a calibration
 * data table. The constructor reads decimal-place settings once into _reporterPersistenceType, and
 * the format properties turn them into "F<n>" numeric format strings. Intensity and Concentration
 * apply them and map NaN and shutdown values to "S" or an empty cell.
 */
using System;
using Reporter.Formatting.ReporterCalibration;

namespace Reporter.ReporterCalibration.ViewModels
{
    public class CalibrationDataTableRow    
    {
        private readonly double _intensity;
        private readonly double _concentration;
        private ReporterPersistenceType _reporterPersistenceType;

        /// <summary>
        /// Each row builds its own ReporterXmlWriter and reads the settings, so changed decimal
        /// places apply only to rows created afterwards.
        /// </summary>
        public CalibrationDataTableRow(bool methodContainsInternalStandard, string sampleId, double intensity,
                                       double concentration)
        {
            SampleId = sampleId;
            _intensity = intensity;
            _concentration = concentration;
            var reporterXmlWriter = new ReporterXmlWriter();
            reporterXmlWriter.Read(out _reporterPersistenceType);
        }

        public string SampleId { get; private set; }

        public string IntensityDecimalFormat
        {
            // Turns the place count into a fixed-point format; 2 gives "F2", so 1234.567 shows as
            // "1234.57".
            get { return string.Format("F{0}", _reporterPersistenceType.NetIntensityDecimalPlaces); }
        }

        public string ConcentrationDecimalFormat
        {
            get { return string.Format("F{0}", _reporterPersistenceType.ConcentrationDecimalPlaces); }
        }

        public string Intensity
        {
            get
            {
                // NaN shows as an empty cell, a shutdown intensity as "S", and anything else is
                // formatted.
                if (!Double.IsNaN(_intensity))
                {
                    if (!HelperValueInShutdown.ValueInShutdown(_intensity))
                    {
                        return _intensity.ToString(IntensityDecimalFormat);
                    }
                    return "S";
                }
                return "";
            }
        }

        public string Concentration
        {
            get
            {
                // The concentration cell is blank when the intensity is in shutdown, even if the
                // concentration itself is a valid number.
                return !HelperValueInShutdown.ValueInShutdown(_intensity) && !Double.IsNaN(_concentration)
                           ? _concentration.ToString(ConcentrationDecimalFormat)
                           : "";
            }
        }
    }
}
