/*
 * Turns the current GPSA measurement state into result text. The text is a peak table, a marker
 * table, a spectrogram or a density result, chosen by the GpsaMeasResultType parameter in the
 * shared data dictionary. The constructor sets the key lists and display names that the base class
 * uses for the settings header. A ValueChanged handler swaps the header line and key list when the
 * result type changes. AddResults builds rows in memory as numeric results. DoExport, under two
 * locks, lets the trace adapter write to the file first and then appends a DATA section holding
 * the same rows, built by per-marker cell helpers that read parallel marker arrays by zero-based
 * slot.
 */
using System;
using System.Linq;
using BriroDor.MacUtilities;
using System.Globalization;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using System.IO;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.GPSA
{
    /// <summary>
    /// Base non-abstract implementation of Meas Result Serializer for GPSA Apps.
    ///     Should work for all gpsa's, but specific applications may want to derive from it for special cases.
    /// </summary>
    public class GpsaMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Settings keys for the peak-table result. The list is the same as _MkrKeys, in the same
        /// order, followed by seven peak-search and display-line keys: threshold, threshold state,
        /// excursion, excursion state, display line, readout and sort. The constructor hands this
        /// array to the base, so it is the key set in effect until the result type changes.
        /// </summary>
        static string[] _PkKeys = new string[]
			{
			    "YRefValue",
			    "Sweep Points",
			    "Sweep Time",
			    "Start Frequency UI",
			    "Stop Frequency UI",
			    "Average Counter",
                "Average Type",
			    "Resolution Band Width",
                "Resolution Bandwidth Shape",
                "Resolution Bandwidth Filter Bandwidth",
			    "Video Bandwidth",
			    "SweepTypeUI",
			    "X Axis Scale",
                "Internal Preamp Mode",
                "Internal Preamp Band",
			    "TriggerSource",
			    "Trigger Level",
			    "Trigger Slope",
			    "Trigger Delay",
                "Phase Noise Opt",
                "Swept IF Gain",
			    "FftIFGain",
			    "Input Coupling",
			    "FftWidth",
			    "Ext. FreqRef",
			    "Input Aref",
			    "Input Port",
			    "Input Coupling",
			    "FrontEnd Gain",
			    "FrontEnd Gain Mode",
			    "Mechanical Atten",
			    "ReferenceLevelOffsetUI",
			    "ExtGainDb",
			    "X Axis Unit",
			    "Y Axis Unit",
			    "PeakThreshold",
			    "PeakThresholdOn",
			    "PeakExcursion",
			    "PeakExcursionOn",
                "DisplayLineValue",
                "PeakReadout",
                "PeakSort"};

        /// <summary>
        /// Settings keys shared by the marker table, spectrogram and density results; the
        /// peak-search and display-line entries of _PkKeys are left out.
        /// </summary>
        static string[] _MkrKeys = new string[]
			{
			    "YRefValue",
			    "Sweep Points",
			    "Sweep Time",
			    "Start Frequency UI",
			    "Stop Frequency UI",
			    "Average Counter",
                "Average Type",
			    "Resolution Band Width",
                "Resolution Bandwidth Shape",
                "Resolution Bandwidth Filter Bandwidth",
			    "Video Bandwidth",
			    "SweepTypeUI",
			    "X Axis Scale",
                "Internal Preamp Mode",
                "Internal Preamp Band",
			    "TriggerSource",
			    "Trigger Level",
			    "Trigger Slope",
			    "Trigger Delay",
                "Phase Noise Opt",
                "Swept IF Gain",
			    "FftIFGain",
			    "Input Coupling",
			    "FftWidth",
			    "Ext. FreqRef",
			    "Input Aref",
			    "Input Port",
			    "Input Coupling",
			    "FrontEnd Gain",
			    "FrontEnd Gain Mode",
			    "Mechanical Atten",
			    "ReferenceLevelOffsetUI",
			    "ExtGainDb",
			    "X Axis Unit",
			    "Y Axis Unit"
			};

        /// <summary>
        /// The type of measurement result: Peak Table, Marker Table etc.
        /// </summary>
        protected IEnumParameter _measResultType;

        /// <summary>
        /// Supplies the spectrogram rows to AddResults and performs the file write in
        /// DoExportCustom for every export branch.
        /// </summary>
        protected UserTracesAdapter _traceAdapter;

        /// <summary>
        /// Passed to MarkerTableUtil so that the marker Y readings can be refreshed before a marker
        /// table is built.
        /// </summary>
        protected GpsaEngine _engine;

        /// <summary>
        /// Requires the data dictionary to hold a GpsaMeasResultType enum parameter, because the
        /// constructor subscribes to it; the other collaborators are stored as given.
        /// </summary>
        public GpsaMeasResultSerializer(
			object measSyncObject,
			IDataDictionary data,
            GpsaEngine engine,
            UserTracesAdapter traceAdapter,
			string appName,
			string measName)
			: base(measSyncObject, _PkKeys, data, appName, measName)
		{
            _engine = engine;
            _traceAdapter = traceAdapter;

            // For GPSA everything must be translated
            this.NameConversionTable.Add("YRefValue", "Ref Level");
            // Each entry maps an internal dictionary key to the label written in the settings
            // header. Keys such as Sweep Time, Trigger Level or X Axis Scale get no entry here.
            this.NameConversionTable.Add("Sweep Points", "Number of Points");
            this.NameConversionTable.Add("Start Frequency UI", "Start Frequency");
            this.NameConversionTable.Add("Stop Frequency UI", "Stop Frequency");
            this.NameConversionTable.Add("Average Counter", "Average Count");
            this.NameConversionTable.Add("Resolution Band Width", "RBW");
            this.NameConversionTable.Add("Resolution Bandwidth Shape", "RBW Filter");
            this.NameConversionTable.Add("Resolution Bandwidth Filter Bandwidth", "RBW Filter BW");
            this.NameConversionTable.Add("Video Bandwidth", "VBW");
            this.NameConversionTable.Add("SweepTypeUI", "Sweep Type");
            this.NameConversionTable.Add("Internal Preamp Mode", "PreAmp State");
            this.NameConversionTable.Add("Internal Preamp Band", "PreAmp Band");
            this.NameConversionTable.Add("TriggerSource", "Trigger Source");
            this.NameConversionTable.Add("Phase Noise Opt", "Phase Noise Optimization");
            this.NameConversionTable.Add("FftWidth", "FFT Width");
            this.NameConversionTable.Add("FftIFGain", "FFT If Gain");
            this.NameConversionTable.Add("Input Port", "Input");
            this.NameConversionTable.Add("Input Aref", "RF Calibrator");
            this.NameConversionTable.Add("Input Coupling", "RF Coupling");
            this.NameConversionTable.Add("Mechanical Atten", "Attenuation");
            this.NameConversionTable.Add("FrontEnd Gain", "AutoFrontEnd Gain");
            this.NameConversionTable.Add("FrontEnd Gain Mode", "AutoFrontEnd Gain Mode");
            this.NameConversionTable.Add("ReferenceLevelOffsetUI", "Ref Level Offset");
            this.NameConversionTable.Add("Ext. FreqRef", "Ext Ref");
            this.NameConversionTable.Add("ExtGainDb", "External Gain");
            this.NameConversionTable.Add("Y Axis Unit", "Y Axis Units");
            this.NameConversionTable.Add("PeakExcursion", "Peak Excursion");
            this.NameConversionTable.Add("PeakExcursionOn", "Peak Excursion State");
            this.NameConversionTable.Add("PeakThreshold", "Peak Threshold");
            this.NameConversionTable.Add("PeakThresholdOn", "Peak Threshold State");
            this.NameConversionTable.Add("PeakSort", "Peak Sort");
            this.NameConversionTable.Add("PeakReadout", "Peak Readout");
            this.NameConversionTable.Add("DisplayLineValue", "Display Line");

            // The subscription makes the header and key list follow later changes of the result
            // type. The handler is not invoked here, so the peak key array passed to the base
            // stays in effect until the first change.
            _measResultType = _dataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType");
            _measResultType.ValueChanged += resultType_ValueChanged;

            // Runs after the fields, the conversion table and the subscription are set, so an
            // override can rely on all of them.
            Initialize(data);
		}

        /// <summary>
        /// Hook for derived serializers, called once at the end of the constructor; the base
        /// version does nothing.
        /// </summary>
        protected virtual void Initialize(IDataDictionary data)
        {
        }

        private void resultType_ValueChanged(object sender, EventArgs e)
        {
            // Any value other than peak table, marker table or spectrogram is labelled Density.
            // The header line and key array are replaced together, so both describe the same
            // result type. Spectrogram and density reuse the marker key list.
            GpsaMeasResultType measResultType = (GpsaMeasResultType)_measResultType.Value;
            if (measResultType == GpsaMeasResultType.PeakTable)
            {
                _preParamHeader = "Result Type, Peak Table";
                _keys = _PkKeys;
            }
            else if (measResultType == GpsaMeasResultType.MarkerTable)
            {
                _preParamHeader = "Result Type, Marker Table";
                _keys = _MkrKeys;
            }
            else if (measResultType == GpsaMeasResultType.Spectrogram)
            {
                _preParamHeader = "Result Type, Spectrogram";
                _keys = _MkrKeys;
            }
            else
            {
                _preParamHeader = "Result Type, Density";
                _keys = _MkrKeys;
            }
        }

        protected override void AddResults()
        {
            // Reads the result type fresh from the dictionary rather than from the _measResultType
            // field. Each branch adds rows only when its result-state flag is true; otherwise
            // nothing is added for that call.
            GpsaMeasResultType measResultType = (GpsaMeasResultType)_dataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType").Value;

            if (measResultType == GpsaMeasResultType.PeakTable)
            {
                IBooleanParameter pkTableResult = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableState");

                if (pkTableResult.Value)
                {
                    var selectedTraceIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
                    var traceSpans = _dataDictionary.SafeGet<IDoubleParameterArray>("TraceSpan");
                    // SelectedTrace is one-based, so trace 1 reads TraceSpan[0]. A positive span
                    // means a swept frequency axis. A span of zero or less gives a time axis and
                    // the Time column header.
                    var span = traceSpans[selectedTraceIndex.Value - 1].Value;
                    bool isFreq = (span > 0);

                    string paramHeader = "Peak,Frequency,Amplitude";
                    if (!isFreq)
                    {
                        paramHeader = "Peak,Time,Amplitude";
                    }

                    // The table always has 20 rows plus the header, however many peaks were found;
                    // what an empty slot prints is decided by PeakTableStateHelpers.
                    int peakCount = 20;
                    string scaleString;
                    double scaler;
                    // The return value is the X unit suffix, while the out format string lands in
                    // scaleString and the out divider lands in scaler. Those two feed
                    // GetFinalXString, and the suffix feeds UnitToNumber.
                    string xFormat = GetPeakTableXFormatString(out scaleString, out scaler, span, isFreq);
                    string unitString = GetPeakTableYUnitString();

                    string[] results = new string[peakCount + 1];
                    results[0] = paramHeader;

                    for (int i = 0; i < peakCount; ++i)
                    {
                        string xString = PeakTableStateHelpers.GetFinalXString(_dataDictionary, i, scaler, scaleString, isFreq);
                        // Appends the exponent matching the suffix so the number is in base units;
                        // for example a displayed 1.5 with suffix GHz becomes 1.5E+09.
                        xString = UnitToNumber(xString, xFormat);

                        // Row layout is the one-based peak number, then X, then the formatted
                        // amplitude, comma-separated; the peak number uses the invariant culture
                        // so it never picks up local digits.
                        results[i + 1] = (i + 1).ToString(CultureInfo.InvariantCulture) + ","
                            + xString + ","
                            + PeakTableStateHelpers.GetFormattedYString(_dataDictionary, i, unitString);
                    }

                    AddMeasResult((int)MeasResultType.Numeric, results);
                }
            }

            else if (measResultType == GpsaMeasResultType.MarkerTable)
            {
                // MarkerTableResult gates the marker table the same way PeakTableState gates the
                // peak table.
                IBooleanParameter mkrTableResult = _dataDictionary.SafeGet<IBooleanParameter>("MarkerTableResult");

                if (mkrTableResult.Value)
                {
                    // update the annotation because it needs to be marker independent
                    MarkerTableUtil.TableYUpdateMarkerY(_dataDictionary, _engine);

                    // default
                    string paramHeader = "MKR,MODE,TRC,SCL,X,Y,FUNCTION,FUNCTION WIDTH,FUNCTION VALUE,FUNCTION UNIT";
                    // TableYUpdateMarkerY has to run before this loop because YCell reads
                    // MarkerTableY, which it refreshes. Twelve marker slots are always written,
                    // including Off markers, whose cells fall back to 0, Off or Frequency.
                    int countMkrs = 12;

                    string[] results = new string[countMkrs + 1];
                    results[0] = paramHeader;

                    for (int i = 0; i < countMkrs; ++i)
                    {
                        // default values
                        string modeString = ModeCell(i);
                        // MarkerTraceNum and the other marker arrays are indexed by the zero-based
                        // slot i, while the printed marker number is i + 1.
                        string traceString = _dataDictionary.SafeGet<IIntParameterArray>("MarkerTraceNum")[i].Value.ToString(CultureInfo.InvariantCulture);
                        string scaleString = ScaleCell(i);
                        // E4 with the invariant culture gives scientific notation with four
                        // decimals and a three-digit exponent; for example 1e9 becomes
                        // 1.0000E+009.
                        string xString = string.Format(CultureInfo.InvariantCulture, "{0:E4}",XCell(i));
                        string yString = string.Format("{0:E2}",YCell(i));
                        string funcString = FuncCell(i);
                        string funcWidthString = string.Format(CultureInfo.InvariantCulture, "{0:E4}",FuncWidthCell(i));
                        string funcValueString = FuncValueCell(i);
                        string funcUnitString = FuncUnitCell(i);

                        results[i + 1] = (i + 1).ToString(CultureInfo.InvariantCulture) + "," +
                                         modeString + "," +
                                         traceString + "," +
                                         scaleString + "," +
                                         xString + "," +
                                         yString + "," +
                                         funcString + "," +
                                         funcWidthString + "," +
                                         funcValueString + "," +
                                         funcUnitString;
                    }

                    AddMeasResult((int)MeasResultType.Numeric, results);
                }
            }

            else if (measResultType == GpsaMeasResultType.Spectrogram)
            {
                IBooleanParameter spectResult = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");

                if (spectResult.Value)
                {
                    // The trace adapter builds the spectrogram rows, which are added as one
                    // numeric result without change.
                    String[] dataStrings = _traceAdapter.DoGetSpectrogramResults();
                    AddMeasResult((int)MeasResultType.Numeric, dataStrings);
                }
            }

            else if (measResultType == GpsaMeasResultType.Density)
            {
                // Unlike the other branches, this one reads with the indexer and as, so a missing
                // or non-boolean DensityResultState gives null and the branch is skipped instead
                // of going through SafeGet.
                IBooleanParameter densResult = _dataDictionary["DensityResultState"] as IBooleanParameter;
                if (densResult != null)
                {
                    if (densResult.Value)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Appends the selected result to the file at path. Returns false when that result's state
        /// flag is off, when the density flag is absent, or when the adapter reports failure in the
        /// spectrogram and density branches.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            // Pauses the calling thread for 25 ms before any lock is taken.
            System.Threading.Thread.Sleep(25);

            bool wasExportSucceed = false;
            // Takes the measurement lock first and the data-object lock second. Other code that
            // holds both must take them in this order to avoid deadlock. The early return false
            // statements inside release both locks on exit.
            lock (_measSyncRoot)
            {
            lock (DataObject.SyncRoot)
            {
                GpsaMeasResultType measResultType = (GpsaMeasResultType)_dataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType").Value;

                if (measResultType == GpsaMeasResultType.PeakTable)
                {
                    IBooleanParameter pkTableResult = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableState");
                    // DeltaToLimitOn adds a fourth column. It is read for the header here and
                    // again for each row below.
                    IBooleanParameter deltaToLimitOn = _dataDictionary.SafeGet<IBooleanParameter>("DeltaToLimitOn");

                    if (pkTableResult.Value == false)
                    {
                        return false;
                    }

                    var selectedTraceIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
                    var traceSpans = _dataDictionary.SafeGet<IDoubleParameterArray>("TraceSpan");
                    var span = traceSpans[selectedTraceIndex.Value - 1].Value;
                    bool isFreq = (span > 0);

                    // The adapter export runs before the DATA section is appended. In this branch
                    // the table is written whatever the adapter returns.
                    DoExportCustom(path, index, GpsaMeasResultType.PeakTable);

                    string paramHeader = "Peak,Frequency,Amplitude";
                    if (!isFreq)
                    {
                        paramHeader = "Peak,Time,Amplitude";
                    }
                    if (deltaToLimitOn.Value)
                    {
                        paramHeader += ",Delta to Limit";
                    }

                    // The true argument opens path in append mode and creates the file if it is
                    // absent, so whatever the adapter wrote stays ahead of the DATA block.
                    StreamWriter stream = new StreamWriter(path, true);
                    stream.WriteLine("DATA");
                    stream.WriteLine(paramHeader);

                    int peakCount = 20;
                    string scaleString;
                    double scaler;
                    string xFormat = GetPeakTableXFormatString(out scaleString, out scaler, span, isFreq);
                    string unitString = GetPeakTableYUnitString();

                    for (int i = 0; i < peakCount; ++i)
                    {
                        string xString = PeakTableStateHelpers.GetFinalXString(_dataDictionary, i, scaler, scaleString, isFreq);
                        xString = UnitToNumber(xString, xFormat);

                        // Same row layout as in AddResults, plus an optional Delta to Limit cell
                        // formatted with an empty unit string.
                        stream.Write(((int)(i + 1)).ToString(CultureInfo.InvariantCulture) + ",");
                        stream.Write(xString + ",");
                        stream.Write(PeakTableStateHelpers.GetFormattedYString(_dataDictionary, i, unitString));

                        if (deltaToLimitOn.Value)
                        {
                            stream.Write("," + PeakTableStateHelpers.GetFormattedDeltaString(_dataDictionary, i, ""));
                        }

                        stream.WriteLine();
                    }

                    stream.Close();
                    // Here success means that the table rows were written.
                    wasExportSucceed = true;
                }
                else if (measResultType == GpsaMeasResultType.MarkerTable)
                {
                    IBooleanParameter mkrTableResult = _dataDictionary.SafeGet<IBooleanParameter>("MarkerTableResult");

                    if (mkrTableResult.Value == false)
                    {
                        return false;
                    }

                    // update the annotation because it needs to be marker independent
                    MarkerTableUtil.TableYUpdateMarkerY(_dataDictionary, _engine);

                    // Runs after TableYUpdateMarkerY and before the writer is opened, so the
                    // adapter output precedes the DATA header as in the peak branch.
                    DoExportCustom(path, index, GpsaMeasResultType.MarkerTable);

                    string paramHeader = "MKR,MODE,TRC,SCL,X,Y,FUNCTION,FUNCTION WIDTH,FUNCTION VALUE,FUNCTION UNIT";

                    StreamWriter stream = new StreamWriter(path, true);
                    stream.WriteLine("DATA");
                    stream.WriteLine(paramHeader);

                    // As in AddResults, all twelve slots are written one row each, with Off
                    // markers given default cells.
                    int countMkrs = 12;


                    for (int i = 0; i < countMkrs; ++i)
                    {
                        // default values
                        string modeString = ModeCell(i);
                        int idx = _dataDictionary.SafeGet<IIntParameterArray>("MarkerTraceNum")[i].Value;
                        string traceString = idx.ToString();
                        string scaleString = ScaleCell(i);
                        double Xdouble = XCell(i);
                        string yDouble = YCell(i);

                        string funcString = FuncCell(i);
                        double funcWidthDouble = FuncWidthCell(i);
                        string funcValueString = FuncValueCell(i);
                        string funcUnitString = FuncUnitCell(i);

                        stream.Write(((int)(i + 1)).ToString(CultureInfo.InvariantCulture) + ",");
                        stream.Write(modeString + ",");
                        stream.Write(traceString + ",");
                        stream.Write(scaleString + ",");
                        // X and function width use the same invariant E4 format as AddResults. The
                        // Y and function value cells carry the text read from their formatted
                        // parameters.
                        stream.Write(string.Format(CultureInfo.InvariantCulture, "{0:E4},", Xdouble));
                        stream.Write("{0:E2},", yDouble);
                        stream.Write(funcString + ",");
                        stream.Write(string.Format(CultureInfo.InvariantCulture, "{0:E4},", funcWidthDouble));
                        stream.Write(funcValueString + ",");
                        stream.WriteLine(funcUnitString);
                    }

                    stream.Close();
                    wasExportSucceed = true;
                }
                else if (measResultType == GpsaMeasResultType.Spectrogram)
                {
                    IBooleanParameter spectResult = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");

                    if (spectResult.Value == false)
                    {
                        return false;
                    }

                    // Spectrogram export is done entirely by the trace adapter, and its success
                    // flag becomes the return value.
                    wasExportSucceed = DoExportCustom(path, index, GpsaMeasResultType.Spectrogram);
                }
                else
                {
                    // This branch covers every result type not matched above, not only Density. A
                    // missing or non-boolean DensityResultState leaves the return value false.
                    IBooleanParameter densResult = _dataDictionary["DensityResultState"] as IBooleanParameter;
                    if (densResult != null)
                    {
                        if (densResult.Value == false)
                        {
                            return false;
                        }

                        // Export distribution results to file
                        wasExportSucceed = DoExportCustom(path, index, GpsaMeasResultType.Density);
                    }
                }
            }
            }

            return wasExportSucceed;
        }

        protected bool DoExportCustom(string path, int index, GpsaMeasResultType resultType)
        {
            // Delegates the file write to the trace adapter and passes back its success flag.
            int selectedExportTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace").Value;
            bool wasSuccess = _traceAdapter.DoExportMeasResults(path, index);
            return wasSuccess;
        }

        /// <summary>
        /// Gets the format string that will be used to form the X value string in the passed in string.\
        /// Need the formatString so that the export function will return full precision value as seen onscreen.
        /// </summary>
        /// <param name="formatString"> out variable for format string to be used on an X value when exporting.</param>
        /// <param name="scaler"> out variable for x axis divider scaling needed.</param>
        /// <param name="span"> trace span. </param>
        /// <param name="isFreqDomain"> flag that indicates if the x-axis is freq domain.</param>
        /// <returns> returns X Unit string. </returns>
        private string GetPeakTableXFormatString(out string formatString, out double scaler, double span, bool isFreqDomain)
        {
            // GetXSuffix must run first because it fills the scaler that GetXFormatString needs to
            // build the format.
            String unitString;

            // get the x suffix first. it sets the x axis unit.
            PeakTableStateHelpers.GetXSuffix(_dataDictionary, out scaler, out unitString, isFreqDomain);

            // now comes the magic x value string.
            formatString = PeakTableStateHelpers.GetXFormatString(_dataDictionary, scaler, span);

            return unitString;
        }

        private string GetPeakTableYUnitString()
        {
            // Y Axis Unit and Impedance come from the dictionary, and the accuracy is fixed at two
            // places before the helper derives the unit text for the amplitude column.
            IAmplitudeParameter amp = new AmplitudeParameter();
            amp.AmplitudeUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            amp.Impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            amp.Accuracy = AccuracyFactory.Fixed(2);

            return PeakTableStateHelpers.GetYUnit(_dataDictionary, amp);
        }

        private string ModeCell(int mkrIndex)
        {
            string modeString;
            // The Delta label carries the reference number from MarkerRef, so reference 2 gives
            // Delta2. Off and any mode not listed give Off.
            MarkerMode mode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;

            switch (mode)
            {
                case MarkerMode.Normal:
                    modeString = "Normal";
                    break;

                case MarkerMode.Delta:
                    int refIdx = _dataDictionary.SafeGet<IIntParameterArray>("MarkerRef")[mkrIndex].Value;
                    modeString = "Delta" + refIdx.ToString(CultureInfo.InvariantCulture);
                    break;

                case MarkerMode.Fixed:
                    modeString = "Fixed";
                    break;

                case MarkerMode.Off:
                default:
                    modeString = "Off";
                    break;
            }
            return modeString;
        }

        private string ScaleCell(int mkrIndex)
        {
            string scaleString;
            MarkerMode mode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            MarkerReadOutType readOut = (MarkerReadOutType)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerXReadOut")[mkrIndex].Value;

            // An Off marker reports Frequency whatever its readout. Otherwise each readout type
            // maps to a label, and unknown values fall back to Frequency.
            if (mode == MarkerMode.Off)
            {
                scaleString = "Frequency";
            }
            else
            {
                switch (readOut)
                {
                    case MarkerReadOutType.Frequency:
                        scaleString = "Frequency";
                        break;

                    case MarkerReadOutType.InverseFrequency:
                        scaleString = "Inverse Time";
                        break;

                    case MarkerReadOutType.InverseTime:
                        scaleString = "Inverse Frequency";
                        break;

                    case MarkerReadOutType.Time:
                        scaleString = "Time";
                        break;

                    default:
                        scaleString = "Frequency";
                        break;
                }
            }
            return scaleString;
        }

        private double XCell(int mkrIndex)
        {
            // The annotated X value is reported as read, except for Off markers, which report 0 so
            // that the row still has a number.
            double xValue = _dataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerXAnnot")[mkrIndex].Value;
            MarkerMode mode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;

            if (mode == MarkerMode.Off)
            {
                xValue = 0;
            }
            return xValue;
        }

        // Gets the value out of the next to last marker annotation
        // Since actual readings might need to be used to compare with
        // limits
        private string YCell(int mkrIndex)
        {
            // Off markers give the text 0. Other markers take the part before the first space of
            // the MarkerTableY formatted text, so -12.34 dBm yields -12.34.
            MarkerMode mode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            string yString = "0";

            if (mode != MarkerMode.Off)
            {
                yString = _dataDictionary.SafeGet<IMarkerYParameterArray>("MarkerTableY")[mkrIndex].FormattedValue;
                yString = ExtractFromFormattedValue(yString);
            }

            return yString;
        }

        /// <summary>
        /// Splits on single spaces: element 0 is the number and element 1 is the unit. Text with no
        /// space comes back whole when returnUnit is false. When returnUnit is true the text must
        /// contain a space, or reading element 1 throws IndexOutOfRangeException. A leading space
        /// makes element 0 empty.
        /// </summary>
        private static string ExtractFromFormattedValue(string formattedValue, bool returnUnit=false)
        {
            string str = "";
            string[] strArr = formattedValue.Split(' ');

            if (returnUnit)
            {
                str = strArr[1];
            }
            else
            {
                str = strArr[0];
            }

            return str;
        }

        private string FuncCell(int mkrIndex)
        {
            string functionString = "Off";
            // Gives Off when either the marker or its band function is off. Density keeps its enum
            // name, and every other function gets a prefix, so Power gives Band Power.
            BandFunctionMode mode = (BandFunctionMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[mkrIndex].Value;
            MarkerMode mkrMode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;

            if ((mkrMode == MarkerMode.Off) || (mode == BandFunctionMode.Off))
            {
                functionString = "Off";
            }
            else if (mode == BandFunctionMode.Density)
            {
                functionString = mode.ToString();
            }
            else
            {
                functionString = "Band " + mode.ToString();
            }

            return functionString;
        }

        private double FuncWidthCell(int mkrIndex)
        {
            // The width comes from MarkerWidthKey and is zeroed for Off markers, as in XCell.
            double funcWidth = _dataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerWidthKey")[mkrIndex].Value;
            MarkerMode mode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;

            if (mode == MarkerMode.Off)
            {
                funcWidth = 0;
            }

            return funcWidth;
        }

        private string FuncValueCell(int mkrIndex)
        {
            BandFunctionMode mode = (BandFunctionMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[mkrIndex].Value;
            MarkerMode mkrMode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            string funcValueString = "0";

            // A value is reported only when both the marker and its function are on. It is the
            // number part of the MarkerY formatted text; otherwise the cell is 0.
            if (!(mkrMode == MarkerMode.Off) && !(mode == BandFunctionMode.Off))
            {
                funcValueString = _dataDictionary.SafeGet<IMarkerYParameterArray>("MarkerY")[mkrIndex].FormattedValue;
                funcValueString = ExtractFromFormattedValue(funcValueString);
            }

            return funcValueString;
        }

        private string FuncUnitCell(int mkrIndex)
        {
            // Delta markers get a relative unit derived from the band functions of the marker and
            // of its reference. Other markers get the Y axis unit, either as is for Power or with
            // a per-Hz suffix.
            string funcUnitString = "None";
            IAmplitudeUnitParameter unit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            AntennaAmplitudeUnit yAxisUnit = unit.Value;

            BandFunctionMode mode = (BandFunctionMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[mkrIndex].Value; // unit of mkrIndex being handled
            // MarkerRef is one-based, so reference 1 reads slot 0. The reference's function and
            // mode are read for every marker before the Off check below.
            int refMkrIndex = _dataDictionary.SafeGet<IIntParameterArray>("MarkerRef")[mkrIndex].Value - 1;
            BandFunctionMode refMode = (BandFunctionMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction")[refMkrIndex].Value; // unit of reference marker
            MarkerMode mkrMode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[mkrIndex].Value;
            MarkerMode refMkrMode = (MarkerMode)_dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode")[refMkrIndex].Value;

            // An Off function gives None even for delta markers. Because of this return,
            // BandFunctionRelativeUnit never receives Off as funcMode from this method.
            if (mode == BandFunctionMode.Off)
            {
                funcUnitString = "None";
                return funcUnitString;
            }

            if (mkrMode == MarkerMode.Delta)
            {
                funcUnitString = BandFunctionRelativeUnit(yAxisUnit, mode, refMode);
            }
            else
            {
                if (mode == BandFunctionMode.Power)
                {
                    funcUnitString = unit.FormattedValue;
                }
                else if ((yAxisUnit == AntennaAmplitudeUnit.WPerHertz)
                    || (yAxisUnit == AntennaAmplitudeUnit.V)
                    || (yAxisUnit == AntennaAmplitudeUnit.W)
                    || (yAxisUnit == AntennaAmplitudeUnit.A)
                    || (yAxisUnit == AntennaAmplitudeUnit.RootWPerHertz))
                {
                    funcUnitString = unit.FormattedValue + "/Hz";
                }
                else
                {
                    funcUnitString = unit.FormattedValue + "/root-Hz";
                }
            }
            return funcUnitString;
        }

        /// <summary>
        /// Turns a scaled number into base units by appending an exponent chosen from the suffix
        /// text. The checks run top to bottom and the first match wins. Contains is case-sensitive,
        /// so the MHz/Ms test and the later ms test do not overlap. A suffix matching none of them,
        /// such as Hz or s, leaves the number unchanged.
        /// </summary>
        private string UnitToNumber(string numString, string unitString)
        {
            string numScaled = "";

            const string mu = "µ";

            if (unitString.Contains("GHz") || unitString.Contains("Gs"))
            {
                numScaled = numString + "E+09";
            }
            else if (unitString.Contains("MHz") || unitString.Contains("Ms"))
            {
                numScaled = numString + "E+06";
            }
            else if (unitString.Contains("kHz") || unitString.Contains("ks"))
            {
                numScaled = numString + "E+03";
            }
            else if (unitString.Contains("ms"))
            {
                numScaled = numString + "E-03";
            }
            else if (unitString.Contains(mu + "s") || unitString.Contains("us")) // handle whatever comes back
            {
                numScaled = numString + "E-06";
            }
            else if (unitString.Contains("ns"))
            {
                numScaled = numString + "E-09";
            }
            else if (unitString.Contains("ps"))
            {
                numScaled = numString + "E-12";
            }
            else
            {
                numScaled = numString;
            }

            return numScaled;
        }

        /// <summary>
        /// Picks the unit of a delta reading from whether the marker's function and the reference's
        /// function are power-type, meaning Off or Power. Log units are tested before power units,
        /// so dBm, which is in both lists, always takes the log branch. For example, marker
        /// function Density with reference Power and Y unit dBm gives dB/Hz.
        /// </summary>
        private string BandFunctionRelativeUnit(AntennaAmplitudeUnit yUnit, BandFunctionMode funcMode, BandFunctionMode refFuncMode)
        {
            string unitString = "";

            if (!IsPowerFunction(funcMode))
            {
                if (IsPowerFunction(refFuncMode))
                {
                    if (IsLogUnit(yUnit))
                    {
                        unitString = "dB/Hz";
                    }
                    else if (IsPowerUnit(yUnit))
                    {
                        unitString = "/Hz";
                    }
                    else if (!IsLogUnit(yUnit))
                    {
                        unitString = "/√Hz";
                    }
                }
                else
                {
                    // Both sides are density-type, so the result is a plain ratio: dB for log
                    // units, (W/W) for power-type units and V/V otherwise.
                    if (IsLogUnit(yUnit))
                    {
                        unitString = "dB";
                    }
                    else if (IsPowerUnit(yUnit))
                    {
                        unitString = "(W/W)";
                    }
                    else if (!IsLogUnit(yUnit))
                    {
                        unitString = "V/V";
                    }
                }
            }
            else
            {
                // When both sides are power-type the result is a plain ratio. A power-type marker
                // against a density-type reference gives the ratio times Hz in the branch below.
                if (IsPowerFunction(refFuncMode))
                {
                    if (IsLogUnit(yUnit))
                    {
                        unitString = "dB";
                    }
                    else if (IsPowerUnit(yUnit))
                    {
                        unitString = "(W/W)";
                    }
                    else if (funcMode == BandFunctionMode.Off)
                    {
                        unitString = "(V/V)";
                    }
                    else
                    {
                        unitString = "(W/W)";
                    }
                }
                else
                {
                    if (IsLogUnit(yUnit))
                    {
                        unitString = "dB-Hz";
                    }
                    else if (IsPowerUnit(yUnit))
                    {
                        unitString = "Hz(W/W)";
                    }
                    else if (funcMode == BandFunctionMode.Off)
                    {
                        unitString = "Hz(V/V)";
                    }
                    else
                    {
                        unitString = "Hz(W/W)";
                    }
                }
            }

            return unitString;
        }

        /// <summary>
        /// The units treated as power-type by BandFunctionRelativeUnit: five linear units plus dBm.
        /// </summary>
        private bool IsPowerUnit(AntennaAmplitudeUnit yUnit)
        {
            if (yUnit == AntennaAmplitudeUnit.WPerHertz ||
                yUnit == AntennaAmplitudeUnit.V ||
                yUnit == AntennaAmplitudeUnit.W ||
                yUnit == AntennaAmplitudeUnit.A ||
                yUnit == AntennaAmplitudeUnit.RootWPerHertz ||
                yUnit == AntennaAmplitudeUnit.DBM)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every decibel unit, including the per-root-Hz forms. DBM also appears in IsPowerUnit,
        /// and callers test this method first.
        /// </summary>
        private bool IsLogUnit(AntennaAmplitudeUnit yUnit)
        {
            if (yUnit == AntennaAmplitudeUnit.DBM ||
                yUnit == AntennaAmplitudeUnit.DBMPerRootHertz ||
                yUnit == AntennaAmplitudeUnit.DBMV ||
                yUnit == AntennaAmplitudeUnit.DBMVPerRootHertz ||
                yUnit == AntennaAmplitudeUnit.DBUV ||
                yUnit == AntennaAmplitudeUnit.DBUVPerRootHertz ||
                yUnit == AntennaAmplitudeUnit.DBA ||
                yUnit == AntennaAmplitudeUnit.DBAPerRootHertz ||
                yUnit == AntennaAmplitudeUnit.DBUA ||
                yUnit == AntennaAmplitudeUnit.DBUAPerRootHertz ||
                yUnit == AntennaAmplitudeUnit.DB ||
                yUnit == AntennaAmplitudeUnit.DBPerRootHertz)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Off counts as power-type together with Power, so a reference marker with no band
        /// function is treated like a power reading.
        /// </summary>
        private bool IsPowerFunction(BandFunctionMode funcMode)
        {
            if (funcMode == BandFunctionMode.Off ||
                funcMode == BandFunctionMode.Power)
            {
                return true;
            }

            return false;
        }
    }
}
