using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// The instrument application's diagnostic parameters and the user's filters of them, handed
    /// to DiagnosticParameterManager.
    /// </summary>
    public interface IDiagnosticParameterProvider
    {
        event EventHandler FiltersChanged;

        ObservableCollection<DiagnosticParameterFilter> GetFilters();

        Dictionary<string, DiagnosticParameter> GetAllDiagnosticParameters();

        void RequestEditFilterList();
    }
}
