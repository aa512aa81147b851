/*
 * Carries one DatasetDataModel with an event; it is set in the constructor and read-only
 * afterwards.
 */
using System;

namespace DRALAREN.PelsaRa.ElanServices.Dataset
{
    public class DatasetEventArgs : EventArgs
    {
        public DatasetEventArgs(DatasetDataModel dataModelData)
        {
            DataModelData = dataModelData;
        }

        public DatasetDataModel DataModelData
        {
            get;
            private set;
        }
    }
}
