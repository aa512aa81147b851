/*
 * Carries the metadata of one dataset, such as method, sample, instrument, acquisition and review
 * details, together with a list of per-analyte results. The constructor creates an empty analyte
 * list and AddAnalyteData appends to it. DeepCopy builds a separate copy by copying every scalar
 * property and then deep-copying each analyte through DatasetAnalyteData.DeepCopy. Instances
 * travel in DatasetEventArgs and through the enumeration and reprocessing calls of
 * IDatasetService.
 */
using System;
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.ElanServices.Dataset
{
    public class DatasetDataModel
    {
        public string MethodName
        {
            get;
            set;
        }
        public int MethodVersion
        {
            get;
            set;
        }
        public string DatasetFileName
        {
            get;
            set;
        }
        public string SampleID
        {
            get;
            set;
        }
        public string InstrumentSerialNumber
        {
            get;
            set;
        }
        public DateTime AcquisitionTime
        {
            get;
            set;
        }
        /// <summary>
        /// The list has a public setter, so it can be replaced or set to null from outside;
        /// AddAnalyteData and DeepCopy both expect it to be non-null.
        /// </summary>
        public List<DatasetAnalyteData> analyteData
        {
            get;
            set;
        }
        public double AliquotVolume
        {
            get;
            set;
        }
        public double AliquotDilution
        {
            get;
            set;
        }
        public double InitialSampleQuantity
        {
            get;
            set;
        }
        public double SamplePrepVolume
        {
            get;
            set;
        }
        public bool Processed
        {
            get;
            set;
        }
        public string BatchID
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public string QCStatusText
        {
            get;
            set;
        }
        public string ReadType
        {
            get;
            set;
        }
        public string AcquisitionType
        {
            get;
            set;
        }
        /// <summary>
        /// Unsigned, so the factor cannot be negative; DeepCopy copies it as-is.
        /// </summary>
        public uint CumulativeAutoDillutionFactor
        {
            get;
            set;
        }
        public string SignedBy
        {
            get;
            set;
        }
        public string ReviewedBy
        {
            get;
            set;
        }
        public string ApprovalStatus
        {
            get;
            set;
        }

        public DatasetDataModel()
        {
            analyteData = new List<DatasetAnalyteData>();
        }

        /// <summary>
        /// Appends without checking for null or duplicate analytes; the list keeps insertion order.
        /// </summary>
        public void AddAnalyteData(DatasetAnalyteData analyte)
        {
            this.analyteData.Add(analyte);
        }

        /// <summary>
        /// Returns null for null input. A property added to this class must also be added to the
        /// initializer below, or the copy keeps that property's default value.
        /// </summary>
        public static DatasetDataModel DeepCopy(DatasetDataModel newdata)
        {
            if (newdata == null)
            {
                return null;
            }
            DatasetDataModel retVal = new DatasetDataModel() {
                MethodName = newdata.MethodName,
                MethodVersion = newdata.MethodVersion,
                DatasetFileName = newdata.DatasetFileName,
                SampleID = newdata.SampleID,
                InstrumentSerialNumber = newdata.InstrumentSerialNumber,
                AcquisitionTime = newdata.AcquisitionTime,
                AliquotVolume = newdata.AliquotVolume,
                AliquotDilution = newdata.AliquotDilution,
                InitialSampleQuantity = newdata.InitialSampleQuantity,
                SamplePrepVolume = newdata.SamplePrepVolume,
                Processed = newdata.Processed,
                BatchID = newdata.BatchID,
                Description = newdata.Description,
                QCStatusText = newdata.QCStatusText,
                ReadType = newdata.ReadType,
                AcquisitionType = newdata.AcquisitionType,
                CumulativeAutoDillutionFactor = newdata.CumulativeAutoDillutionFactor,
                SignedBy = newdata.SignedBy,
                ReviewedBy = newdata.ReviewedBy,
                ApprovalStatus = newdata.ApprovalStatus
            };
            // Each analyte is copied rather than shared, in source order, so editing an analyte in
            // the copy leaves the source untouched; a null entry in the source stays null in the
            // copy.
            foreach (DatasetAnalyteData analyte in newdata.analyteData)
            {
                retVal.AddAnalyteData(DatasetAnalyteData.DeepCopy(analyte));
            }
            return retVal;
        }
    }
}
