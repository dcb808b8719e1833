using BriroDor.Infrastructure;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Export the Peak Table trace results to a Comma Separated Values (CSV) format file.
    /// </summary>
    public class PeakTableExporter : MeasResultExporter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="metaDataCollection"></param>
        public PeakTableExporter(MeasMetaDataCollection metaDataCollection) :
            base(metaDataCollection)
        {
        }

        /// <summary>
        /// PreExport lets the derived class make sure that it needs to export at all, using the current settings.
        /// </summary>
        /// <returns></returns>
        protected override bool PreExport()
        {
            // When this is false, no peak table export is written.
            IBooleanParameter peakTableResultParam = DataDictionary.SafeGet<IBooleanParameter>("PeakTableState");
            return peakTableResultParam.Value;
        }

        /// <summary>
        /// This function exports results data.
        /// Derived classes must override this function
        /// </summary>
        /// <param name="sw"></param>
        protected override void ExportDataHeader(StreamWriterEx sw)
        {
            base.ExportDataHeader(sw);

            // SelectedTrace is 1-based while TraceSpan is 0-based, so trace 1 reads element 0.
            IIntParameter traceNum = DataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            IDoubleParameterArray dateSpanArr = DataDictionary.SafeGet<IDoubleParameterArray>("TraceSpan");

            double span = (double)dateSpanArr[traceNum.Value - 1].Value; // need to decrement the trace number here

            // A span of zero marks zero span, so the X column is labelled Time; any positive span
            // means frequency.
            bool isFreqDomain = span > 0;
            string header = isFreqDomain ? "Peak,Frequency,Amplitude" : "Peak,Time,Amplitude";
            sw.WriteLine(header);
        }

        /// <summary>
        /// Export data.
        /// </summary>
        protected override void ExportData(StreamWriterEx sw)
        {
            IIntParameter traceNum = DataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            IDoubleParameterArray dateSpanArr = DataDictionary.SafeGet<IDoubleParameterArray>("TraceSpan");

            // This must match the header logic, otherwise the column label and the X values would
            // disagree.
            double span = (double)dateSpanArr[traceNum.Value - 1].Value; // need to decrement the trace number here

            bool isFreqDomain = span > 0;

            // number of peaks to export
            const int numPeaks = 20;

            // determine the x suffix and the x format string
            double scaler;
            string xFormatString;
            // The scaler and format string are both out values; the returned suffix is what gets
            // stripped from each X string below.
            string xSuffix = GetPeakTableXFormatString(out xFormatString, out scaler, span, isFreqDomain);

            // determine y format and units
            string yUnit = GetPeakTableYUnitString();

            // loop through and export numPeaks peaks
            for (int i = 0; i < numPeaks; i++)
            {
                // get the X string finalized
                string finalXString = PeakTableStateHelpers.GetFinalXString(
                                                    DataDictionary, 
                                                    i, 
                                                    scaler, 
                                                    xFormatString,
                                                    isFreqDomain);
                // strip the suffix off of teh final X string
                finalXString = ImportExportCommon.UnitToNumber(finalXString, xSuffix);

                // export the data
                sw.WriteLine(string.Format("{0},{1},{2}",
                    (i + 1),
                    finalXString,
                    PeakTableStateHelpers.GetFormattedYString(DataDictionary, i, yUnit)));
            }
        }

        /// <summary>
        /// Do the export format string.
        /// </summary>
        /// <param name="formatString"></param>
        /// <param name="scaler"></param>
        /// <param name="span"></param>
        /// <param name="isFreqDomain"></param>
        /// <returns></returns>
        private string GetPeakTableXFormatString(out string formatString, out double scaler, double span, bool isFreqDomain)
        {
            string xSuffix;
            PeakTableStateHelpers.GetXSuffix(DataDictionary, out scaler, out xSuffix, isFreqDomain);
            // in case this is being exported when not visible...
            formatString = PeakTableStateHelpers.GetXFormatString(DataDictionary, scaler, span);
            return xSuffix;
        }

        /// <summary>
        /// Gets the Peak Table Y unit string
        /// </summary>
        /// <returns></returns>
        private string GetPeakTableYUnitString()
        {
            // A temporary parameter built from the current Y unit and impedance, with fixed
            // 2-digit accuracy, is used only to derive the unit string.
            IAmplitudeParameter amplitudeParam = new AmplitudeParameter();
            amplitudeParam.AmplitudeUnit = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            amplitudeParam.Impedance = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            amplitudeParam.Accuracy = AccuracyFactory.Fixed(2);
            string yUnit = PeakTableStateHelpers.GetYUnit(DataDictionary, amplitudeParam);
            return yUnit;
        }
    }

    /// <summary>
    /// Meta Data for Peak Table Result Export.
    /// </summary>
    public class PeakTableMetaData : MeasMetaDataCollection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        public PeakTableMetaData(IDataDictionary data) : 
            base(data)
        {
        }

        /// <summary>
        /// Initialize all the MetaData needed before exporting peak table.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // And let the framework know which data it will need to fetch and export.
            Add(new MetaData("Peak Threshold", "PeakThreshold"));
            Add(new MetaData("Peak Threshold State", "PeakThresholdOn"));
            Add(new MetaData("Peak Excursion", "PeakExcursion"));
            Add(new MetaData("Peak Excursion State", "PeakExcursionOn"));
            Add(new MetaData("Display Line", "DisplayLineValue"));
            // These two entries pass the dictionary plus a flag that the other entries do not; see
            // MetaData for its meaning.
            Add(new MetaData("Peak Readout", "PeakReadout", DataDictionary, true));
            Add(new MetaData("Peak Sort", "PeakSort", DataDictionary, true));
        }
    }
}
