using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Base for one result in the analyte table. The exporter writes Value into that analyte's
    /// column.
    /// </summary>
    public abstract class AnalysisResult : NamedObject
    {
        protected AnalysisResult()
        {
            // Criterias starts empty rather than null, though the setter can replace it.
            Criterias = new List<Criteria>();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public abstract double Value { get; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public abstract string Unit { get; }

        /// <summary>
        /// Gets the criterias.
        /// </summary>
        /// <value>
        /// The criterias.
        /// </value>
        public IList<Criteria> Criterias { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets a value indicating whether [target achieved].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [target achieved]; otherwise, <c>false</c>.
        /// </value>
        public bool TargetAchieved
        {
            // True when there are no criteria, since All holds for an empty list.
            get { return Criterias.All(x => x.TargetAchieved); }
        }
    }
}
