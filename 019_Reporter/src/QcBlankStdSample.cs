/*
 * Wraps a QcBlanksStdsSample and forwards table creation, relations, sorting, table name and row
 * removal to it, so subclasses only add steps around row insertion. Before each row, AddRow gives
 * new values to the static Guids shared by the percent-recovery, RSD, concentration SD and
 * calibration builders. The rows those builders add next therefore carry identifiers that differ
 * from the previous sample's.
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
		/// <summary>
		/// Both events discard their handlers: subscribing or unsubscribing has no effect, and
		/// nothing in this class raises them.
		/// </summary>
		public event TableRelationsBuilder.RemovedTableDelegate RemovedTable
		{
			add { }
			remove { }
		}

		public event TableRelationsBuilder.AddingOrRemovingTableDelegate AddingOrRemovingTable
		{
			add { }
			remove { }
		}

		public string TableName => QcBlanksStdsSample.TableName;

		public virtual int IndexOfRowRemovedFromFirstTable(out bool headerColorChange, int rowColumnIndex)
		{
			return QcBlanksStdsSample.IndexOfRowRemovedFromFirstTable(out headerColorChange, rowColumnIndex);
		}
	}
}
