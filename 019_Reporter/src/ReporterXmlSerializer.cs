/*
 * Loads reporter sample data from an XML file into SampleDataModel objects. Deserialize reads the
 * file as a ReporterDataType with XmlSerializer, and TranslateData then converts each sample and
 * its analytes. Any exception in reading, parsing or translating is swallowed and produces an
 * empty array, so callers cannot tell a missing file from an empty one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;


namespace Reporter
{
    public static class ReporterXmlSerializer
    {
        /// <summary>
        /// Deserialize from file
        /// </summary>
        public static SampleDataModel[] Deserialize(string filename)
        {
            // Starting with an empty list is what makes the swallowed-exception path return a
            // zero-length array instead of null.
            var list = new List<SampleDataModel>();

            try
            {
                ReporterDataType obj;
                using (var reader = new StreamReader(filename))
                {
                    var serializer = new XmlSerializer(typeof(ReporterDataType));
                    obj = (ReporterDataType)serializer.Deserialize(reader);
                }

                // The list is replaced only if translation completes. A failure on one sample
                // discards every sample, including the ones already converted.
                list = TranslateData(obj);
            }
            catch (Exception)
            {
            }

            return list.ToArray();
        }


        private static List<SampleDataModel> TranslateData(ReporterDataType reporterDataType)
        {
            var sampleDataModelList = new List<SampleDataModel>();

            // If Items is null, the resulting exception is caught in Deserialize, and the whole
            // file reads as empty.
            foreach (var sample in reporterDataType.Items)
            {
                // Each optional XML value carries a Specified flag. When the flag is false, the
                // value falls back to enum value 0, false, DateTime.MinValue or index 0, and
                // missing file names become empty strings rather than null.
                var sampleDataModel = new SampleDataModel
                                      {
                                          SampleId = sample.SampleId,
                                          DatasetFileName = sample.DatasetFilename ?? "",
                                          MethodFileName = sample.MethodFilename ?? "",
                                          Type = (SampleDataType)(sample.SampleDataTypeSpecified ? sample.SampleDataType : 0),
                                          IsBlank = sample.IsBlankSpecified ? sample.IsBlank : false,
                                          AcquisitionTime = sample.AcquisitionTimeSpecified ? sample.AcquisitionTime : DateTime.MinValue,
                                          QcData = new QcData
                                                   {
                                                       QcType = (QcType)(sample.QcTypeSpecified ? sample.QcType : 0),
                                                       QcMethodAction = new QcMethodAction
                                                                        {
                                                                            QcStandardIndex = sample.QcStandardIndexSpecified ? sample.QcStandardIndex : 0
                                                                        }
                                                   }
                                      };

                // A sample with no Analyte collection throws here, which empties the whole result
                // through Deserialize's catch.
                foreach (var analyte in sample.Analyte)
                {
                    // The fifth, sixth and ninth header arguments are always null here. A missing
                    // mode maps to ModeUndefined, and a missing original order maps to 0.
                    sampleDataModel.Analytes.Add(new AnalyteData(
                        new HeaderData(
                            analyte.Mass,
                            analyte.AnalyteLabel,
                            analyte.MeasurementUnit ?? "",
                            analyte.SampleUnit ?? "",
                            (string)null,
                            (string)null,
                            analyte.AcqEnvName,
                            analyte.GasName,
                            (float[])null,
                            analyte.ModeSpecified ? (ModeType)analyte.Mode : ModeType.ModeUndefined,
                            analyte.OriginalOrderSpecified ? analyte.OriginalOrder : 0))
                                                 {
                                                     // Missing measurements become NaN rather than 0.
                                                     // GridFormatter.GetFormat throws on NaN, so code
                                                     // formatting these values has to check for it first.
                                                     RawIntensity = analyte.RawIntensitySpecified ? analyte.RawIntensity : Double.NaN,
                                                     RawIntensityRSD = analyte.RawIntensityRsdSpecified ? analyte.RawIntensityRsd : Double.NaN,
                                                     Concentration = analyte.ConcentrationSpecified ? analyte.Concentration : Double.NaN,
                                                     ConcentrationRSD = analyte.ConcentrationRsdSpecified ? analyte.ConcentrationRsd : Double.NaN,
                                                     UnfactoredConcentration = analyte.UnfactoredConcentrationSpecified ? analyte.UnfactoredConcentration : Double.NaN,
                                                     UnfactoredConcentrationRSD = analyte.UnfactoredConcentrationRsdSpecified ? analyte.UnfactoredConcentrationRsd : Double.NaN,
                                                     IsInternalStandard = analyte.IsInternalStandardSpecified ? analyte.IsInternalStandard : false,
                                                     InternalStandardIntensity = analyte.InternalStandardIntensitySpecified ? analyte.InternalStandardIntensity : Double.NaN
                                                 });
                }

                sampleDataModelList.Add(sampleDataModel);
            }

            return sampleDataModelList;      
        }

    }
}
