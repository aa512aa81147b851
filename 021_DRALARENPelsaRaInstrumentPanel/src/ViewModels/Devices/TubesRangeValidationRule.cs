/*
 * Checks text typed as a tube number against the range of tube numbers the autosampler controller
 * currently lists. Min and Max are read from the controller on every validation, so the allowed
 * range follows whatever tubes the controller holds at that moment, and both fall back to 0 when
 * it lists none.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;


namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    public class TubesRangeValidationRule : ValidationRule
    {
        public int Min
        {
            get
            {
                IAutoSamplerController controller = DeviceManager.Instance.AutoSamplerControler;
                // Min over an empty sequence of ints throws, so an empty tube list yields 0 here
                // and in Max.
                if (!controller.Tubes.Any())
                {
                    return 0;
                }

                return controller.Tubes.Min(x => x.Number);
            }
        }

        public int Max
        {
            get
            {
                IAutoSamplerController controller = DeviceManager.Instance.AutoSamplerControler;
                if (!controller.Tubes.Any())
                {
                    return 0;
                }

                return controller.Tubes.Max(x => x.Number);
            }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Both bounds are read once so the check and the error message use the same numbers.
            int min = Min;
            int max = Max;
            int tubeNumber = 0;
            try
            {
                // Empty text skips parsing and is checked as tube 0, which passes only when the
                // range includes 0, as when no tubes are listed. A null or non-string value throws
                // inside the try and is reported as a parse failure.
                if (((string)value).Length > 0)
                {
                    tubeNumber = int.Parse((string)value);
                }
            }
            catch (Exception)
            {
                Trace.WriteLine("TubesRangeValidationRule - Validation error - parsing");
                return new ValidationResult(false, string.Format(Resources.TextViewAutoSamplerAutoSamplerIndexRangeErrorMsg, min, max));
            }

            // Check that value entered is a valid number between Min and Max
            if (tubeNumber < min || tubeNumber > max)
            {
                // Example: with tubes numbered 1 to 60, "61" fails here and "abc" fails at
                // parsing, and both show the message formatted with 1 and 60.
                Trace.WriteLine("TubesRangeValidationRule - Validation error - range");
                return new ValidationResult(false, string.Format(Resources.TextViewAutoSamplerAutoSamplerIndexRangeErrorMsg, min, max));
            }

            Trace.WriteLine("TubesRangeValidationRule - Validation - success");
            return ValidationResult.ValidResult;
        }
    }
}
