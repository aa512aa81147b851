/*
 * An Infragistics draw filter that claims only the focus-drawing phase and reports it as handled,
 * so no focus rectangle is drawn.
 */
using Infragistics.Win;

namespace Reporter
{
    public class NoFocusRect : IUIElementDrawFilter
    {
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            return true;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.BeforeDrawFocus;
        }
    }
 
}
