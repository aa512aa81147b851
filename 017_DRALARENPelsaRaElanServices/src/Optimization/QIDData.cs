/*
 * Models QID results as two data sets, one in StdDrcData and one in KedData, each with fit
 * statistics and per-analyte items. Comparison cascades from QIDData through QIDDataData to
 * QIDItem, and every level returns only 0 for equal or -1 otherwise.
 */
using System;
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.ElanServices.Optimization
{
    public class QIDData : IComparable
    {
        public QIDData()
        {
            // Both sets are created here so that CompareTo, which calls into them directly, has
            // objects to compare.
            StdDrcData = new QIDDataData();
            KedData = new QIDDataData();
        }

        public QIDDataData StdDrcData { get; set; }
        public QIDDataData KedData { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as QIDData;
            if (this.StdDrcData.CompareTo(item.StdDrcData) == 0 &&
                this.KedData.CompareTo(item.KedData) == 0)
            {
                return 0;
            }
            return -1;
        }
    }

    public class QIDDataData : IComparable
    {
        public QIDDataData()
        {
            this.Items = new List<QIDItem>();
        }
        public string DataSetPathName { get; set; }
        public string SampleFileName { get; set; }
        public string Date { get; set; }
        public int PointsAcquired { get; set; }
        public double CorrelationCoefficient { get; set; }
        public double Intercept { get; set; }
        public List<QIDItem> Items { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as QIDDataData;
            // Fit statistics use exact double equality. DataSetPathName, SampleFileName and Date
            // are ignored, and ConfigComparer sorts the item list in place.
            if (this.PointsAcquired == item.PointsAcquired &&
                this.CorrelationCoefficient == item.CorrelationCoefficient &&
                this.Intercept == item.Intercept &&
                ConfigComparer<QIDItem>.Compare(this.Items, item.Items) == 0)
            {
                return 0;
            }
            return -1;
        }
    }

    public class QIDItem : IComparable
    {
        public string Analyte { get; set; }
        public double Mass { get; set; }
        public int Points { get; set; }
        public double Value { get; set; }
        public double MaxIntensity { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as QIDItem;
            // All five fields must match exactly; for example, Mass 24.0 against 23.99 makes the
            // items differ.
            if (this.Analyte == item.Analyte &&
                this.Mass == item.Mass &&
                this.Points == item.Points &&
                this.Value == item.Value &&
                this.MaxIntensity == item.MaxIntensity)
            {
                return 0;
            }

            return -1;
        }
    }
}
