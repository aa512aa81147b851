/*
 * Infragistics draw filter that centres the text of editor display elements vertically and leaves
 * all other drawing to the control.
 */
using Infragistics.Win;

namespace Reporter.Formatting.ReporterCalibration
{
    public class MiddleAlignDrawFilter : IUIElementDrawFilter
    {
        #region IUIElementDrawFilter Members

        bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            // Only the vertical alignment is changed before drawing.
            drawParams.AppearanceData.TextVAlign = Infragistics.Win.VAlign.Middle;
            // False lets the default drawing go ahead with the changed alignment.
            return false;
        }

        DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // Other element types are not filtered at all.
            if (drawParams.Element is Infragistics.Win.EditorWithTextDisplayTextUIElement)
            {
                return DrawPhase.BeforeDrawBorders;
            }
            else
            {
                return DrawPhase.None;
            }
        }

        #endregion
    }
}
