/*
 * Holds one chemical element's data for the periodic table: identity, isotopes, category and grid
 * position.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace CommonControls.PeriodicTable
{
	[DebuggerDisplay("AtomicNumber = {AtomicNumber}, Symbol = {Symbol}")]
	public class PeriodicTableElement
	{
		public string Symbol { get; set; }
		public string Name { get; set; }
		public int AtomicNumber { get; set; }
		public List<PeriodicTableIsotope> Isotopes { get; set; }
        /// <summary>
        /// Weighted by percent abundance; e.g. masses 10 and 11 at 20 and 80 give (200+880)/100 =
        /// 10.8.
        /// </summary>
        public double Mass { get { return (Isotopes.Sum(x => x.Mass * x.Abundance)/100.0); } }
        public PeriodicTableElementType Type { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
	}
}
