/*
 * Holds a dual detector calibration as header fields plus per-analyte items, with CompareTo used
 * as an equality test that returns 0 or -1. The header comparison uses only Points and the item
 * list, which ConfigComparer sorts in place.
 */
using System;
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.ElanServices.Optimization
{
    public class DualDetectorCalData : IComparable
    {
        public DualDetectorCalData()
        {
            this.Items = new List<DualDetectorCalItem>();
        }
        public string DataSetPathName { get; set; }
        public string SampleFileName { get; set; }
        public string Date { get; set; }
        public int Points { get; set; }
        public List<DualDetectorCalItem> Items { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as DualDetectorCalData;
            // DataSetPathName, SampleFileName and Date are not compared, so two calibrations from
            // different files with the same points and items are equal.
            if (this.Points == item.Points && ConfigComparer<DualDetectorCalItem>.Compare(this.Items, item.Items) == 0)
            {
                return 0;
            }
            return -1;

        }
    }

    public class DualDetectorCalItem : IComparable
    {
        public string Analyte { get; set; }
        public double Mass { get; set; }
        public int Points { get; set; }
        public double Coefficient { get; set; }
        public double Gain { get; set; }
        public double NMax { get; set; }
        public double ConversionFactor { get; set; }
        
        public int CompareTo(object obj)
        {
            var item = obj as DualDetectorCalItem;
            // Fields are compared with exact equality, and NMax is not part of the check.
            if (this.Analyte == item.Analyte &&
                this.Mass == item.Mass &&
                this.Points == item.Points &&
                this.Coefficient == item.Coefficient &&
                this.Gain == item.Gain &&
                this.ConversionFactor == item.ConversionFactor)
            {
                return 0;
            }
            return -1;   
        }
    }
}
