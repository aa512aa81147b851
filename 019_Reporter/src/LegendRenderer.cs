/*
 * Legend text is the analyte-and-mass part of the item label, indented by two spaces.
 */
namespace Reporter
{
    using System.Collections;
    using Infragistics.UltraChart.Resources;

    public class LegendRenderer : IRenderLabel
    {
        public string ToString(Hashtable context)
        {
            return "  " + TooltipLabelRenderer.ParseAnalyteAndMass(((string)context["ITEM_LABEL"]));
        }
    }
}
