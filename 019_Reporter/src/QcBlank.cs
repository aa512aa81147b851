
namespace Reporter
{
    /// <summary>
    /// Reporter QC blank table.
    /// </summary>
    public class QcBlank : QcBlankStdSample
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="qcBlanksStdsSample"/>
        public QcBlank(QcBlanksStdsSample qcBlanksStdsSample) : base(qcBlanksStdsSample) { }

        /// <summary>
        /// Add a row to the table.
        /// </summary>
        /// <param name="sample"/>
        public override void AddRow(Sample sample)
        {
            // The row goes into this table first and then into the shared blanks, standards and
            // samples builder, unconditionally.
            base.AddRow(sample);
            QcBlanksStdsSample.AddRow(sample);
        }
    }
}
