/*
 * Writes GPSA measurement results (spectrogram, peak table or marker table) to CSV, and loads
 * trace data into the X/Y buffers inherited from TraceDataFile. The constructor that takes a trace
 * count sizes one Y row and one start time per stored trace. LoadData fills those slots from a
 * time-plot result, and both the spectrogram path of Write and LoadSpectrogramData read them back.
 * The table paths write a header, the reference level and related settings, all looked up by name
 * in the data dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BriroDor.Types;
using System.IO;
using BriroDor.InstInterfaces;
using System.Globalization;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.GPSA
{
    public class MeasResultsDataFile : TraceDataFile
    {
        private IDataDictionary m_data;
        private IEnumParameterArray m_MarkerMode;
        private IIntParameterArray m_MarkerTrace;
        private IEnumParameterArray m_XAxisScale;
        private ITimeFreqParameterArray m_XVal;
        private IMarkerYParameterArray m_YVal;
        private IEnumParameterArray m_MarkerFunction;
        private ITimeFreqParameterArray m_FuncWidth;

        // This is used for the Spectogram type
        private int m_numOfStoredTraces;

        protected const string m_resultTypeLabel = "Result Type";
        protected const string m_refLevel = "Ref Level";
        protected const string m_peakThresholdLabel = "Peak Threshold";
        protected const string m_peakThresholdStateLabel = "Peak Threshold State";
        protected const string m_peakExcursionLabel = "Peak Excursion";
        protected const string m_peakExcursionStateLabel = "Peak Excursion State";
        protected const string m_displayLine = "Display Line";
        protected const string m_peakReadout = "Peak Readout";
        protected const string m_peakSort = "Peak Sort";

        /// <summary>
        /// This constructor leaves the trace count at zero and allocates no Y rows or start times
        /// itself. As a result, the spectrogram path of Write emits no DATA blocks and
        /// LoadSpectrogramData returns an empty array.
        /// </summary>
        public MeasResultsDataFile(IDataDictionary data) : base(BriroDor.Types.DataFileType.MeasResult)
        {
            m_data = data;
            m_numOfStoredTraces = 0; // value isn't really used.
            Initialize();
        }

        /// <summary>
        /// Allocates numOfStoredTraces start times and Y rows of 1001 points each as initial
        /// storage; LoadData may later replace rows with arrays sized to the loaded data.
        /// </summary>
        public MeasResultsDataFile(IDataDictionary data, int numOfStoredTraces) : base(BriroDor.Types.DataFileType.MeasResult)
        {
            m_data = data;
            m_numOfStoredTraces = numOfStoredTraces;
            Initialize();

            _dataStartTimes = new double[numOfStoredTraces];

            // Initialize Y data dimension
            _yData = new double[numOfStoredTraces][];
            for (int j = 0; j < numOfStoredTraces; j++)
            {
                _yData[j] = new double[1001];
            }
        }

        /// <summary>
        /// Looks up the marker parameter arrays once by name and keeps them for the object's
        /// lifetime. Both constructors call this after m_data is assigned, because every lookup
        /// goes through m_data.
        /// </summary>
        private void Initialize()
        {
            m_MarkerMode = m_data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_MarkerTrace = m_data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            m_XAxisScale = m_data.SafeGet<IEnumParameterArray>("MarkerXReadOut");
            m_XVal = m_data.SafeGet<ITimeFreqParameterArray>("MarkerX");
            m_YVal = m_data.SafeGet<IMarkerYParameterArray>("MarkerY");
            m_MarkerFunction = m_data.SafeGet<IEnumParameterArray>("MarkerFunction");
            m_FuncWidth = m_data.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
        }

        /// <summary>
        /// Chooses the layout from the current GpsaMeasResultType value. A spectrogram gets a
        /// result-type line, the pre-data, the spectrogram time information and one timed DATA
        /// block per stored trace. The other types get the shared header, the reference level,
        /// common settings and axis units. Returns true after the stream is closed.
        /// </summary>
        public override bool Write(string filename)
        {
            StreamWriter sw = new StreamWriter(filename);
            IEnumParameter eparm = m_data.SafeGet<IEnumParameter>("GpsaMeasResultType");
            GpsaMeasResultType resultType = (GpsaMeasResultType)eparm.Value;

            if (resultType == GpsaMeasResultType.Spectrogram)
            {
                int numTraces = m_numOfStoredTraces;
                sw.WriteLine(m_resultTypeLabel + ",Spectrogram");

                // write all the spectrogram preceding data
                WritePreData(sw);

                WriteSpectrogramTime(sw);

                //Write the data
                for (int i = 0; i < numTraces; i++)
                {
                    WriteData(sw, i, true);
                }
            }
            else
            {
                //write header info
                WriteHeader(sw);

                // Result types other than PeakTable and MarkerTable write no result-type line
                // here.
                if (resultType == GpsaMeasResultType.PeakTable)
                {
                    sw.WriteLine(MeasResultsDataFile.m_resultTypeLabel + ",Peak Table");
                }
                else if (resultType == GpsaMeasResultType.MarkerTable)
                {
                    sw.WriteLine(m_resultTypeLabel + ",Marker Table");
                }

                // now write the Ref level
                double refLevel = m_data.SafeGet<IAmplitudeParameter>("YRefValue").Value;
                sw.WriteLine(m_refLevel + "," + refLevel.ToString(CultureInfo.InvariantCulture));

                WriteCommonParams(sw);
                WriteXYAxisUnits(sw);   // write the x-y axis units

                // Peak search settings are written only for peak tables, and each boolean is
                // written as the text On or Off.
                if (resultType == GpsaMeasResultType.PeakTable)
                {
                    // now write the Peak parameters
                    double peakThreshold = m_data.SafeGet<IAmplitudeParameter>("PeakThreshold").Value;
                    bool peakThresholdOn = m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value;
                    string peakThresholdStateString = "On";
                    if (!peakThresholdOn)
                    {
                        peakThresholdStateString = "Off";
                    }

                    double peakExcursion = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
                    bool peakExcursionOn = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
                    string peakExcursionStateString = "On";
                    if (!peakExcursionOn)
                    {
                        peakExcursionStateString = "Off";
                    }

                    double dispLine = m_data.SafeGet<IAmplitudeParameter>("DisplayLineValue").Value;
                    IEnumParameter peakReadout = m_data.SafeGet<IEnumParameter>("PeakReadout");
                    BriroDor.Measurements.PeakSortEnumParam peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");

                    sw.WriteLine(m_peakThresholdLabel + "," + peakThreshold.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine(m_peakThresholdStateLabel + "," + peakThresholdStateString);
                    sw.WriteLine(m_peakExcursionLabel + "," + peakExcursion.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine(m_peakExcursionStateLabel + "," + peakExcursionStateString);
                    sw.WriteLine(m_displayLine + "," + dispLine.ToString(CultureInfo.InvariantCulture));
                    sw.WriteLine(m_peakReadout + "," + peakReadout.FormattedValue);
                    sw.WriteLine(m_peakSort + "," + peakSort.FormattedValue);
                }
            }

            sw.Close();
            return true;
        }

        /// <summary>
        /// Fills the buffers from a time-plot result in this order: header and title, X points with
        /// the frequency offset applied, metadata, then one Y row and one start time per allocated
        /// slot.
        /// </summary>
        public void LoadData(ITimePlots traceResult, TraceMetaData traceMetaData, IImpedanceParameter impedance, double freqOffset, string title)
        {
            _header.LoadData();
            _header.DataHeaderLine2 = title;
            
            // Initialize X data 
            _xData = traceResult.X;
            _xLength = traceResult.NumPoints;
            _dataInitialStartTime = traceResult.UTCAbsoluteStartTime;

            // A zero offset skips the loop. Otherwise each point moves by the offset; for example,
            // 1e9 Hz with a 10e6 offset becomes 1.01e9 Hz.
            if (freqOffset != 0.0)
            {
                for (int i = 0; i < _xLength; i++)
                {
                    _xData[i] = _xData[i] + freqOffset;
                }
            }

            // Initialize unit, onoff value, and etc
            LoadMetaDataToStruct(traceResult, traceMetaData);

            //clean up any old data
            for (int i = 0; i < _yData.Length; i++)
            {
                // The number of slots filled comes from _yData.Length as allocated, not from the
                // result, and slot i takes the Y array for Z index i.
                var yData = traceResult.FindYArrayFromZIndex(i);
                if (_yData[i] == null || _yData.Length != yData.Length)
                {
                    _yData[i] = new double[yData.Length];
                }
                yData.CopyTo(_yData[i]);

                // The data storage is dBm.
                // Y data conversion is needed only when the unit is W or V
                if (_metaData._yUnit != default(AntennaAmplitudeUnit))
                {
                    // ConvertFromDbm works on row i only, so each slot is converted separately
                    // using the same impedance.
                    ConvertFromDbm(impedance, i);
                }

                // Each slot keeps its own start time, which is later written after the DATA tag
                // for that trace.
                _dataStartTimes[i] = traceResult.StartTimeForSlot(i);
            }
        }


        /// <summary>
        /// Builds the spectrogram as text lines: for each stored trace, one header line followed by
        /// _xLength lines of frequency,value. With 3 traces of 1001 points, the array holds 3 ×
        /// 1002 = 3006 lines, which matches its allocation.
        /// </summary>
        public string[] LoadSpectrogramData()
        {
            int numOfTraces = m_numOfStoredTraces;
            int j = 0;
            string[] str = new string[(_xLength + 1) * numOfTraces];


            for (int i = 0; i < numOfTraces; i++)
            {
                StringBuilder stringBuilder;

                // Head of single Trace
                int traceIndex = i;
                int sIndex = 0;
                int eIndex = 1;
                // Trace 0 is tagged DATA and later traces DATA1, DATA2 and so on, each followed by
                // that trace's start time. In both branches sIndex..eIndex covers only trace i, so
                // each data line carries exactly one Y value.
                if (traceIndex > 0)
                {
                    sIndex = traceIndex;
                    eIndex = traceIndex + 1;
                    str[j] = "DATA" + traceIndex + "," + _dataStartTimes[traceIndex].ToString(CultureInfo.InvariantCulture);
                    j++;
                }
                else
                {
                    str[j] = "DATA" + "," + _dataStartTimes[traceIndex].ToString(CultureInfo.InvariantCulture);
                    j++;
                }

                for (int k = 0; k < _xLength; k++)
                {
                    // The X value uses the invariant culture, while the Y value goes through the
                    // SCPI number format.
                    stringBuilder = new StringBuilder(_xData[k].ToString(CultureInfo.InvariantCulture));
                    for (int l = sIndex; l < eIndex; l++)
                    {
                        stringBuilder.Append("," + BriroDor.Application.DataExportSerializerBase.ConvertDoubleToScpiEquivalent(_yData[l][k]));
                    }

                    str[j] = stringBuilder.ToString();
                    j++;
                }
            }

            return str;
        }
    }
}
