/*
 * Implements ICategoryChildTable by passing almost every member on to a wrapped
 * QcBlanksStdsSample. The base AddRow does not add a row itself. It only assigns new GUIDs to
 * static ID properties on several table builder classes, so a subclass must call it and then
 * forward the sample itself.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    public abstract class QcBlankStdSample : ICategoryChildTable
    {
        protected readonly QcBlanksStdsSample QcBlanksStdsSample;

        protected QcBlankStdSample(QcBlanksStdsSample qcBlanksStdsSample)
        {
            QcBlanksStdsSample = qcBlanksStdsSample;
        }

        public virtual bool NewTable(Header header)
        {
            return QcBlanksStdsSample.NewTable(header);
        }

        public virtual void AddRow(Sample sample)
        {
            // These IDs are static properties, so each call replaces them for every user of those
            // builder classes, not just this instance.
            QcPercentRecoveryTableBuilder.PercentRecoveryId = Guid.NewGuid();
            RsdTableBuilder.RsdId = Guid.NewGuid();
            QcConcentrationSdTableBuilder.ConcentrationSdId = Guid.NewGuid();
            QcCalibrationSlope.SlopeId = Guid.NewGuid();
            QcCalibrationIntercept.InterceptId = Guid.NewGuid();
            QcCalibrationCorrelationCoefficient.CorrelationCoefficientId = Guid.NewGuid();
        }

        public void AddRelation()
        {
            QcBlanksStdsSample.AddRelation();
        }

        public void SortHeader(SortOrder sortOrder)
        {
            QcBlanksStdsSample.SortHeader(sortOrder);
        }

        public List<DataRelation> DataRelations => QcBlanksStdsSample.DataRelations;

        public virtual int IndexOfRowRemovedFromFirstTable(out bool headerColorChange, int rowColumnIndex)
        {
            return QcBlanksStdsSample.IndexOfRowRemovedFromFirstTable(out headerColorChange, rowColumnIndex);
        }

        public event TableRelationsBuilder.RemovedTableDelegate RemovedTable;
        public event TableRelationsBuilder.AddingOrRemovingTableDelegate AddingOrRemovingTable;

        public string TableName => QcBlanksStdsSample.TableName;
    }
}
