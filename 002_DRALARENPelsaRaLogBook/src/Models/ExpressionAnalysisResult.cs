using DRALAREN.PelsaRa.LogBook.Models.Operators;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Combines the intensities of two analytes with an operator. Value is recomputed on every
    /// read.
    /// </summary>
    public sealed class ExpressionAnalysisResult : AnalysisResult
    {
        /// <summary>
        /// Gets or sets the left analyte.
        /// </summary>
        /// <value>
        /// The left analyte.
        /// </value>
        public Analyte LeftAnalyte { get; set; }

        /// <summary>
        /// Gets or sets the right analyte.
        /// </summary>
        /// <value>
        /// The right analyte.
        /// </value>
        public Analyte RightAnalyte { get; set; }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        /// <value>
        /// The operator.
        /// </value>
        public LogBookOperator Operator { get; set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override double Value
        {
            get { return Operator.Calculate(LeftAnalyte.Intensity, RightAnalyte.Intensity); }
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public override string Unit
        {
            get
            {
                // Add and Subtract keep the left analyte's unit, Divide is unitless, and Multiply
                // appends 2, so "cps" becomes "cps2". Percentage gives "%".
                switch (Operator.OperatorType)
                {
                    case OperatorType.Add:
                    case OperatorType.Subtract:
                        return LeftAnalyte.Unit;
                    case OperatorType.Divide:
                        return string.Empty;
                    case OperatorType.Multiply:
                        return LeftAnalyte.Unit + "2";
                    case OperatorType.Percentage:
                        return "%";
                }

                // Any other operator type has no unit and yields null.
                return null;
            }
        }
    }
}
