/*
 * Sort orders for ISortData items such as analyte columns. Three orderings are computed in C#: by
 * original position, by analyte name then mass, and by mass then name. The mode ordering is
 * decided entirely by a native library function, which is given the acquisition-environment and
 * RF-power order strings, gas names and flows, mode and mass of both items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Reporter
{

    /// <summary>
    /// Orders only by the stored original position, so items with equal OriginalOrder compare as
    /// equal.
    /// </summary>
    public class ByAsDefinedInMethodComparer : IComparer<ISortData>
    {
        public int Compare(ISortData x, ISortData y)
        {
            return x.OriginalOrder.CompareTo(y.OriginalOrder);
        }
    }

    public class ByAnalyteComparer : IComparer<ISortData>
    {
        public int Compare(ISortData x, ISortData y)
        {
            
            // Name decides first and mass only breaks ties: two "Fe" entries with masses 56 and 54
            // sort 54 before 56.
            var result = x.AnalyteName.CompareTo(y.AnalyteName);
            return result == 0 ? x.Mass.CompareTo(y.Mass) : result;
        }
    }

    public class ByMassComparer : IComparer<ISortData>
    {
        public int Compare(ISortData x, ISortData y)
        {
            // Same two keys in the reverse priority: mass first, then analyte name for entries of
            // equal mass.
            var result = x.Mass.CompareTo(y.Mass);
            return result == 0 ? x.AnalyteName.CompareTo(y.AnalyteName) : result;
        }
    }

    public class ByModeComparer : IComparer<ISortData>
    {
        /// <summary>
        /// Native entry points that return the comparison result directly. The float arrays and
        /// strings are marshalled to the unmanaged library on every call, so each sort comparison
        /// crosses into native code.
        /// </summary>
        [DllImport("UtilLibraryu.dll")]
        public static extern int ModeComparerReporter(String acqEnvNameOrder, String icpRfPowerOrder, String acqEnvXName, String acqEnvYName, String gasXName, String gasYName, float[] gasXFlows, float[] gasYFlows, int modeX, int modeY, double massX, double massY);
        [DllImport("UtilLibraryu.dll")]
        public static extern int ModeComparerReporterIfMixedGases(String acqEnvNameOrder, String icpRfPowerOrder, String acqEnvXName, String acqEnvYName, String gasXName, String gasYName, float[] gasXFlows, float[] gasYFlows,
                        float[] basicGasFlowsX, int numBasicGasFlowsX, String basicGasNamesX, float[] basicGasFlowsY, int numBasicGasFlowsY, String basicGasNamesY, int modeX, int modeY, double massX, double massY);

        public int Compare(ISortData x, ISortData y)
        {
            // Both order strings are read from x only, so the comparison assumes both items were
            // built with the same order settings.
            var acqEnvNameOrder = x.AcqEnvNameOrder;
            var icpRfPowerOrder = x.IcpRfPowerOrder;
            var gasXFlows = x.GasFlowsData; 
            var gasYFlows = y.GasFlowsData;
            int i;
            
            // The mixed-gas path is chosen from x's flag alone. Both items' BasicGasFlowsIfMixed
            // must then be non-null, because their Length is read and passed as the element count.
            if(x.MixedGasesEnabled)
            {
                i = ModeComparerReporterIfMixedGases(acqEnvNameOrder, icpRfPowerOrder, x.AcqEnvName, y.AcqEnvName, x.GasName, y.GasName, gasXFlows, gasYFlows,x.BasicGasFlowsIfMixed, x.BasicGasFlowsIfMixed.Length, x.BasicGasNamesIfMixed, y.BasicGasFlowsIfMixed, y.BasicGasFlowsIfMixed.Length, y.BasicGasNamesIfMixed,(int)x.Mode, (int)y.Mode,x.Mass, y.Mass);
            }
            else
            {
                i = ModeComparerReporter(acqEnvNameOrder, icpRfPowerOrder, x.AcqEnvName, y.AcqEnvName, x.GasName, y.GasName, gasXFlows, gasYFlows, (int)x.Mode, (int)y.Mode,x.Mass, y.Mass);
            }
            return i;

        }
    }
}
