/*
 * Declares dataset access: counting and enumerating datasets in a folder, listing their method
 * names, loading analyte results from a file, selecting rows by index range, and reprocessing.
 * ReprocessedDatasetAvailableChanged passes the affected DatasetDataModel in DatasetEventArgs,
 * while the other two events carry plain EventArgs.
 */
using System;
using System.Collections.Generic;

using DRALAREN.PelsaRa.ElanServices.Dataset;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IDatasetService
    {
        int ProcessedSamples
        {
            get;
        }

        bool HasPreLanritro24DatasetFiles
        {
            get;
        }

        int DatasetCountForMethod(string datasetFolder, string methodFilePath);

        List<AnalyteResult> LoadAnalyteResults(string filePath);

        short GetDataSetRowCount();

        int GetDataSetColumnCount();

        void SelectDataSetRows(int rowStartIndex, int rowEndIndex);

        /// <summary>
        /// AddReprocessData and ReprocessDatasetsForMethod both report success as bool.
        /// </summary>
        bool AddReprocessData(DatasetDataModel dsDataModel);

        bool ReprocessDatasetsForMethod(string datsetFolder, string methodFilePath);

        List<string> GetUniqueMethodNamesFromDatasetFolder(string datasetFolderName);

        List<DatasetDataModel> EnumerateDatasets(string folderPath);

        List<DatasetDataModel> GetReprocessedData();

        event EventHandler<EventArgs> DataAvailableChanged;

        event EventHandler<DatasetEventArgs> ReprocessedDatasetAvailableChanged;

        event EventHandler<EventArgs> DatasetFileProcessed;
    }
}
