// Stand-in for the instrument application's diagnostics (021's IDiagnosticsController). Plain: the items
// are what the host gives; the filter lets one section's items through; an override takes
// effect at once on the item. The host gives no item with details (a complex override), so editing
// details is not supported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;

namespace ElanHost
{
    public class DiagnosticsController : IDiagnosticsController
    {
        private readonly List<InstrumentDiagnosticsItem> items;
        private string filter;

        public DiagnosticsController(IEnumerable<InstrumentDiagnosticsItem> items)
        {
            this.items = items.ToList();
        }

        public IEnumerable<InstrumentDiagnosticsItem> Items
        {
            get { return items.Where(item => filter == null || item.SubSystem == filter).ToList(); }
        }

        public event EventHandler ItemsChanged;

        public event EventHandler FilterChanged;

        public void SetFilter(string filter)
        {
            this.filter = filter;
            EventHandler handler = FilterChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool HasItemFault(string filter)
        {
            return items.Any(item => item.SubSystem == filter && item.IsFault);
        }

        public void MakeItemOnlineOffline(InstrumentDiagnosticsItem item, bool offline)
        {
            if (item.CanOverride && !item.IsReadOnly)
            {
                item.IsOverridden = offline;
            }
        }

        /// <summary>
        /// A number is read in the current culture, as the panel writes it, and kept within the
        /// item's range.
        /// </summary>
        public void UpdateOverride(InstrumentDiagnosticsItem item, string value)
        {
            if (item.Override is DiagnosticsNumericOverride)
            {
                double number = double.Parse(value, CultureInfo.CurrentCulture);
                if (item.MinValue != item.MaxValue)
                {
                    number = Math.Max(item.MinValue, Math.Min(item.MaxValue, number));
                }
                item.Override = new DiagnosticsNumericOverride { Value = number };
            }
            else if (item.Override is DiagnosticsSelectOverride)
            {
                DiagnosticsSelectOverride select = (DiagnosticsSelectOverride)item.Override;
                if (select.Values.Contains(value))
                {
                    DiagnosticsSelectOverride changed = new DiagnosticsSelectOverride { Value = value };
                    foreach (string option in select.Values)
                    {
                        changed.Values.Add(option);
                    }
                    item.Override = changed;
                }
            }
        }

        public void UpdateDefaultStepValue(InstrumentDiagnosticsItem item, double value)
        {
            item.DefaultStepValue = value;
        }

        public bool CanModifyDetatils(InstrumentDiagnosticsItem item)
        {
            throw new NotSupportedException();
        }

        public void ModifyDetatils(InstrumentDiagnosticsItem item)
        {
            throw new NotSupportedException();
        }
    }
}
