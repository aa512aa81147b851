using System;
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    /// <summary>
    /// Builds a table of concentrations with precision (rel std dev)
    /// </summary>
    public class ConcentrationRsdTableBuilder : RsdTableBuilder
    {
        public ConcentrationRsdTableBuilder( SampleReporterDataSource dataSource, TableBuilder parentTable )
            : base(dataSource, parentTable)
        {
        }

        // the concentration relative standard dev data should
        // be accessed differently for normal analytes and 
        // internal standards
        protected virtual double GetConcentrationRSD( Sample sample, int i )
        {
            // normal analytes (or calibrator intensities)
            if ( sample.IsAnalyteInternalStandard[i] == false )
            {
                return sample.ConcentrationsRSDs[i];
            }
            else
                // internal standard where standard recovery is defined, RSD will be for raw intensities
                if ( !double.IsNaN( sample.ConcentrationsISPercentRecovery[i] ) )
            {
                // An internal standard with a defined recovery reports the RSD of its raw
                // intensities instead of its concentration.
                return sample.RawIntensitiesRSDs[i];
            }
            else
            {
                // An internal standard with no recovery gets NaN, not a concentration RSD.
                return double.NaN;
            }
        }

        // --#--------------------------
        protected override List<double> ListRowData( Sample sample )
        {
            List<double> row = new List<double>();
                // add the RSD of each concentration or intensity
            for ( int i = 0; i < sample.Concentrations.Count; i++ )
            {
                // Row length follows the sample's concentration count, with one value per analyte
                // index.
                row.Add( GetConcentrationRSD( sample, i ) );
            }
            return row;
        }
        // --#--------------------------
        protected override void AddAnalyteColumns( DataTable table, Header header )
        {
            foreach ( HeaderData headerData in header.HeaderData )
            {
                // A new Guid name keeps column names unique because DataTable rejects duplicate
                // names. The HeaderData identifies the analyte.
                ReporterDataColumn column = new ReporterDataColumn( Guid.NewGuid().ToString(), headerData );
                column.DataType = typeof( double );
                column.IsInternalStandard = headerData.IsInternalStandard;

                table.Columns.Add( column );
            }
        }

    }
}
