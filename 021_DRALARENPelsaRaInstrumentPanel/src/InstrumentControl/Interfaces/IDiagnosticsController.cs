using System;
using System.Collections.Generic;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces
{
    /// <summary>
    /// The instrument's diagnostics readings and their overrides, handed in by the instrument
    /// application.
    /// </summary>
    public interface IDiagnosticsController
    {
        /// <summary>
        /// The items that pass the current filter; null while there are none yet.
        /// </summary>
        IEnumerable<InstrumentDiagnosticsItem> Items { get; }

        /// <summary>
        /// Raised when the readings change.
        /// </summary>
        event EventHandler ItemsChanged;

        /// <summary>
        /// Raised when SetFilter changes which items pass.
        /// </summary>
        event EventHandler FilterChanged;

        /// <summary>
        /// Lets only the items of one section pass (a value of DiagnosticsFilters.TypeToFilter).
        /// </summary>
        void SetFilter(string filter);

        /// <summary>
        /// Whether any item of the section, filtered or not, reports a fault.
        /// </summary>
        bool HasItemFault(string filter);

        /// <summary>
        /// Takes the item offline (overridden) or brings it back online.
        /// </summary>
        void MakeItemOnlineOffline(InstrumentDiagnosticsItem item, bool offline);

        /// <summary>
        /// Holds the item at a new override value, given as text.
        /// </summary>
        void UpdateOverride(InstrumentDiagnosticsItem item, string value);

        void UpdateDefaultStepValue(InstrumentDiagnosticsItem item, double value);

        bool CanModifyDetatils(InstrumentDiagnosticsItem item);

        /// <summary>
        /// Edits the details of a complex override.
        /// </summary>
        void ModifyDetatils(InstrumentDiagnosticsItem item);
    }
}
