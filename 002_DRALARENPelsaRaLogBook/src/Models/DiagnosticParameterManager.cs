/*
 * Process-wide access point to diagnostic parameter filters and parameter metadata, both supplied
 * by a pluggable provider. A provider must be set through SetDiagnosticParameterProvider before
 * the other calls return data; without one they return null or do nothing. The filter list is
 * fetched once and then kept current in place: when the provider raises FiltersChanged,
 * OnFilterChanged merges the provider's fresh list into the cached collection by filter name, so
 * anything bound to that collection sees individual additions and removals. Parameter lookups are
 * served from a dictionary that is reloaded whole from the provider on a miss.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    public class DiagnosticParameterManager
    {
        /// <summary>
        /// Created eagerly by the static initializer; the private constructor makes Instance the
        /// only way to reach it.
        /// </summary>
        private static DiagnosticParameterManager _instance = new DiagnosticParameterManager();
        private IDiagnosticParameterProvider _filterProvider;
        private ObservableCollection<DiagnosticParameterFilter> _allFilter;
        /// <summary>
        /// Starts empty, so the first lookup of any name reloads from the provider.
        /// </summary>
        private Dictionary<string, DiagnosticParameter> _cachedDiagnosticParameter = new Dictionary<string, DiagnosticParameter>();
        private DiagnosticParameterManager()
        {
        }

        public static DiagnosticParameterManager Instance
        {
            get
            {
                return _instance; 
            }
        }

        /// <summary>
        /// Moves the FiltersChanged subscription from the old provider to the new one, so only the
        /// current provider can trigger a merge; passing null just detaches. The cached filter list
        /// is not cleared, so a collection loaded from an earlier provider stays in use.
        /// </summary>
        public void SetDiagnosticParameterProvider(IDiagnosticParameterProvider filterProvider)
        {
            if(_filterProvider != null)
            {
                _filterProvider.FiltersChanged -= OnFilterChanged;
            }

            _filterProvider = filterProvider;

            if (_filterProvider != null)
            {
                _filterProvider.FiltersChanged += OnFilterChanged;
            }
        }

        /// <summary>
        /// Loads the list lazily on the first call made while a provider is present and returns
        /// that same instance afterwards; before then it returns null.
        /// </summary>
        public ObservableCollection<DiagnosticParameterFilter> GetAllFilters()
        {
            if (_allFilter == null && _filterProvider != null)
            {
                _allFilter = _filterProvider.GetFilters();
            }
            return _allFilter;
        }

        public void RequestEditFilterList()
        {
            if (_filterProvider != null)
            {
                _filterProvider.RequestEditFilterList();
            }
        }

        public DiagnosticParameter GetDiagnosisParameter(string name)
        {
            DiagnosticParameter dp;
            if (!_cachedDiagnosticParameter.TryGetValue(name, out dp))
            {
                if(_filterProvider != null)
                {
                    // A miss replaces the whole cache with the provider's full dictionary and then
                    // retries; a name still absent yields null, as does any miss when no provider
                    // is set.
                    _cachedDiagnosticParameter = _filterProvider.GetAllDiagnosticParameters();
                    _cachedDiagnosticParameter.TryGetValue(name, out dp);
                }
            }
            return dp;
        }

        /// <summary>
        /// Does nothing until GetAllFilters has loaded a list. Filters are matched by Name: new
        /// names are appended, vanished names are removed, and for names present in both lists the
        /// mnemonic lists are reconciled the same way, keeping the existing filter objects.
        /// </summary>
        public void OnFilterChanged(object sender, EventArgs arg)
        {
            if(_allFilter != null && _filterProvider != null)
            {
                ObservableCollection<DiagnosticParameterFilter> newFilterList = _filterProvider.GetFilters();
                //Check if Any new filter is added
                var newAddedFilters = from x in newFilterList
                            where !(from f in _allFilter select f.Name).Contains(x.Name)
                            select x;

                // Materialised with ToList because the loop below removes from _allFilter, which
                // this query enumerates; a lazy query would fail when the collection changes
                // mid-enumeration.
                var removedFilters =  (from x in _allFilter
                            where !(from f in newFilterList select f.Name).Contains(x.Name)
                            select x).ToList();

                // Deferred, so it runs after the adds and removals and also covers newly added
                // filters; for those, First returns the same object and the mnemonic diff comes
                // out empty.
                var containFilters = from x in _allFilter
                                     where (from f in newFilterList select f.Name).Contains(x.Name)
                                     select x;
                
                foreach(var newfilter in newAddedFilters)
                {
                    _allFilter.Add(newfilter);
                }

                foreach(var removedFilter in removedFilters)
                {
                    _allFilter.Remove(removedFilter);
                }

                foreach (var filter in containFilters)
                {
                    var newFilter = newFilterList.First(x => x.Name == filter.Name);
                    var newContainParams = from x in newFilter.ContainedParameterMnemonics
                                 where !filter.ContainedParameterMnemonics.Contains(x)
                                 select x;

                    // Copied to a list for the same reason as removedFilters: the removals below
                    // change the collection being queried.
                    var removedParams = (from x in filter.ContainedParameterMnemonics
                                 where !newFilter.ContainedParameterMnemonics.Contains(x)
                                 select x).ToList();

                    foreach (var newParam in newContainParams)
                    {
                        filter.ContainedParameterMnemonics.Add(newParam);
                    }

                    foreach (var removedParam in removedParams)
                    {
                        filter.ContainedParameterMnemonics.Remove(removedParam);
                    }
                }
            }
        }   
    }
}
