// Stand-in for the native instrument application's diagnostic parameters and the user's filters of
// them, handed to the log book (002) through DiagnosticParameterManager. Plain: the parameters and
// filters it is given. Editing the filter list is the application's dialog; here each edit is
// answered with the filter list the input file gives for it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DRALAREN.PelsaRa.LogBook.Models;

namespace ElanHost
{
    public class DiagnosticParameterProvider : IDiagnosticParameterProvider
    {
        private int _editCount;

        public DiagnosticParameterProvider()
        {
            Parameters = new Dictionary<string, DiagnosticParameter>();
            Filters = new List<DiagnosticParameterFilter>();
            Edits = new Dictionary<int, List<DiagnosticParameterFilter>>();
        }

        public event EventHandler FiltersChanged;

        public Dictionary<string, DiagnosticParameter> Parameters { get; private set; }

        public List<DiagnosticParameterFilter> Filters { get; private set; }

        /// <summary>
        /// The filter list as the user's n-th edit of it leaves it, by n (from 1).
        /// </summary>
        public Dictionary<int, List<DiagnosticParameterFilter>> Edits { get; private set; }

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

        /// <summary>
        /// The n-th edit takes the input's n-th filter list and tells the manager; an edit the input
        /// has no list for is cancelled and changes nothing.
        /// </summary>
        public void RequestEditFilterList()
        {
            List<DiagnosticParameterFilter> edited;
            if (!Edits.TryGetValue(++_editCount, out edited))
            {
                Console.WriteLine("diagnostic filter list edit {0}: cancelled", _editCount);
                return;
            }

            Filters.Clear();
            Filters.AddRange(edited);
            Console.WriteLine("diagnostic filter list edit {0}: {1}", _editCount,
                string.Join("; ", Filters.Select(x => x.Name + " " + string.Join(" ", x.ContainedParameterMnemonics))));
            if (FiltersChanged != null)
            {
                FiltersChanged(this, EventArgs.Empty);
            }
        }
    }
}
