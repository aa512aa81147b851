/*
 * Declares the contract for child tables that are created per header, filled row by row, linked by
 * relations and sorted by a SortOrder, together with the properties a sortable item exposes as
 * sort keys.
 */
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    public interface ICategoryChildTable
    {
        bool NewTable( Header header );
        void AddRow( Sample sample );
        void AddRelation();
        void SortHeader( SortOrder sortOrder );
        List<DataRelation> DataRelations { get; }
        event TableRelationsBuilder.RemovedTableDelegate RemovedTable;
        event TableRelationsBuilder.AddingOrRemovingTableDelegate AddingOrRemovingTable;
        string TableName { get; }
        /// <summary>
        /// Returns an index and also reports, through headerColorChanged, whether the header colour
        /// changed.
        /// </summary>
        int IndexOfRowRemovedFromFirstTable( out bool headerColorChanged, int rowColumnIndex );
    }

    #region SortData
    public enum SortOrder { AnalyteAscending, MassAscending, Mode, AsDefinedInMethod }
    /// <summary>
    /// The named values are -1 and 1 to 3; 0, the default of an uninitialised field, matches none
    /// of them.
    /// </summary>
    public enum ModeType { ModeUndefined = -1, ModeStandard = 1, ModeDrc = 2, ModeKed = 3 }
    public interface ISortData
    {
        string AnalyteName { get; }
        double Mass { get; }
        string AcqEnvNameOrder { get; }
        string IcpRfPowerOrder { get; }
        string AcqEnvName { get; }
        string GasName { get; }
        float[] GasFlowsData { get; }
        bool MixedGasesEnabled { get; }
        float[] BasicGasFlowsIfMixed { get; }
        string BasicGasNamesIfMixed { get; }
        ModeType Mode { get; }
        int OriginalOrder { get; }
    }
    #endregion
}
