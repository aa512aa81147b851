/*
 * Loads optimization results from an XML file into a dictionary keyed by optimization, lets
 * callers replace entries and query optimum values or the autolens range, and writes the
 * dictionary's results back out. Because loading goes through ToDictionary, a file with duplicate
 * results for one optimization saves back with only the first.
 */
using System.Collections.Generic;

using CommonControls.XmlSerialization;

namespace SmartTuneResults
{
  public class OptimizationResultsModel
  {
    private readonly Dictionary<Optimization, OptimizationResult> _dictionary;

    public OptimizationResultsModel( string filename )
    {
      // A null deserialization result falls back to an empty set, so the model starts empty.
      OptimizationResultsData optimizationResults = (OptimizationResultsData)XmlSerialization.Deserialize( filename, typeof( OptimizationResultsData ) ) ?? new OptimizationResultsData();

      _dictionary = optimizationResults.ToDictionary;
    }

    public void SetOptimizationResult( Optimization optimization, OptimizationResult optimizationResult )
    {
      // Remove then add replaces any existing result for that key.
      if ( _dictionary.ContainsKey( optimization ) )
        _dictionary.Remove( optimization );

      _dictionary.Add( optimization, optimizationResult );
    }

    public void Serialize( string filename ) => XmlSerialization.Serialize( filename, ToOptimizationResults() );

    private OptimizationResultsData ToOptimizationResults()
    {
      OptimizationResultsData optimizationResults = new OptimizationResultsData();

      foreach ( KeyValuePair<Optimization, OptimizationResult> keyValuePair in _dictionary )
        optimizationResults.Results.Add( keyValuePair.Value );

      return optimizationResults;
    }

    /// <summary>
    /// Returns NaN when no result exists for the optimization.
    /// </summary>
    public double GetOptimumValue( Optimization optimization ) => _dictionary.ContainsKey( optimization ) ? _dictionary[optimization].GraphsAndOptimum.OptimumValue : double.NaN;

    public bool GetAutolensRange( ref double lowerEnd, ref double upperEnd )
    {
      // The lookup succeeds only if a stored key compares equal to this one built from fixed
      // arguments.
      Optimization autolensOptimization = new OptimizationWithName( OptimizationNames.SZ_BASIC_AUTOLENS, new GasDac( "Standard", DRALAREN.PelsaRa.Utility.Mode.Quantitative, 145 ), "[STD/DRC] QID" );

      if ( !_dictionary.ContainsKey( autolensOptimization ) )
        return false;

      double autolensLowerEnd = _dictionary[autolensOptimization].GraphsAndOptimum.OptimumRangeLower;
      double autolensUpperEnd = _dictionary[autolensOptimization].GraphsAndOptimum.OptimumRangeUpper;

      // On a miss or a NaN bound the ref arguments keep their incoming values.
      if ( double.IsNaN( autolensLowerEnd ) || double.IsNaN( autolensUpperEnd ) )
        return false;

      lowerEnd = autolensLowerEnd;
      upperEnd = autolensUpperEnd;
      return true;
    }
  }
}
