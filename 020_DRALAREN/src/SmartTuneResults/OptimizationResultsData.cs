/*
 * Holds a serializable list of optimization results plus in-memory DAC values, and turns the list
 * into lookups keyed by optimization or by its Id. Only Results is written to XML; DAC values from
 * SetDacValue are pushed into results when ToDictionary is read, and each lookup keeps the first
 * result per key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using CommonControls.XmlSerialization;

using DRALAREN.PelsaRa.Utility;

namespace SmartTuneResults
{
  public class OptimizationResultsData
  {
    /// <summary>
    /// Excluded from XML, so these DAC values are never written out with the results.
    /// </summary>
    [XmlIgnore] readonly Dictionary<Optimization, double> _dacValues = new Dictionary<Optimization, double>();

    public List<OptimizationResult> Results = new List<OptimizationResult>();

    [XmlIgnore]
    public Dictionary<Optimization, OptimizationResult> ToDictionary
    {
      get
      {
        Dictionary<Optimization, OptimizationResult> dictionary = new Dictionary<Optimization, OptimizationResult>();

        // The Where runs lazily, so its check sees keys added earlier in this loop: Results [A1,
        // B, A2] gives {A: A1, B: B}.
        foreach ( OptimizationResult optimizationResult in Results.Where( optimizationResult => !dictionary.ContainsKey( optimizationResult.Optimization ) ) )
        {
          if ( _dacValues.ContainsKey( optimizationResult.Optimization ) )
          {
            // Writes into the shared result object itself, so the change is visible outside this
            // dictionary.
            optimizationResult.SetDacValueIndex( _dacValues[optimizationResult.Optimization] );
          }

          dictionary.Add( optimizationResult.Optimization, optimizationResult );
        }

        return dictionary;
      }
    }

    [XmlIgnore]
    public Dictionary<OptimizationNames, OptimizationResult> ToDictionary_Obsolete
    {
      get
      {
        Dictionary<OptimizationNames, OptimizationResult> dictionary = new Dictionary<OptimizationNames, OptimizationResult>();

        // Optimizations that share the same Id collapse onto the first one.
        foreach ( OptimizationResult optimizationResult in from optimizationResult in Results where !dictionary.ContainsKey( optimizationResult.Optimization.Id ) select optimizationResult )
          dictionary.Add( optimizationResult.Optimization.Id, optimizationResult );

        return dictionary;
      }
    }

    public void ClearOptimization( Optimization optimization )
    {
      foreach ( OptimizationResult optimizationResult in from optimizationResult in Results where Equals( optimization, optimizationResult.Optimization ) select optimizationResult )
      {
        // Returning right after the removal avoids continuing to enumerate a list that was just
        // changed; only the first match is removed.
        Results.Remove( optimizationResult );
        return;
      }
    }

    public string GetStatus( Optimization optimization )
    {
      foreach ( OptimizationResult optimizationResult in from optimizationResult in Results where Equals( optimization, optimizationResult.Optimization ) select optimizationResult )
      {
        return optimizationResult.ResultText;
      }

      // No matching result yields an empty string rather than null.
      return "";
    }

    public void SetDacValue( Optimization optimization, double dacValue )
    {
      if ( _dacValues.ContainsKey( optimization ) )
        _dacValues[optimization] = dacValue;
      else
        _dacValues.Add( optimization, dacValue );
    }
  }
}
