/*
 * Holds one set of tuning settings plus its rows, and compares two sets by their rows only.
 * CompareTo sorts both row lists by Analyte and then matches Analyte, MassCalDacValue and
 * MassCalDacValuePrev pair by pair. Header values such as CurrentResolution never affect the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.ElanServices.Calibration
{
    public class TuningDataData : IComparable
    {
        public TuningDataData()
        {
            // Rows starts empty and its setter is private, so callers fill this list rather than
            // replace it.
            Rows = new List<TuningRowData>();
        }

        public int CurrentResolution
        {
            get;
            set;
        }

        public int TuningProcess
        {
            get;
            set;
        }

        public double PeakScanWidth
        {
            get;
            set;
        }

        public double PeakDisplayWidth
        {
            get;
            set;
        }

        public double PeakHeightPercent
        {
            get;
            set;
        }

        public IList<TuningRowData> Rows
        {
            get;
            private set;
        }

        public int CompareTo(object obj)
        {
            TuningDataData other = obj as TuningDataData;
            if((this == null && other == null) || (Rows == null && other.Rows == null) ||
               (Rows.Count == 0 && other.Rows.Count == 0))
            {
                return 0;
            }
            // CompareTo never returns a positive value: any mismatch gives -1, so it works as an
            // equality test, not an ordering.
            if(Rows.Count != other.Rows.Count)
            {
                return -1;
            }

            // Sorting first makes row order irrelevant: rows Fe, Mg against Mg, Fe with matching
            // DAC values still give 0.
            IList<TuningRowData> rows = Rows.OrderBy(x => x.Analyte).ToList();
            IList<TuningRowData> otherRows = other.Rows.OrderBy(x => x.Analyte).ToList();
            for (int i = 0; i < rows.Count; i++)
            {
                TuningRowData row = rows[i];
                TuningRowData otherRow = otherRows[i];
                if(row.Analyte != otherRow.Analyte ||
                    row.MassCalDacValue != otherRow.MassCalDacValue ||
                    row.MassCalDacValuePrev != otherRow.MassCalDacValuePrev)
                {
                    return -1;
                }
            }

            return 0;
        }
    }
}
