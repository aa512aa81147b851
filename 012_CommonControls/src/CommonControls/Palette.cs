/*
 * Holds the chart line colors and maps a 1-based series number onto them, wrapping around at the
 * end of the list. It can also copy colors missing from a workbook's color palette into slots 49
 * to 56.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace CommonControls {
  public static class Palette {
    private const int FirstChartLineColorIndex = 49;
    private const int LastChartLineColorIndex = 56;

	/// <summary>
	/// Order matters: GetColor and the palette copy both walk this list from the start.
	/// </summary>
	public static readonly List<Color> Colors = new List<Color> {
	                                                              Color.Green,
	                                                              Color.Blue,
	                                                              Color.Gold,
	                                                              Color.Purple,
	                                                              Color.Orange,
	                                                              Color.LawnGreen,
	                                                              Color.Magenta,
	                                                              Color.Red,
	                                                              Color.Teal,
	                                                              Color.Cyan
	                                                            };
    
    /// <summary>
    /// Scans palette slots 1 through 56, so a color already present anywhere in the workbook
    /// palette is not written again.
    /// </summary>
    private static bool IsInDefaultPalette(Workbook workbook, Color color) {
      for (int index = 1; index <= LastChartLineColorIndex; index++) {
        if (workbook.Colors[index] == ColorTranslator.ToOle(color)) {
          return true;
	    }
	  }

      return false;
    }

    /// <summary>
    /// Each color not yet present takes the next slot from 49, and the loop stops once slot 56 is
    /// filled. If none are present, Green through Red fill the eight slots and Teal and Cyan are
    /// left out.
    /// </summary>
    public static void SetColorsToDefaultPalette(Workbook workbook) {
      int colorIndex = FirstChartLineColorIndex;
      foreach (Color color in Colors) {
        if (!IsInDefaultPalette(workbook, color)) {
          workbook.Colors[colorIndex++] = ColorTranslator.ToOle(color);
        }

        if (colorIndex > LastChartLineColorIndex) {
          break;
        }
      }
    }

    public static Color GetColor(int colorIndex) {
      // Expects indices from 1: series 1 gives Green, 10 gives Cyan, and 11 wraps back to Green.
      return Colors[(colorIndex - 1) % Colors.Count];
    }
  }
}
