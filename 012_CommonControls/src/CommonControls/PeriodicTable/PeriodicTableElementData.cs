/*
 * Builds and caches the element list, and packs an element's atomic number and an isotope position
 * into a single integer. Element data comes from the configured Provider on first access to
 * Elements. Each element is then given its table row, column and type from an embedded XML
 * resource. The list is loaded once and the same instance is returned afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace CommonControls.PeriodicTable
{
	public static class PeriodicTableElementDataManager
	{
		private static List<PeriodicTableElement> _elements;


		public static IPeriodicTableElementDataProvider Provider { get; set; }

		public static List<PeriodicTableElement> Elements
		{
			get
			{
				if (_elements == null)
				{
					_elements = LoadElements();
				}

				return _elements;
			}
		}


		private static List<PeriodicTableElement> LoadElements()
		{
			// Provider must be assigned before the first read of Elements.
			List<PeriodicTableElement> elements = Provider.GetElements();

			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CommonControls.PeriodicTable.Elements.xml"))
			{
				XElement doc = XElement.Load(stream);
				foreach (PeriodicTableElement element in elements)
				{
					// Single throws unless the XML has exactly one entry whose number attribute
					// matches, so every element the provider returns needs a matching entry.
					XElement e = doc.Elements().Single(x => (int)x.Attribute("number") == element.AtomicNumber);

					element.Row = (int)e.Attribute("row");
					element.Column = (int)e.Attribute("column");
					element.Type = (PeriodicTableElementType)(int)e.Attribute("type");
				}
			}

			return elements;
		}
	}

	[DebuggerDisplay("AtomicNumber = {Element.AtomicNumber}, Index = {Index}, Mass = {Mass}")]
	public class PeriodicTableIsotope
	{
		public PeriodicTableElement Element { get; set; }

		public int Index { get; set; }
		public double Mass { get; set; }
		public double Abundance { get; set; }


		//////////////////////////////////////////////////////////////////////////
		// functions

		public static void GetIsotopeIndex(int index, out int atomicNumber, out int isotopIndex)
		{
			// Reverses MakeIsotopeIndex: 393218 >> 16 gives atomic number 6, and 393218 & 0xffff
			// gives isotope index 2.
			atomicNumber = index >> 16;
			isotopIndex = index & 0xffff;
		}

		public static int MakeIsotopeIndex(int atomicNumber, int isotopIndex)
		{
			// Atomic number goes in the upper 16 bits and the isotope index in the lower 16, e.g.
			// (6 << 16) | 2 = 393218; the pair only round-trips through GetIsotopeIndex when the
			// isotope index is between 0 and 65535.
			return (atomicNumber << 16) | isotopIndex;
		}
	}
}
