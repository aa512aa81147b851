/*
 * Builds a DataSet whose first table, Root, has a TableId column and one row holding a Guid. The
 * Guid is static and created once per process, so every instance carries the same value.
 */
namespace Reporter
{
    using System;
    using System.Xml.Serialization;

    public class SampleReporterDataSource : System.Data.DataSet
    {
        public static readonly string Root = "Root";
        public static readonly string TableIdColumn = "TableId";     
        public static readonly Guid TableId = Guid.NewGuid(); 

        public SampleReporterDataSource()
            :base()
        {
            this.Tables.Add(Root);

            this.Tables[0].Columns.Add (new ReporterDataColumn(TableIdColumn, null));
             
            // Put in the TableId
            this.Tables[0].Rows.Add(new object [] { TableId }); 
        }
    }
}
