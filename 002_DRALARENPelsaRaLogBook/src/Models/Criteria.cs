using DRALAREN.PelsaRa.LogBook.Models.Comparers;
using DRALAREN.PelsaRa.LogBook.Models.Operators;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// One pass/fail test of an analysis result against Target. The measured value goes to Comparer
    /// first and the target second.
    /// </summary>
    public sealed class Criteria
    {
        /// <summary>
        /// Gets the target achieved.
        /// </summary>
        /// <value>
        /// The target achieved.
        /// </value>
        public bool TargetAchieved
        {
            get
            {
                // Only percentage expressions are scaled. Every other result, including
                // intensities, is compared with Target unchanged.
                var ear = AnalysisResult as ExpressionAnalysisResult;
                if (ear != null && ear.Operator.OperatorType == OperatorType.Percentage)
                {
                    // If target value is 2%, then will compared with value = 2.0, insteaded of value = 0.02
                    return Comparer.Compare(AnalysisResult.Value, Target * 100.0);
                }

                return Comparer.Compare(AnalysisResult.Value, Target);
            }
        }

        /// <summary>
        /// Gets or sets the analysis result.
        /// </summary>
        /// <value>
        /// The analysis result.
        /// </value>
        public AnalysisResult AnalysisResult { get; set; }

        /// <summary>
        /// Gets or sets the comparer.
        /// </summary>
        /// <value>
        /// The comparer.
        /// </value>
        public LogBookComparer Comparer { get; set; }

        /// <summary>
        /// Gets or sets the target.
        /// </summary>
        /// <value>
        /// The target.
        /// </value>
        public double Target { get; set; }
    }
}
