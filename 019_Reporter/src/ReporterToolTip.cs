/*
 * Shows a tooltip on a control only when the controller's ShowToolTip setting is on, applying the
 * controller's current delay on each call.
 */
using System.Windows.Forms;

namespace Reporter
{
    class ReporterToolTip
    {
        readonly ReporterController _reporterController;
        readonly ToolTip _toolTip = new ToolTip();
        public ReporterToolTip(ref ReporterController reporterController)
        {
            // The field keeps the controller reference passed in; reassigning the caller's
            // variable afterwards does not change it.
            _reporterController = reporterController;
        }

        public void Display(Control control, string text)
        {
            if (_reporterController.ShowToolTip)
            {
                // The delay is read again on every call, so a changed setting applies to the next
                // tooltip shown.
                _toolTip.AutoPopDelay = _reporterController.ToolTipDelay;
                _toolTip.SetToolTip(control, text);
            }
        }
    }
}
