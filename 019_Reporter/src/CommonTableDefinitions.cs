namespace Reporter {

    /// <summary>
    /// Definitions of the columns that are common to all the tables (sample, concentrations and targets) of the Samples
    /// level of the reporter control.
    /// 
    /// These are used by the Excel export, so that the column numbers don't need to be
    /// tied to the display grid column numbers.
    /// </summary>
    public class CommonTableDefinitions {
        /// <summary>
        /// The row index column name is a single space, not an empty string, so that the column
        /// still has a name.
        /// </summary>
        public static readonly string RowIndexNumberColumnName = " ";
        public static readonly string SampleTypeColumnName = "R";

        /// <summary>
        /// Unit separators are used to spot unit suffixes in header captions, so they must match
        /// how the captions are built.
        /// </summary>
        public static string UnitSeparatorLeft {
            get {
                return "(";
            }
        }

        public static string UnitSeparatorRight {
            get {
                return ")";
            }
        }
    }
}
