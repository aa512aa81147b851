/*
 * Describes one analyte in a dataset and builds its display label from name, rounded mass, profile
 * and unit; DeepCopy produces a separate instance.
 */
using System;
using CommonControls;

namespace DRALAREN.PelsaRa.ElanServices.Dataset
{
    public class DatasetAnalyteData
    {
        public string Name
        {
            get;
            set;
        }
        public double Concentration
        {
            get;
            set;
        }
        public double Mass
        {
            get;
            set;
        }
        public string AcqEnvProfileName
        {
            get;
            set;
        }
        public string SampleUnit
        {
            get;
            set;
        }
        public string AnalyteName
        {
            get
            {
                // Example: Name "Pb", profile "Std" and unit "ppb" give "Pb <rounded mass> Std", a
                // line break, then "(ppb)"; null parts become empty text.
                return Name + " " + RounderToPointFive.Round(Mass) + " " + AcqEnvProfileName + Environment.NewLine + "(" + SampleUnit + ")";
            }
        }
        /// <summary>
        /// Returns null for null input; AnalyteName needs no copying because it is computed from
        /// the five copied values.
        /// </summary>
        public static DatasetAnalyteData DeepCopy(DatasetAnalyteData newdata)
        {
            if (newdata == null)
            {
                return null;
            }
            return new DatasetAnalyteData() { 
                Name = newdata.Name, 
                Concentration = newdata.Concentration, 
                Mass = newdata.Mass, 
                AcqEnvProfileName = newdata.AcqEnvProfileName, 
                SampleUnit = newdata.SampleUnit
            };

        }
    }
}
