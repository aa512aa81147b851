// Stand-in for the native instrument application's diagnostic parameters and the user's filters of
// them, handed to the log book (002) through DiagnosticParameterManager. Plain: the parameters and
// filters it is given; editing the filter list is the application's dialog, which this host has
// not, so a request only reports that the filters may have changed.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DRALAREN.PelsaRa.LogBook.Models;

namespace ElanHost
{
    public class DiagnosticParameterProvider : IDiagnosticParameterProvider
    {
        public DiagnosticParameterProvider()
        {
            Parameters = new Dictionary<string, DiagnosticParameter>();
            Filters = new List<DiagnosticParameterFilter>();
        }

        public event EventHandler FiltersChanged;

        public Dictionary<string, DiagnosticParameter> Parameters { get; private set; }

        public List<DiagnosticParameterFilter> Filters { get; private set; }

        /// <summary>
        /// A fresh list each call, as the manager merges a new list into the one it holds.
        /// </summary>
        public ObservableCollection<DiagnosticParameterFilter> GetFilters()
        {
            return new ObservableCollection<DiagnosticParameterFilter>(Filters.Select(x =>
            {
                var filter = new DiagnosticParameterFilter { Name = x.Name };
                foreach (string mnemonic in x.ContainedParameterMnemonics)
                {
                    filter.ContainedParameterMnemonics.Add(mnemonic);
                }
                return filter;
            }));
        }

        public Dictionary<string, DiagnosticParameter> GetAllDiagnosticParameters()
        {
            return new Dictionary<string, DiagnosticParameter>(Parameters);
        }

        public void RequestEditFilterList()
        {
            if (FiltersChanged != null)
            {
                FiltersChanged(this, EventArgs.Empty);
            }
        }
    }
}
