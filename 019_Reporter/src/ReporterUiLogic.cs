/*
 * Holds one static reporter state that every caller shares. Assigning State recomputes the enable
 * flags for the advanced, export and clear-data buttons and the window cursor, then raises
 * StateChanged. Exporting disables all three buttons and shows the wait cursor, and every other
 * state enables them with the arrow cursor. The field starts as Idle without going through the
 * setter. Until State is first assigned, the flags are therefore false and WindowCursor is null.
 */
using System.Windows.Forms;

namespace Reporter
{
    public class ReporterUiLogic
    {
        public enum States
        {
            Exporting,
            ShowingRsds,
            SwitchingGrids,
            ApplyNewSettings,
            View,
            Idle
        };

        public static bool EnableAdvancedButton { get; private set; }

        public static bool EnableExportButton { get; private set; }

        public static bool EnableClearDataButton { get; private set; }

        public static Cursor WindowCursor { get; private set; }

        public delegate void ReporterStateChanged();

        public static event ReporterStateChanged StateChanged;

        private static States _state = States.Idle;
        public static bool IsIdle
        {
            get { return (_state == States.Idle); }
        }

        public static bool IsShowingRsds
        {
            get { return (_state == States.ShowingRsds); }
        }

        public static States State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                switch (_state)
                {
                    case States.Exporting:
                        SetGuiParameters(false, false, false, Cursors.WaitCursor);
                        break;
                    default:
                        SetGuiParameters(true, true, true, Cursors.Arrow);
                        break;
                }
                // The event is raised after the flags are updated, so handlers read the new
                // values. It fires even when the same state is assigned again.
                if ( null != StateChanged ) StateChanged();
            }
        }

        private static void SetGuiParameters(bool enableAdvancedButton, bool enableExportButton, bool enableClearButton,
                                             Cursor windowCursor)
        {
            EnableAdvancedButton = enableAdvancedButton;
            EnableExportButton = enableExportButton;
            EnableClearDataButton = enableClearButton;
            WindowCursor = windowCursor;
        }
    }
}
