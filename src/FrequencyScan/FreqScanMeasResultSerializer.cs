/*
 * Builds an HTML measurement report for a frequency scan from named parameters held in a
 * measurement data dictionary. The constructor looks up every parameter once and keeps the
 * references in fields. DoExport later reads their current values and decides PASS or FAIL from
 * the signal-list limit deltas. When the screen mode is on, it also hands an image path to the
 * SaveImage callback. Then, under two locks, it builds correction, limit, range, final-measurement
 * and signal-list tables as web-control objects and writes each report section in a fixed order,
 * each gated by its own boolean or mode parameter. Counters filled while building the tables
 * decide later whether a table or an 'all turned OFF' note is written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Table = System.Web.UI.WebControls.Table;
using System.Drawing;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Derives from MeasResultSerializerBase. The base receives the sync object, the signal list
    /// key names, the data dictionary and the names, while this class sets its file settings in the
    /// constructor and produces all report content in DoExport.
    /// </summary>
    public class FreqScanMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Static because it is passed in the base constructor call, where instance fields cannot
        /// yet be used. The same three strings are also used below as the lookup keys for the Y
        /// axis unit, the final-measurement detector types and their limit line numbers.
        /// </summary>
        private static string[] m_signalListKeys = new string[] { "Y Axis Unit", "MAMDetector", "MAM Limit For Delta" };

        /// <summary>
        /// Measurement data dictionary.
        /// </summary>
        private IDataDictionary m_data;

        #region Header Parameters

        /// <summary>
        /// Measurement Result Trace Header Boolean.
        /// </summary>
        private IBooleanParameter m_measResultTraceHeaderState;

        /// <summary>
        /// Measurement Result Trace Setting Boolean.
        /// </summary>
        private IBooleanParameter m_measResultTraceSettingState;

        /// <summary>
        /// Measurement Result Trace Data Boolean.
        /// </summary>
        private IBooleanParameter m_measResultTraceDataState;

        /// <summary>
        /// Measurement Result AmpCorr Mode Enum.
        /// </summary>
        private IEnumParameter m_measResultAmpCorrMode;

        /// <summary>
        /// Measurement Result Limit Mode Enum.
        /// </summary>
        private IEnumParameter m_measResultLimitMode;

        /// <summary>
        /// Measurement Result Screen Mode Enum.
        /// </summary>
        private IEnumParameter m_measResultScreenMode;

        /// <summary>
        /// Measurement Result Scan Table Enable Boolean.
        /// </summary>
        private IBooleanParameter m_measResultScanTableState;

        /// <summary>
        /// Measurement Result Signal List Enable Boolean.
        /// </summary>
        private IBooleanParameter m_measResultSignalListState;

        /// <summary>
        /// Trace Header Title.
        /// </summary>
        private IStringParameter m_traceHeaderTitle;

        /// <summary>
        /// Trace Header Client Name.
        /// </summary>
        private IStringParameter m_traceHeaderClient;

        /// <summary>
        /// Trace Header Operator.
        /// </summary>
        private IStringParameter m_traceHeaderOperator;

        /// <summary>
        /// Trace Header Product Description.
        /// </summary>
        private IStringParameter m_traceHeaderProductDesc;

        /// <summary>
        /// Trace Header Logo File.
        /// </summary>
        private IStringParameter m_traceHeaderLogo;

        /// <summary>
        /// Trace Header Title Boolean.
        /// </summary>
        private IBooleanParameter m_traceHeaderTitleState;

        /// <summary>
        /// Trace Header Client Name Boolean.
        /// </summary>
        private IBooleanParameter m_traceHeaderClientState;

        /// <summary>
        /// Trace Header Operator Boolean.
        /// </summary>
        private IBooleanParameter m_traceHeaderOperatorState;

        /// <summary>
        /// Trace Header Product Description Boolean.
        /// </summary>
        private IBooleanParameter m_traceHeaderProductDescState;

        /// <summary>
        /// Trace Header Logo File Boolean.
        /// </summary>
        private IBooleanParameter m_traceHeaderLogoState;
        #endregion

        #region Measurement Setting Parameters

        /// <summary>
        /// Verdict printed as PASS or FAIL in the trace header. It is set to true at the start of
        /// every DoExport and cleared when any signal has a positive limit delta, so it only
        /// reflects the most recent export.
        /// </summary>
        private bool m_testResult;

        /// <summary>
        /// Measurement Setting Preselector Status.
        /// </summary>
        private IBooleanParameter m_preselector;

        /// <summary>
        /// Scan Measurement Setting - Scan Type Parameter.
        /// </summary>
        private IEnumParameter m_scanType;

        /// <summary>
        /// Scan Measurement Setting - Number Of Scans Parameter.
        /// </summary>
        private IIntParameter m_numOfScans;

        /// <summary>
        /// Scan Measurement Settings - Ref Level Offset Parameter.
        /// </summary>
        private IRelativeAmplitudeParameter m_refLevelOffset;

        /// <summary>
        /// Scan Measurement Setting - Coupling Parameter.
        /// </summary>
        private IEnumParameter m_coupling;

        /// <summary>
        /// Scan Measurement Setting - Impedance Parameter.
        /// </summary>
        private IImpedanceParameter m_impedance;

        /// <summary>
        /// Trace Data Result Trace Detector Parameter.
        /// </summary>
        private IEnumParameterArray m_traceDet;

        /// <summary>
        /// Trace Data Result Y Axis Units Parameter.
        /// </summary>
        private IAmplitudeUnitParameter m_yAxisUnit;

        /// <summary>
        /// Trace Data Result Trace A, B, and C list parameter array.
        /// </summary>
        private IListParameterArray m_resultTraceArray;

        /// <summary>
        /// Trace Data Result Trace X list parameter.
        /// </summary>
        private SAListParameter<double> m_traceX;

        /// <summary>
        /// Trace Data Result Trace Update Parameter.
        /// </summary>
        private IBooleanParameterArray m_traceUpdate;

        /// <summary>
        /// Trace Data Result Trace Display Parameter.
        /// </summary>
        private IBooleanParameterArray m_traceDisplay;

        /// <summary>
        /// Amplitude Correction State.
        /// </summary>
        private IBooleanParameterArray m_corrState;

        /// <summary>
        /// Amplitude Correction - Antenna Unit Parameter.
        /// </summary>
        private IEnumParameter m_corrAntennaUnit;

        /// <summary>
        /// Amplitude Correction - Description Parameter.
        /// </summary>
        private IListParameter m_corrDescription;

        /// <summary>
        /// Amplitude Correction - Comment Parameter.
        /// </summary>
        private IListParameter m_corrComment;

        /// <summary>
        /// Amplitude Correction - X data Parameter.
        /// </summary>
        private IListParameterArray m_corrXData;

        /// <summary>
        /// Amplitude Correction - Y Data Parameter.
        /// </summary>
        private IListParameterArray m_corrYData;

        /// <summary>
        /// Limit Line Display.
        /// </summary>
        private IBooleanParameterArray m_limitDisplay;

        /// <summary>
        /// Limit Line Interpolate Parameter.
        /// </summary>
        private IEnumParameterArray m_limitControlInterpolate;

        /// <summary>
        /// Limit Line Amplitude Interpolation Parameter.
        /// </summary>
        private IEnumParameterArray m_limitAmplitudeInterpolate;

        /// <summary>
        /// Limit Line Relative to CF Parameter.
        /// </summary>
        private IBooleanParameterArray m_limitRelativeToCF;

        /// <summary>
        /// Limit Line Relative to RL Parameter.
        /// </summary>
        private IBooleanParameterArray m_limitRelativeToRL;

        /// <summary>
        /// Limit Line Margin Status Parameter.
        /// </summary>
        private IBooleanParameterArray m_limitMarginState;

        /// <summary>
        /// Limit Line Margin Value Parameter.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_limitMarginVal;

        /// <summary>
        /// Limit Line X Offset.
        /// </summary>
        private ITimeFreqParameterArray m_limitXOffset;

        /// <summary>
        /// Limit Line Y Offset.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_limitYOffset;

        /// <summary>
        /// Limit Line X Parameter.
        /// </summary>
        private IListParameterArray m_limitX;

        /// <summary>
        /// Limit Line Upper Parameter.
        /// </summary>
        private IListParameterArray m_limitUpper;

        /// <summary>
        /// Limit Line Description Parameter.
        /// </summary>
        private IListParameter m_limitDescription;

        /// <summary>
        /// Limit Line Comment Parameter.
        /// </summary>
        private IListParameter m_limitComment;

        /// <summary>
        /// Range State.
        /// </summary>
        private IBooleanParameterArray m_rangeState;

        /// <summary>
        /// Range Start Frequency Parameter.
        /// </summary>
        private IFrequencyParameterArray m_rangeStartFreq;

        /// <summary>
        /// Range Stop Frequency Parameter.
        /// </summary>
        private IFrequencyParameterArray m_rangeStopFreq;

        /// <summary>
        /// Range RBW Parameter.
        /// </summary>
        private IFrequencyParameterArray m_rangeRBW;

        /// <summary>
        /// Range Step Parameter.
        /// </summary>
        private IFrequencyParameterArray m_rangeStep;

        /// <summary>
        /// Range Dwell Time Parameter.
        /// </summary>
        private ITimeParameterArray m_rangeMeasTime;

        /// <summary>
        /// Range Scan Time Parameter.
        /// </summary>
        private ITimeParameterArray m_rangeScanTime;

        /// <summary>
        /// Range Scan Point Parameter.
        /// </summary>
        private IIntParameterArray m_rangeScanPoints;

        /// <summary>
        /// Range Auto Step Mode Parameter.
        /// </summary>
        private IEnumParameterArray m_rangeAutoStepMode;

        /// <summary>
        /// Range PPRBW Parameter.
        /// </summary>
        private IIntParameterArray m_rangePPRBW;

        /// <summary>
        /// Range Log Percent Parameter.
        /// </summary>
        private IDoubleParameterArray m_rangeLogPercent;

        /// <summary>
        /// Range Attenuation Parameter.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_rangeAtten;

        /// <summary>
        /// Range Preamp State Parameter.
        /// </summary>
        private IBooleanParameterArray m_rangePreampState;

        /// <summary>
        /// Range Preamp Band Parameter.
        /// </summary>
        private IEnumParameterArray m_rangePreampBand;

        /// <summary>
        /// Range Input Parameter.
        /// </summary>
        private IEnumParameterArray m_rangeInput;

        /// <summary>
        /// Step Time Control.
        /// </summary>
        private IEnumParameter m_stepTimeControl;

        /// <summary>
        /// Range Autorange State.
        /// </summary>
        private IBooleanParameterArray m_rangeAutoRange;

        /// <summary>
        /// Range Autopreamp State.
        /// </summary>
        private IBooleanParameterArray m_rangeAutoPreamp;

        /// <summary>
        /// Final Measurement Autorange State.
        /// </summary>
        private IBooleanParameter m_autoRange;

        /// <summary>
        /// Final Measurement Autopreamp Status.
        /// </summary>
        private IBooleanParameter m_autoPreamp;

        /// <summary>
        /// Final Measurement Detector Type.
        /// </summary>
        private IEnumParameterArray m_mamDetType;

        /// <summary>
        /// Final Measurment Detector Dwell.
        /// </summary>
        private ITimeParameterArray m_mamDetDwell;

        /// <summary>
        /// Final Measurement Detector Limit Line.
        /// </summary>
        private IIntParameterArray m_mamDetLLine;
        #endregion

        #region Final Measurement Signal List Parameters

        /// <summary>
        /// Final Measurement Signal List Frequency List Parameter.
        /// </summary>
        private SAListParameter<double> m_freqList;

        /// <summary>
        /// Final Measurement Signal List Trace List Parameter.
        /// </summary>
        private SAListParameter<int> m_traceList;

        /// <summary>
        /// Final Measurement Signal List Amplitude Detector 1 List Parameter.
        /// </summary>
        private SAListParameter<double> m_det1ValueList;

        /// <summary>
        /// Final Measurement Signal List Amplitude Detector 2 List Parameter.
        /// </summary>
        private SAListParameter<double> m_det2ValueList;

        /// <summary>
        /// Final Measurement Signal List Amplitude Detector 3 List Parameter.
        /// </summary>
        private SAListParameter<double> m_det3ValueList;

        /// <summary>
        /// Final Measurement Signal List Delta Detector 1 List Parameter.
        /// </summary>
        private SAListParameter<double> m_det1LimitDeltaList;

        /// <summary>
        /// Final Measurement Signal List Delta Detector 2 List Parameter.
        /// </summary>
        private SAListParameter<double> m_det2LimitDeltaList;

        /// <summary>
        /// Final Measurement Signal List Delta Detector 3 List Parameter.
        /// </summary>
        private SAListParameter<double> m_det3LimitDeltaList;

        /// <summary>
        /// Final Measurement Signal List Composite Ampcorr List Parameter.
        /// </summary>
        private SAListParameter<double> m_comAmpcorList;

        /// <summary>
        /// Final Measurement Signal List RBW List Parameter.
        /// </summary>
        private SAListParameter<double> m_RBWList;

        /// <summary>
        /// Final Measurement Signal List RBW Type List Parameter.
        /// </summary>
        private SAListParameter<SignalListEMCStd> m_RBWTypeList;

        /// <summary>
        /// Final Measurment Signal List TimeOfDay List Parameter.
        /// </summary>
        private SAListParameter<double> m_signalListTime;

        /// <summary>
        /// Final Measurment Signal List DateOfDay List Parameter.
        /// </summary>
        private SAListParameter<int> m_signalListDate;

        /// <summary>
        /// Final Measurement Signal List Comment List Parameter.
        /// </summary>
        private SAListParameter<string> m_signalListComment;

        /// <summary>
        /// Final Measurement Signal List Number Of Signals Parameter.
        /// </summary>
        private IIntParameter m_numberOfSignals;

        /// <summary>
        /// Final Measurement Signal List Detector 1 LISN List Parameter.
        /// </summary>
        private SAListParameter<string> m_listDet1LISNValue;

        /// <summary>
        /// Final Measurement Signal List Detector 2 LISN List Parameter.
        /// </summary>
        private SAListParameter<string> m_listDet2LISNValue;

        /// <summary>
        /// Final Measurement Signal List Detector 3 LISN List Parameter.
        /// </summary>
        private SAListParameter<string> m_listDet3LISNValue;

        /// <summary>
        /// Final Measurement Signal List Detector Amptd UseAntennaUnit List Parameter.
        /// </summary>
        private SAListParameter<bool> _detAmptdUseAntUnitList;
        /// <summary>
        /// Optional callback that receives the full file path for the screen image. DoExport calls
        /// it only when the screen mode is not Off and skips it when it is null. In that case the
        /// report still contains an img tag pointing at that file name, with nothing written there
        /// by this class.
        /// </summary>
        internal Action<string> SaveImage;
        #endregion

        /// <summary>
        /// Scratch frequency parameter used only to format trace X values. Each point is assigned
        /// to it and its FormattedValue read, so after an export it holds the last trace point.
        /// </summary>
        private IFrequencyParameter m_freq;
        /// <summary>
        /// Scratch amplitude parameter used to format trace Y values. The constructor gives it the
        /// measurement's impedance and Y axis unit parameters.
        /// </summary>
        private IAmplitudeParameter m_yValue;
        /// <summary>
        /// Largest logo side in pixels in the written img attributes. A bigger logo is scaled by a
        /// single ratio so that its longer side becomes 85.
        /// </summary>
        private const int imageSize = 85;
        /// <summary>
        /// Name of the screen image inside the report's _files folder. Both the SaveImage call and
        /// the img src are built from it, so they name the same file.
        /// </summary>
        private const string imageFileName = "screenImage.png";
        /// <summary>
        /// The four counters below hold, for the current export, how many traces are shown,
        /// corrections enabled, limits displayed and ranges enabled. They are set while the tables
        /// are built and read later while writing, where zero selects an 'all turned OFF' note
        /// instead of a table.
        /// </summary>
        private int traceOnNum;
        private int ampCorrNum;
        private int limitsNum;
        private int rangesNum;
        /// <summary>
        /// Folder for files stored beside the report, rebuilt from the export path as
        /// '&lt;name&gt;_files\' whenever the screen image or the logo is written.
        /// </summary>
        private string filesPath = "";

        /// <summary>
        /// Takes the sync object and data dictionary shared with the measurement. The theMeas
        /// argument is not stored. Every parameter is looked up once here by name with SafeGet, and
        /// DoExport reads their Value properties at export time.
        /// </summary>
        public FreqScanMeasResultSerializer(object measSyncRoot, DataDictionary data, string appName, string measName, IMeasurement theMeas) :
            base(measSyncRoot, m_signalListKeys, data, appName, measName)
        {
            // Kept as the dictionary interface; all SafeGet lookups below go through it.
            m_data = data;

            // File settings for saving: header type, html extension, save dialog filter and file
            // prefix all name MeasResult reports.
            _fileHeader.FileType = "MeasResult";
            _fileExtension = "html";
            _fileNameFilter = "MeasResult(*.html)|*.html";
            FilePrefix = "MeasResult";
            // The default folder is built from the application and measurement names. For example,
            // appName 'EMI' and measName 'Scan' give 'EMI\data\Scan\MeasResult'.
            _initialDirectory = appName + "\\data\\" + measName + "\\MeasResult";
            _importable = true;
            // Section switches and header text. The three booleans, three mode enums and two table
            // booleans each gate one part of the written report. The string and boolean pairs that
            // follow supply and enable each trace header line.
            m_measResultTraceHeaderState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceHeaderState);
            m_measResultTraceSettingState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceSettingState);
            m_measResultTraceDataState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceDataState);
            m_measResultAmpCorrMode = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultAmpCorrMode);
            m_measResultLimitMode = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultLimitMode);
            m_measResultScreenMode = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultScreenMode);
            m_measResultScanTableState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultScanTableState);
            m_measResultSignalListState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultSignalListState);
            m_traceHeaderTitle = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderTitle);
            m_traceHeaderClient = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderClient);
            m_traceHeaderOperator = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderOperator);
            m_traceHeaderProductDesc = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderProductDesc);
            m_traceHeaderLogo = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderLogo);
            m_traceHeaderTitleState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderTitleState);
            m_traceHeaderClientState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderClientState);
            m_traceHeaderOperatorState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderOperatorState);
            m_traceHeaderProductDescState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderProductDescState);
            m_traceHeaderLogoState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderLogoState);

            // Measurment Bool
            m_preselector = m_data.SafeGet<IBooleanParameter>("EMIPreselectorState");
            // Settings shown in the Settings section. Some keys come from NameStrings and some are
            // literal strings; each must match the dictionary's parameter names exactly.
            m_scanType = m_data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            m_numOfScans = m_data.SafeGet<IIntParameter>(NameStrings.NumberOfScans);
            m_refLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_coupling = m_data.SafeGet<IEnumParameter>("Input Coupling");
            m_impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_traceDet = m_data.SafeGet<IEnumParameterArray>("Detector");
            // This unit drives trace value formatting, limit data conversion, the unit text in the
            // limit table and final-measurement section, and the delta strings in the signal list.
            m_yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            // Measurment Trace Data
            m_traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            // Trace X points plus one Y list per trace. The trace data section reads all three Y
            // lists at each X index, so every shown trace's Y list must be at least as long as the
            // X list.
            m_resultTraceArray = m_data.SafeGet<IListParameterArray>(NameStrings.SpectrumTraceArray);
            m_traceUpdate = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_traceDisplay = m_data.SafeGet<IBooleanParameterArray>("Trace Display");

            // Measurment Corr
            m_corrState = m_data.SafeGet<IBooleanParameterArray>("AmpcorState");
            // Correction parameters. States, descriptions, comments and X/Y data are indexed by
            // correction number 0 to 5, matching the six states checked in DoExport.
            m_corrAntennaUnit = m_data.SafeGet<IEnumParameter>("AmpcorAntennaUnit");
            m_corrDescription = m_data.SafeGet<IListParameter>("AmpcorDescription");
            m_corrComment = m_data.SafeGet<IListParameter>("AmpcorComment");
            m_corrXData = m_data.SafeGet<IListParameterArray>("AmpcorX");
            m_corrYData = m_data.SafeGet<IListParameterArray>("AmpcorY");

            // Measurement Limits
            m_limitControlInterpolate = m_data.SafeGet<IEnumParameterArray>("LimitControlInterpolate");
            // Limit parameters, each indexed by limit number 0 to 5 in DoExport. The display flags
            // decide which limits get a column.
            m_limitAmplitudeInterpolate = m_data.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate");
            m_limitRelativeToCF = m_data.SafeGet<IBooleanParameterArray>("LimitRelToCF");
            m_limitRelativeToRL = m_data.SafeGet<IBooleanParameterArray>("LimitRelToRL");
            m_limitMarginState = m_data.SafeGet<IBooleanParameterArray>("LimitMarginState");
            m_limitMarginVal = m_data.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal");
            m_limitXOffset = m_data.SafeGet<ITimeFreqParameterArray>("LimitXOffset");
            m_limitYOffset = m_data.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset");
            m_limitX = m_data.SafeGet<IListParameterArray>("LimitX");
            m_limitUpper = m_data.SafeGet<IListParameterArray>("LimitUpper");
            m_limitDisplay = m_data.SafeGet<IBooleanParameterArray>("LimitDisplay");
            m_limitDescription = m_data.SafeGet<IListParameter>("LimitDescription");
            m_limitComment = m_data.SafeGet<IListParameter>("LimitComment");

            // Measurement Ranges
            m_rangeState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            // Range parameter arrays. DoExport reads indexes 0 to 9, so each must hold at least
            // ten entries.
            m_rangeStartFreq = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStopFreq = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_rangeRBW = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            m_rangeStep = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            m_rangeMeasTime = m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);
            m_rangeScanTime = m_data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            m_rangeScanPoints = m_data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            m_rangeAutoStepMode = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            m_rangePPRBW = m_data.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW);
            m_rangeLogPercent = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            m_rangeAtten = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            m_rangePreampState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            m_rangePreampBand = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            m_rangeInput = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            m_stepTimeControl = m_data.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            m_rangeAutoRange = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            m_rangeAutoPreamp = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);

            // Measurement Final Measurement
            m_autoRange = m_data.SafeGet<IBooleanParameter>(NameStrings.FinalMeasAutoRange);
            // Final-measurement settings. The three detector entries also build the signal list
            // column headers, so detector indexes 0, 1 and 2 line up with the Det1, Det2 and Det3
            // lists below.
            m_autoPreamp = m_data.SafeGet<IBooleanParameter>(NameStrings.FinalMeasAutoPreamp);
            m_mamDetType = m_data.SafeGet<IEnumParameterArray>("MAMDetector");
            m_mamDetDwell = m_data.SafeGet<ITimeParameterArray>("MAMDetDwell");
            m_mamDetLLine = m_data.SafeGet<IIntParameterArray>("MAM Limit For Delta");

            // Measurment Signal List
            m_det1ValueList = m_data.SafeGet<SAListParameter<double>>("Signal List Det1 Amptd");
            // Signal list columns, indexed by signal number. DoExport reads every one of these
            // lists at each index below the number-of-signals value, so each must have at least
            // that many entries.
            m_det2ValueList = m_data.SafeGet<SAListParameter<double>>("Signal List Det2 Amptd");
            m_det3ValueList = m_data.SafeGet<SAListParameter<double>>("Signal List Det3 Amptd");
            m_det1LimitDeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Det1 Delta");
            m_det2LimitDeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Det2 Delta");
            m_det3LimitDeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Det3 Delta");
            m_comAmpcorList = m_data.SafeGet<SAListParameter<double>>("Signal List Composite Ampcor");
            m_freqList = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            m_traceList = m_data.SafeGet<SAListParameter<int>>("Signal List Trace");
            m_RBWList = m_data.SafeGet<SAListParameter<double>>("Signal List RBW");
            m_RBWTypeList = m_data.SafeGet<SAListParameter<SignalListEMCStd>>("Signal List RBW Type");
            m_signalListTime = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Time");
            m_signalListDate = m_data.SafeGet<SAListParameter<int>>("Signal List Unsorted Date");
            m_signalListComment = m_data.SafeGet<SAListParameter<string>>("Signal List Comment");
            m_numberOfSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            m_listDet1LISNValue = m_data.SafeGet<SAListParameter<string>>("Signal List Det1 LISN");
            m_listDet2LISNValue = m_data.SafeGet<SAListParameter<string>>("Signal List Det2 LISN");
            m_listDet3LISNValue = m_data.SafeGet<SAListParameter<string>>("Signal List Det3 LISN");
            _detAmptdUseAntUnitList = m_data.SafeGet<SAListParameter<bool>>("Signal List Det Amptd Use Antenna Unit");

            // Formatter for trace frequencies; its format string ends in Hz, so each trace row's
            // first cell carries the unit.
            m_freq = new FrequencyParameter();
            m_freq.FormatString = "{0:A5}Hz";

            // Formatter for trace amplitudes. It is given the measurement's impedance and Y axis
            // unit parameters so trace values are formatted in the chosen unit.
            m_yValue = new AmplitudeParameter();
            m_yValue.Impedance = m_impedance;
            m_yValue.FormatString = "{0:A5}dBm";
            m_yValue.AmplitudeUnit = m_yAxisUnit;
        }

        /// <summary>
        /// Left empty; the report content comes entirely from DoExport, which reads the parameters
        /// directly.
        /// </summary>
        protected override void AddResults() { }

        /// <summary>
        /// Writes the report to path and returns true. Exceptions from file, image or parameter
        /// access pass to the caller. path must contain '.html', because the _files folder and the
        /// relative image paths are cut at its last occurrence. Without it, LastIndexOf returns -1
        /// and Substring throws.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            // Starts from PASS and fails on the first signal with a delta above zero on any of the
            // three detectors. A NaN delta compares false, so a NaN entry never fails the test.
            // For example, deltas (-3.2, NaN, 0) pass while (-3.2, 0.4, NaN) fail. With zero
            // signals the loop does not run and the result stays PASS.
            m_testResult = true;
            // Check if any Delta is greater than zero, then test fail
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                // Reading all three delta lists at index i requires each of them to have at least
                // m_numberOfSignals entries.
                if (m_det1LimitDeltaList.Value[i] > 0 || m_det2LimitDeltaList.Value[i] > 0 || m_det3LimitDeltaList.Value[i] > 0)
                {
                    m_testResult = false;
                    break;
                }
            }

            //Save Image
            if ((MeasResultScreenMode)m_measResultScreenMode.Value != MeasResultScreenMode.Off)
            {
                // For the path 'out\scan1.html' this gives 'out\scan1_files\'.
                // Path.GetDirectoryName of a path ending in a separator returns that folder
                // itself, so the check and create act on the _files folder.
                filesPath = path.Substring(0, path.LastIndexOf(".html")) + "_files\\";
                if (!Directory.Exists(Path.GetDirectoryName(filesPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(filesPath));

                // Fetches the localized 'SaveRecall.Saving' text from the BaseInstrument
                // resources. The exact same message can then be cleared now and posted again after
                // the image callback.
                ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                ISAResourceManager resMan = factory.GetResourceManager("BaseInstrument");
                String savingMsg = resMan.GetMessage("SaveRecall.Saving");
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                // Both the advisory and the popup advisory are cleared before SaveImage is called
                // and posted again after a 500 ms pause. The image callback therefore runs while
                // the saving message is cleared.
                msgSvc.ClearAdvisoryMsg(savingMsg);
                msgSvc.ClearPopupAdvisoryMsg();

                // Runs before the locks below are taken. The image file is requested before the
                // HTML that references it is written.
                if (SaveImage != null) SaveImage(filesPath + imageFileName);
                // Half-second pause on the calling thread before the saving message is posted
                // again.
                System.Threading.Thread.Sleep(500); //500 ms wait for save message to flush out
                msgSvc.PostAdvisoryMsg(savingMsg);
                msgSvc.PostPopupAdvisoryMsg(savingMsg);
            }

            // Locks are taken in this order: the measurement sync root first, then the data
            // object's sync root. Everything from here to the return, including building all
            // tables and writing the file, runs with both held.
            lock (_measSyncRoot)
            {
                lock (DataObject.SyncRoot)
                {
                    #region Create CorrTable
                    // Correction table. Its first row is added now, still empty, and gets its
                    // header cells later once the enabled corrections are known; the cell created
                    // here is replaced before any cell is added.
                    Table CorrectionTable = new Table();
                    TableRow CorrectionRow = new TableRow();
                    TableCell CorrectionCell = new TableCell();
                    CorrectionCell.Text = "";
                    CorrectionTable.Rows.Add(CorrectionRow);

                    // Marks which of the six corrections are on and counts them. Every later
                    // correction row loops over 0 to 5 and adds a cell only where this flag is
                    // set, which keeps each row's cells aligned with the header columns.
                    bool[] CorrStateHTMLFlag = new bool[6];
                    ampCorrNum = 0;

                    // Check which corr state is true for html
                    for (int j = 0; j < 6; j++)
                    {
                        // The state array must hold at least six entries, each castable to
                        // IBooleanParameter.
                        if (((IBooleanParameter)m_corrState.Value[j]).Value)
                        {
                            CorrStateHTMLFlag[j] = true;
                            ampCorrNum++;
                        }
                        else
                            CorrStateHTMLFlag[j] = false;
                    }

                    // only render corrections when there is a Correction ON
                    if (ampCorrNum != 0)
                    {
                        // Create the correction table header
                        int correctionIndex = 1;
                        // Header names: 'Correction' followed by the 1-based number of each
                        // enabled correction. For example, corrections at index 1 and 4 give
                        // ['Correction', '2', '5']. The length ampCorrNum + 1 equals one plus the
                        // number of set flags, so every slot is filled.
                        string[] columnNamesCorrectionTable = new string[ampCorrNum + 1];
                        columnNamesCorrectionTable[0] = "Correction";
                        for (int i = 0; i < 6; i++)
                        {
                            if (CorrStateHTMLFlag[i])
                            {
                                columnNamesCorrectionTable[correctionIndex] = (i + 1).ToString();
                                correctionIndex++;
                            }
                        }

                        // Edit the header to the desired specification
                        int k = 0;
                        // k separates the title cell (dark grey, bold) from the number cells
                        // (light grey, normal weight, column span 60). The same styling pattern is
                        // used for every row that follows.
                        foreach (string column in columnNamesCorrectionTable)
                        {
                            CorrectionCell = new TableCell();
                            if (k == 0)
                            {
                                CorrectionCell.BackColor = Color.FromArgb(189, 189, 189);
                                CorrectionCell.Font.Bold = true;
                            }
                            else
                            {
                                CorrectionCell.BackColor = Color.FromArgb(242, 242, 241);
                                CorrectionCell.Font.Bold = false;
                                CorrectionCell.ColumnSpan = 60;
                            }
                            CorrectionCell.Text = column;
                            CorrectionRow.Cells.Add(CorrectionCell);
                            CorrectionRow.Font.Name = "calibri";
                            CorrectionRow.Font.Size = 12;
                            k++;
                        }

                        // render each correction for html
                        CorrectionRow = new TableRow();
                        CorrectionRow.Font.Bold = false;
                        CorrectionRow.Font.Name = "calibri";
                        CorrectionRow.Font.Size = 12;

                        #region Correction Description

                        CorrectionCell = new TableCell();
                        CorrectionCell.Font.Bold = true;
                        CorrectionCell.BackColor = Color.FromArgb(189, 189, 189);
                        CorrectionCell.Text = "Description";
                        CorrectionRow.Cells.Add(CorrectionCell);

                        for (int i = 0; i < 6; i++)
                        {
                            if (CorrStateHTMLFlag[i])
                            {
                                CorrectionCell = new TableCell();
                                CorrectionCell.BackColor = Color.FromArgb(242, 242, 241);
                                CorrectionCell.ColumnSpan = 60;
                                // An empty description is shown as '---'. Any other text is
                                // HTML-encoded, because TableCell.Text is rendered as markup
                                // without encoding.
                                CorrectionCell.Text = m_corrDescription.Value[i].ToString() == "" ? "---" : System.Web.HttpUtility.HtmlEncode(m_corrDescription.Value[i].ToString());
                                CorrectionRow.Cells.Add(CorrectionCell);
                            }
                        }
                        CorrectionTable.Rows.Add(CorrectionRow);
                        #endregion

                        #region Correction Comment

                        CorrectionRow = new TableRow();
                        CorrectionRow.Font.Bold = false;
                        CorrectionRow.Font.Name = "calibri";
                        CorrectionRow.Font.Size = 12;

                        CorrectionCell = new TableCell();
                        CorrectionCell.Font.Bold = true;
                        CorrectionCell.BackColor = Color.FromArgb(189, 189, 189);
                        CorrectionCell.Text = "Comment";
                        CorrectionRow.Cells.Add(CorrectionCell);
                        for (int i = 0; i < 6; i++)
                        {
                            if (CorrStateHTMLFlag[i])
                            {
                                CorrectionCell = new TableCell();
                                CorrectionCell.BackColor = Color.FromArgb(242, 242, 241);
                                CorrectionCell.ColumnSpan = 60;
                                // Same rule as the description: empty text becomes '---', and
                                // anything else is encoded.
                                CorrectionCell.Text = m_corrComment.Value[i].ToString() == "" ? "---" : System.Web.HttpUtility.HtmlEncode(m_corrComment.Value[i].ToString());

                                CorrectionRow.Cells.Add(CorrectionCell);
                            }
                        }
                        CorrectionTable.Rows.Add(CorrectionRow);
                        #endregion

                        // Export the correction Data
                        if ((MeasResultAmpCorrMode)m_measResultAmpCorrMode.Value == MeasResultAmpCorrMode.Data)
                        {
                            #region Correction Freq Sting
                            // The rows from here to the end of this block are added only in Data
                            // mode. In other modes the correction table stops after the
                            // description and comment rows.
                            CorrectionRow = new TableRow();
                            CorrectionRow.Font.Bold = false;
                            CorrectionRow.Font.Name = "calibri";
                            CorrectionRow.Font.Size = 12;

                            CorrectionCell = new TableCell();
                            CorrectionCell.Font.Bold = true;
                            CorrectionCell.BackColor = Color.FromArgb(189, 189, 189);
                            // Fixed 'MHz' label, matching the division by 1e6 in the Data row
                            // below.
                            CorrectionCell.Text = "Frequency unit";
                            CorrectionRow.Cells.Add(CorrectionCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (CorrStateHTMLFlag[i])
                                {
                                    CorrectionCell = new TableCell();
                                    CorrectionCell.BackColor = Color.FromArgb(242, 242, 241);
                                    CorrectionCell.ColumnSpan = 60;
                                    CorrectionCell.Text = "MHz";
                                    CorrectionRow.Cells.Add(CorrectionCell);
                                }
                            }
                            CorrectionTable.Rows.Add(CorrectionRow);
                            #endregion

                            #region Correction Antenna Unit
                            CorrectionRow = new TableRow();
                            CorrectionRow.Font.Bold = false;
                            CorrectionRow.Font.Name = "calibri";
                            CorrectionRow.Font.Size = 12;

                            CorrectionCell = new TableCell();
                            CorrectionCell.Font.Bold = true;
                            CorrectionCell.BackColor = Color.FromArgb(189, 189, 189);
                            CorrectionCell.Text = "Antenna Unit";
                            CorrectionRow.Cells.Add(CorrectionCell);
                            for (int i = 0; i < 6; i++)
                            {
                                if (CorrStateHTMLFlag[i])
                                {
                                    CorrectionCell = new TableCell();
                                    CorrectionCell.BackColor = Color.FromArgb(242, 242, 241);
                                    CorrectionCell.ColumnSpan = 60;
                                    // The same antenna unit text appears under every enabled
                                    // correction, because it comes from one parameter rather than
                                    // an array.
                                    CorrectionCell.Text = GetAntennaUnit((AntennaUnit)m_corrAntennaUnit.Value);
                                    CorrectionRow.Cells.Add(CorrectionCell);
                                }
                            }
                            CorrectionTable.Rows.Add(CorrectionRow);
                            #endregion

                            #region Correction Frequency Interpolation
                            CorrectionRow = new TableRow();
                            CorrectionRow.Font.Bold = false;
                            CorrectionRow.Font.Name = "calibri";
                            CorrectionRow.Font.Size = 12;

                            CorrectionCell = new TableCell();
                            CorrectionCell.Font.Bold = true;
                            CorrectionCell.BackColor = Color.FromArgb(189, 189, 189);
                            CorrectionCell.Text = "Frequency Interpolation";
                            CorrectionRow.Cells.Add(CorrectionCell);
                            for (int i = 0; i < 6; i++)
                            {
                                if (CorrStateHTMLFlag[i])
                                {
                                    CorrectionCell = new TableCell();
                                    CorrectionCell.BackColor = Color.FromArgb(242, 242, 241);
                                    CorrectionCell.ColumnSpan = 60;
                                    CorrectionCell.Text = m_limitControlInterpolate[i].Value.ToString();
                                    CorrectionRow.Cells.Add(CorrectionCell);
                                }
                            }
                            CorrectionTable.Rows.Add(CorrectionRow);
                            #endregion

                            #region Correction Data
                            CorrectionRow = new TableRow();
                            CorrectionRow.Font.Bold = false;
                            CorrectionRow.Font.Name = "calibri";
                            CorrectionRow.Font.Size = 12;

                            CorrectionCell = new TableCell();
                            CorrectionCell.Font.Bold = true;
                            CorrectionCell.BackColor = Color.FromArgb(189, 189, 189);
                            CorrectionCell.Text = "Data";
                            CorrectionRow.Cells.Add(CorrectionCell);
                            for (int i = 0; i < 6; i++)
                            {
                                if (CorrStateHTMLFlag[i])
                                {
                                    CorrectionCell = new TableCell();
                                    CorrectionCell.BackColor = Color.FromArgb(242, 242, 241);
                                    CorrectionCell.ColumnSpan = 60;
                                    // Both lists are cast to double arrays. The Y list must have
                                    // at least as many entries as the X list, since it is read at
                                    // each X index.
                                    double[] corr_x = (double[])((ListValue)m_corrXData[i].Value).ToArray();
                                    double[] corr_y = (double[])((ListValue)m_corrYData[i].Value).ToArray();

                                    StringBuilder CorrectionString = new StringBuilder();
                                    for (int j = 0; j < corr_x.Length; j++)
                                    {
                                        // Each point becomes 'MHz,value<br>'; for example, x
                                        // 30000000 and y 12.5 give '30,12.5<br>'. The built string
                                        // is set as cell text without encoding, so the <br> tags
                                        // render as line breaks. Numbers use the current culture's
                                        // ToString.
                                        double freqInMHz = corr_x[j] / 1.0E06;
                                        CorrectionString.Append(freqInMHz.ToString() + "," + corr_y[j].ToString() + "<br>");
                                    }
                                    CorrectionCell.Text = CorrectionString.ToString();
                                    CorrectionRow.Cells.Add(CorrectionCell);
                                }
                            }
                            CorrectionTable.Rows.Add(CorrectionRow);
                            #endregion
                        }
                    }
                    #endregion

                    #region Limit Table Creation
                    // Limit table, built like the correction table: an empty first row filled with
                    // headers once the displayed limits are known, then one row per property with
                    // a cell for each displayed limit.
                    Table limitTable = new Table();
                    TableRow limitRow = new TableRow(); ;
                    TableCell limitCell = new TableCell();
                    limitCell.Text = "";
                    limitTable.Rows.Add(limitRow);

                    // A limit counts as active when its display flag is set. The count later
                    // chooses between this table and the 'All limits are turned OFF.' note.
                    bool[] LimitsStateHtmlFlag = new bool[6];
                    limitsNum = 0;

                    // Check which limit is active for HTML
                    for (int j = 0; j < 6; j++)
                    {
                        if (((IBooleanParameter)m_limitDisplay.Value[j]).Value)
                        {
                            LimitsStateHtmlFlag[j] = true;
                            limitsNum++;
                        }
                        else
                            LimitsStateHtmlFlag[j] = false;
                    }

                    // Render the limit table only when there is a limit ON
                    if (limitsNum != 0)
                    {
                        // Create the limit table header
                        int limitIndex = 1;
                        // Header names: for example, limits at index 0, 2 and 5 displayed give
                        // ['Limits', '1', '3', '6'].
                        string[] columnNamesLimitTable = new string[limitsNum + 1];
                        columnNamesLimitTable[0] = "Limits";
                        for (int i = 0; i < 6; i++)
                        {
                            if (LimitsStateHtmlFlag[i])
                            {
                                columnNamesLimitTable[limitIndex] = (i + 1).ToString();
                                limitIndex++;
                            }
                        }

                        // Edit the header to the desired specification
                        int i2 = 0;
                        foreach (string column in columnNamesLimitTable)
                        {
                            limitCell = new TableCell();
                            if (i2 == 0)
                            {
                                limitCell.BackColor = Color.FromArgb(189, 189, 189);
                                limitCell.Font.Bold = true;
                            }
                            else
                            {
                                limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                limitCell.Font.Bold = false;
                                limitCell.ColumnSpan = 60;
                            }
                            limitCell.Text = column;

                            limitRow.Cells.Add(limitCell);
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;
                            i2++;
                        }

                        // Render the limit for html
                        limitRow = new TableRow();
                        limitRow.Font.Bold = false;
                        limitRow.Font.Name = "calibri";
                        limitRow.Font.Size = 12;

                        #region Limits Description

                        limitCell = new TableCell();
                        limitCell.Font.Bold = true;
                        limitCell.BackColor = Color.FromArgb(189, 189, 189);
                        limitCell.Text = "Description";
                        limitRow.Cells.Add(limitCell);

                        for (int i = 0; i < 6; i++)
                        {
                            if (LimitsStateHtmlFlag[i])
                            {
                                limitCell = new TableCell();
                                limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                limitCell.ColumnSpan = 60;
                                // Description and comment follow the correction rule: empty text
                                // shows '---', and other text is HTML-encoded.
                                limitCell.Text = m_limitDescription.Value[i].ToString() == "" ? "---" : System.Web.HttpUtility.HtmlEncode(m_limitDescription.Value[i].ToString());
                                limitRow.Cells.Add(limitCell);
                            }
                        }
                        limitTable.Rows.Add(limitRow);
                        #endregion

                        #region Limits Comment

                        limitRow = new TableRow();
                        limitRow.Font.Bold = false;
                        limitRow.Font.Name = "calibri";
                        limitRow.Font.Size = 12;

                        limitCell = new TableCell();
                        limitCell.Font.Bold = true;
                        limitCell.BackColor = Color.FromArgb(189, 189, 189);
                        limitCell.Text = "Comment";
                        limitRow.Cells.Add(limitCell);

                        for (int i = 0; i < 6; i++)
                        {
                            if (LimitsStateHtmlFlag[i])
                            {
                                limitCell = new TableCell();
                                limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                limitCell.ColumnSpan = 60;
                                limitCell.Text = m_limitComment.Value[i].ToString() == "" ? "---" : System.Web.HttpUtility.HtmlEncode(m_limitComment.Value[i].ToString());
                                limitRow.Cells.Add(limitCell);
                            }
                        }
                        limitTable.Rows.Add(limitRow);
                        #endregion

                        // Export the rest of limit's parameter
                        if ((MeasResultLimitMode)m_measResultLimitMode.Value == MeasResultLimitMode.Data)
                        {
                            #region Upper
                            // Data mode only: type, units, interpolation, relative controls,
                            // margin, offsets and the point list. Every limit column is labelled
                            // 'Upper', and only the upper limit lists are read in the Data row.
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Type";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    limitCell.Text = "Upper";
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region X Axis Unit
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "X Axis Unit";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    // Label for the limit X values, which the Data row converts
                                    // from Hz by multiplying by 1e-6.
                                    limitCell.Text = "MHz";
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region Amplitude Unit
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Amplitude Unit";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    // One amplitude unit, taken from the measurement's Y axis unit
                                    // and repeated for each limit. The limit data below is handed
                                    // to ConvertFromDbm with that same unit.
                                    limitCell.Text = YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yAxisUnit);
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region Freq Interpolation
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Frequency Interpolation";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    limitCell.Text = m_limitControlInterpolate[i].Value.ToString();
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region Amplitude Interpolation
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Amplitude Interpolation";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    limitCell.Text = m_limitAmplitudeInterpolate[i].Value.ToString();
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region X Control
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "X Control";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    // Relative-to-CF on shows 'Relative'; off shows 'Fixed'.
                                    limitCell.Text = ((IBooleanParameter)m_limitRelativeToCF[i]).Value ? "Relative" : "Fixed";
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region Y Control
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Y Control";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    // Relative-to-RL on shows 'Relative'; off shows 'Fixed'.
                                    limitCell.Text = ((IBooleanParameter)m_limitRelativeToRL[i]).Value ? "Relative" : "Fixed";
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region Margin

                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Margin";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    // A margin that is switched off prints '0' instead of its
                                    // stored value.
                                    if (((IBooleanParameter)m_limitMarginState[i]).Value)
                                        limitCell.Text = m_limitMarginVal[i].Value.ToString();
                                    else
                                        limitCell.Text = "0";

                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region XOffset

                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            // Hz-to-MHz factor shared by the X offset row and the limit data row.
                            double unitInMHz = 1.0E-06;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "X Offset";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    // For example, an offset of 2500000 Hz prints as 2.5.
                                    limitCell.Text = (unitInMHz * m_limitXOffset[i].Value).ToString();
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);

                            #endregion

                            #region Y Offset

                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Y Offset";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    limitCell.Text = m_limitYOffset[i].Value.ToString();
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion

                            #region Data
                            limitRow = new TableRow();
                            limitRow.Font.Bold = false;
                            limitRow.Font.Name = "calibri";
                            limitRow.Font.Size = 12;

                            limitCell = new TableCell();
                            limitCell.Font.Bold = true;
                            limitCell.BackColor = Color.FromArgb(189, 189, 189);
                            limitCell.Text = "Data";
                            limitRow.Cells.Add(limitCell);

                            for (int i = 0; i < 6; i++)
                            {
                                if (LimitsStateHtmlFlag[i])
                                {
                                    limitCell = new TableCell();
                                    limitCell.BackColor = Color.FromArgb(242, 242, 241);
                                    limitCell.ColumnSpan = 60;
                                    // X points and upper values for this limit. The upper list
                                    // must be at least as long as the X list, since both are read
                                    // at each X index.
                                    double[] lim_x = (double[])((ListValue)m_limitX[i].Value).ToArray();
                                    double[] lim_u = (double[])((ListValue)m_limitUpper[i].Value).ToArray();

                                    // The clone is taken before ConvertFromDbm is handed lim_u, so
                                    // temp_u keeps the values as read. The skip test below uses
                                    // temp_u, while the printed values come from lim_u.
                                    double[] temp_u = (double[])lim_u.Clone();
                                    YAxisConversion.ConvertFromDbm(lim_u, m_yAxisUnit, m_impedance);

                                    bool hasPrintedCommentText = false;

                                    StringBuilder LimitString = new StringBuilder();
                                    for (int j = 0; j < lim_x.Length; j++)
                                    {
                                        // Points whose stored upper value is exactly 1000.0 are
                                        // left out of the list. A run of them is tracked with
                                        // hasPrintedCommentText, which resets on the next printed
                                        // point. For example, uppers (40, 1000, 1000, 45) print
                                        // two lines.
                                        if (temp_u[j] == 1000.0)
                                        {
                                            if (hasPrintedCommentText == false)
                                            {
                                                hasPrintedCommentText = true;
                                                LimitString.Append("");
                                            }
                                        }
                                        else
                                        {
                                            // Printed as 'MHz, value<br>' with a space after the
                                            // comma; the correction data uses no space.
                                            double freqInMHz = lim_x[j] * unitInMHz;
                                            LimitString.Append(freqInMHz.ToString() + ", " + lim_u[j].ToString() + "<br>");
                                            hasPrintedCommentText = false;
                                        }
                                    }
                                    limitCell.Text = LimitString.ToString();
                                    limitRow.Cells.Add(limitCell);
                                }
                            }
                            limitTable.Rows.Add(limitRow);
                            #endregion
                        }
                    }

                    #endregion

                    #region Range Table Creation
                    // Range table: a header row in dark grey, then one row per enabled range.
                    // rangesNum counts those rows for the 'All ranges are turned OFF.' check when
                    // writing.
                    Table rangeTable = new Table();
                    rangesNum = 0;

                    TableRow rangeRow = new TableRow();
                    rangeRow.BackColor = Color.FromArgb(189, 189, 189);
                    TableCell rangeCell = new TableCell();
                    rangeCell.Text = "";
                    rangeTable.Rows.Add(rangeRow);

                    string dwellSteptext;
                    string stepPoints;

                    // Step time control chooses two header labels here, and the same test inside
                    // the loop chooses the matching values. Time gives dwell time and step size;
                    // any other value gives scan time and scan points.
                    if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Time)
                    {
                        dwellSteptext = "Dwell Time";
                        stepPoints = "Step Size";
                    }
                    else
                    {
                        dwellSteptext = "Scan Time";
                        stepPoints = "Scan Points";
                    }

                    // Twelve headers, one per cell that each range row adds, in the same order.
                    // The first header is a blank column above the range number.
                    string[] columnNamesRangeTable = {
                                " ",
                                 "Start Frequency",
                                 "Stop Frequency",
                                 "RBW",
                                 dwellSteptext,
                                 stepPoints,
                                 "Auto Rules",
                                 "Atten",
                                 "Autorange",
                                 "Int Preamp",
                                 "Auto Preamp",
                                 "RF Input"};

                    // The bold font and size are set on the row, so every header cell in it
                    // inherits them.
                    foreach (string column in columnNamesRangeTable)
                    {
                        rangeCell = new TableCell();
                        rangeCell.Text = column;
                        rangeRow.Cells.Add(rangeCell);
                        rangeRow.Font.Bold = true;
                        rangeRow.Font.Name = "calibri";
                        rangeRow.Font.Size = 12;
                    }

                    // Displayed range number, counting only enabled ranges. For example, if ranges
                    // at index 0 and 3 are on, they are listed as 1 and 2.
                    int rangenum = 1;

                    // Ten ranges are checked, so every range array must have at least ten entries.
                    for (int m = 0; m < 10; m++)
                    {
                        if (((IBooleanParameter)m_rangeState.Value[m]).Value)
                        {
                            rangesNum++;

                            rangeRow = new TableRow();

                            rangeRow.Font.Bold = false;
                            rangeRow.Font.Name = "calibri";
                            rangeRow.Font.Size = 12;

                            rangeCell = new TableCell();
                            rangeCell.Text = rangenum.ToString();
                            rangeRow.Cells.Add(rangeCell);

                            rangeCell = new TableCell();
                            rangeCell.Text = m_rangeStartFreq[m].FormattedValue;

                            rangeRow.Cells.Add(rangeCell);
                            rangeCell = new TableCell();
                            rangeCell.Text = m_rangeStopFreq[m].FormattedValue;

                            rangeRow.Cells.Add(rangeCell);
                            rangeCell = new TableCell();
                            rangeCell.Text = m_rangeRBW[m].FormattedValue;
                            rangeRow.Cells.Add(rangeCell);

                            if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Time)
                            {
                                rangeCell = new TableCell();
                                // Time values pass through RemoveSpecialChar before being placed
                                // in the cell; frequency values do not.
                                rangeCell.Text = EmiUtilities.RemoveSpecialChar(m_rangeMeasTime[m].FormattedValue);
                                rangeRow.Cells.Add(rangeCell);

                                rangeCell = new TableCell();
                                rangeCell.Text = m_rangeStep[m].FormattedValue;
                                rangeRow.Cells.Add(rangeCell);
                            }
                            else
                            {
                                rangeCell = new TableCell();
                                rangeCell.Text = EmiUtilities.RemoveSpecialChar(m_rangeScanTime[m].FormattedValue);
                                rangeRow.Cells.Add(rangeCell);

                                rangeCell = new TableCell();
                                rangeCell.Text = m_rangeScanPoints[m].FormattedValue;
                                rangeRow.Cells.Add(rangeCell);
                            }

                            rangeCell = new TableCell();
                            // Auto Rules shows points per RBW in PPRBW mode, for example '4
                            // Pts/RBW', and otherwise the log percent, for example '2 %'.
                            if ((RangeAutoStepMode)m_rangeAutoStepMode[m].Value == RangeAutoStepMode.PPRBW)
                                rangeCell.Text = m_rangePPRBW[m].Value + " Pts/RBW";
                            else
                                rangeCell.Text = m_rangeLogPercent[m].Value.ToString() + " %";
                            rangeRow.Cells.Add(rangeCell);

                            rangeCell = new TableCell();
                            rangeCell.Text = m_rangeAtten[m].FormattedValue;
                            rangeRow.Cells.Add(rangeCell);
                            rangeCell = new TableCell();
                            rangeCell.Text = ((IBooleanParameter)m_rangeAutoRange[m]).Value ? "ON" : "OFF";
                            rangeRow.Cells.Add(rangeCell);
                            rangeCell = new TableCell();

                            // With the preamp on, its band enum name is shown; otherwise the cell
                            // shows 'OFF'.
                            if (((IBooleanParameter)m_rangePreampState.Value[m]).Value)
                                rangeCell.Text = m_rangePreampBand[m].Value.ToString();
                            else
                                rangeCell.Text = "OFF";
                            rangeRow.Cells.Add(rangeCell);

                            rangeCell = new TableCell();
                            rangeCell.Text = ((IBooleanParameter)m_rangeAutoPreamp[m]).Value ? "ON" : "OFF";
                            rangeRow.Cells.Add(rangeCell);

                            rangeCell = new TableCell();
                            rangeCell.Text = m_rangeInput[m].Value.ToString();
                            rangeRow.Cells.Add(rangeCell);

                            // Rows alternate by displayed number: odd rows light (242,242,241),
                            // even rows darker (215,215,215). Ranges listed 1, 2 and 3 are
                            // therefore light, dark, light.
                            if (rangenum % 2 == 0)
                                rangeRow.BackColor = Color.FromArgb(215, 215, 215);
                            else
                                rangeRow.BackColor = Color.FromArgb(242, 242, 241);

                            rangeTable.Rows.Add(rangeRow);

                            rangenum++;
                        }
                    }
                    #endregion

                    #region Final Meas Table
                    // Final measurement table. It always has three data rows, one per detector
                    // entry, including detectors set to Off.
                    Table FinalMeasTable = new Table();

                    TableRow finalMeasRow = new TableRow();
                    finalMeasRow.BackColor = Color.FromArgb(189, 189, 189);
                    TableCell finalMeasCell = new TableCell();
                    finalMeasCell.Text = "";
                    FinalMeasTable.Rows.Add(finalMeasRow);

                    string[] ColumnNameListFinalMeasTable = {
                                "Final Det",
                                "Det Type",
                                "Dwell Time",
                                "Limit Line"};

                    foreach (string column in ColumnNameListFinalMeasTable)
                    {
                        finalMeasCell = new TableCell();
                        finalMeasCell.Text = column;
                        finalMeasRow.Cells.Add(finalMeasCell);
                        finalMeasRow.Font.Bold = true;
                        finalMeasRow.Font.Name = "calibri";
                        finalMeasRow.Font.Size = 12;
                    }

                    int finalMeasIndex = 1;

                    // Each detector array must hold at least three entries. Type and limit line
                    // appear as the enum name and formatted integer, and shading alternates like
                    // the range table.
                    for (int m = 0; m < 3; m++)
                    {
                        finalMeasRow = new TableRow();
                        finalMeasRow.Font.Bold = false;
                        finalMeasRow.Font.Name = "calibri";
                        finalMeasRow.Font.Size = 12;

                        finalMeasCell = new TableCell();
                        finalMeasCell.Text = finalMeasIndex.ToString();
                        finalMeasRow.Cells.Add(finalMeasCell);

                        finalMeasCell = new TableCell();
                        finalMeasCell.Text = m_mamDetType[m].Value.ToString();
                        finalMeasRow.Cells.Add(finalMeasCell);

                        finalMeasCell = new TableCell();
                        finalMeasCell.Text = m_mamDetDwell[m].FormattedValue;
                        finalMeasRow.Cells.Add(finalMeasCell);

                        finalMeasCell = new TableCell();
                        finalMeasCell.Text = m_mamDetLLine[m].FormattedValue;
                        finalMeasRow.Cells.Add(finalMeasCell);

                        if (finalMeasIndex % 2 == 0)
                            finalMeasRow.BackColor = Color.FromArgb(215, 215, 215);
                        else
                            finalMeasRow.BackColor = Color.FromArgb(242, 242, 241);

                        FinalMeasTable.Rows.Add(finalMeasRow);

                        finalMeasIndex++;
                    }

                    #endregion

                    #region Signal List Display
                    // Signal list table: the header row gets detector-dependent titles, followed
                    // by one row per signal.
                    Table SignalListTable = new Table();
                    TableRow SignalRow = new TableRow();
                    SignalRow.BackColor = Color.FromArgb(189, 189, 189);
                    TableCell SignalCell = new TableCell();
                    SignalCell.Text = "";
                    SignalListTable.Rows.Add(SignalRow);

                    string[] detHeader = new string[3];
                    string[] LLineHeader = new string[3];

                    // A detector set to Off gets the header 'Off'. Otherwise the header is its
                    // short name plus ' Amptd'; for example, QuasiPeak gives 'QPD Amptd'.
                    for (int i = 0; i < 3; i++)
                        if ((DetectorMAM)((IEnumParameter)m_mamDetType.Value[i]).Value == DetectorMAM.Off)
                            detHeader[i] = "Off";
                        else
                            detHeader[i] = GetDetectorColumnHeader((IEnumParameter)m_mamDetType.Value[i]) + " Amptd";

                    for (int i = 0; i < 3; i++)
                        if ((DetectorMAM)((IEnumParameter)m_mamDetType.Value[i]).Value == DetectorMAM.Off)
                            LLineHeader[i] = "Off";
                        else
                            LLineHeader[i] = GetDetectorColumnHeader((IEnumParameter)m_mamDetType.Value[i]) + " LL" + ((IIntParameter)m_mamDetLLine.Value[i]).Value + " Delta";

                    // Fourteen headers; each signal row below adds exactly fourteen cells in this
                    // order.
                    string[] headers = {
                                "Sig",
                                "Trc",
                                "Freq",
                                detHeader[0],
                                detHeader[1],
                                detHeader[2],
                                LLineHeader[0],
                                LLineHeader[1],
                                LLineHeader[2],
                                "COMPOSITE AMPCOR",
                                "RBW",
                                "RBW Type",
                                "Time Stamp",
                                "Comment" };
                    foreach (string column in headers)
                    {
                        SignalCell = new TableCell();
                        SignalCell.Text = column;
                        SignalRow.Cells.Add(SignalCell);
                        SignalRow.Font.Bold = true;
                        SignalRow.Font.Name = "calibri";
                        SignalRow.Font.Size = 12;
                    }

                    // 1-based row number shown in the Sig column; it also drives the alternating
                    // shading.
                    int SigListNum = 1; //Signal list effective number

                    // One row per signal up to the number-of-signals value. With zero signals only
                    // the header row exists, and the writer prints 'Signal list is empty.'
                    // instead.
                    for (int i = 0; i < m_numberOfSignals.Value; i++)
                    {
                        SignalRow = new TableRow();
                        SignalRow.Font.Bold = false;
                        SignalRow.Font.Name = "calibri";
                        SignalRow.Font.Size = 12;

                        SignalCell = new TableCell();
                        SignalCell.Text = SigListNum.ToString();
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        // The trace index is stored 0-based and shown 1-based. A negative index
                        // shows '-'; for example, 0 prints '1' and -1 prints '-'.
                        SignalCell.Text = m_traceList.Value[i] >= 0 ? (m_traceList.Value[i] + 1).ToString() : "-";
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        // Frequencies are formatted through the list's own GetFormattedValue as
                        // frequency values.
                        SignalCell.Text = m_freqList.Value.GetFormattedValue(typeof(IFrequencyParameter), i, 0);
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        // A NaN amplitude shows '---'. Otherwise the amplitude is formatted with
                        // the impedance, a newline and the detector's LISN text are appended, and
                        // the whole string goes through RemoveSpecialChar.
                        if (double.IsNaN(m_det1ValueList.Value[i]))
                            SignalCell.Text = "---";
                        else
                            SignalCell.Text = EmiUtilities.RemoveSpecialChar(m_det1ValueList.Value.GetFormattedValue(typeof(IAmplitudeParameter), i, m_impedance.Value) + "\n" + m_listDet1LISNValue.Value[i].ToString());
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        if (double.IsNaN(m_det2ValueList.Value[i]))
                            SignalCell.Text = "---";
                        else
                            SignalCell.Text = EmiUtilities.RemoveSpecialChar(m_det2ValueList.Value.GetFormattedValue(typeof(IAmplitudeParameter), i, m_impedance.Value) + "\n" + m_listDet2LISNValue.Value[i].ToString());
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        if (double.IsNaN(m_det3ValueList.Value[i]))
                            SignalCell.Text = "---";
                        else
                            SignalCell.Text = EmiUtilities.RemoveSpecialChar(m_det3ValueList.Value.GetFormattedValue(typeof(IAmplitudeParameter), i, m_impedance.Value) + "\n" + m_listDet3LISNValue.Value[i].ToString());
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();

                        // Delta cells: NaN shows '---'. Otherwise the text comes from
                        // GetLDeltaOrAmcorString, coloured red when the delta is above zero and
                        // black otherwise. The same above-zero test set FAIL at the start of
                        // DoExport, so a red cell appears exactly when the verdict is FAIL.
                        if (double.IsNaN(m_det1LimitDeltaList.Value[i]))
                            SignalCell.Text = "---";
                        else
                        {
                            SignalCell.Text = EmiUtilities.GetLDeltaOrAmcorString(m_det1LimitDeltaList.Value[i], m_yAxisUnit.Value, _detAmptdUseAntUnitList.Value[i]);
                            if (m_det1LimitDeltaList.Value[i] > 0)
                                SignalCell.ForeColor = System.Drawing.Color.Red;
                            else
                                SignalCell.ForeColor = System.Drawing.Color.Black;
                        }

                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        if (double.IsNaN(m_det2LimitDeltaList.Value[i]))
                            SignalCell.Text = "---";
                        else
                        {
                            SignalCell.Text = EmiUtilities.GetLDeltaOrAmcorString(m_det2LimitDeltaList.Value[i], m_yAxisUnit.Value, _detAmptdUseAntUnitList.Value[i]);
                            if (m_det2LimitDeltaList.Value[i] > 0)
                                SignalCell.ForeColor = System.Drawing.Color.Red;
                            else
                                SignalCell.ForeColor = System.Drawing.Color.Black;
                        }
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        if (double.IsNaN(m_det3LimitDeltaList.Value[i]))
                            SignalCell.Text = "---";
                        else
                        {
                            SignalCell.Text = EmiUtilities.GetLDeltaOrAmcorString(m_det3LimitDeltaList.Value[i], m_yAxisUnit.Value, _detAmptdUseAntUnitList.Value[i]);
                            if (m_det3LimitDeltaList.Value[i] > 0)
                                SignalCell.ForeColor = Color.Red;
                            else
                                SignalCell.ForeColor = Color.Black;
                        }

                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        // The composite correction uses the same formatter as the deltas but gets
                        // no colouring.
                        SignalCell.Text = double.IsNaN(m_comAmpcorList.Value[i]) ? "---" : EmiUtilities.GetLDeltaOrAmcorString(m_comAmpcorList.Value[i], m_yAxisUnit.Value, _detAmptdUseAntUnitList.Value[i]);
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        // A NaN RBW shows '---' in both the RBW and RBW Type cells. The type cell
                        // is keyed on the RBW value, not on its own list.
                        if (double.IsNaN(m_RBWList.Value[i]))
                            SignalCell.Text = "---";
                        else
                            SignalCell.Text = m_RBWList.Value.GetFormattedValue(typeof(IFrequencyParameter), i, 0);
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        if (double.IsNaN(m_RBWList.Value[i]))
                            SignalCell.Text = "---";
                        else
                            SignalCell.Text = EmiUtilities.GetSigListEmcStdDesc(m_RBWTypeList.Value[i]);
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        // The time stamp is the formatted date, a space, then the formatted time
                        // of day for the same signal index.
                        SignalCell.Text = m_signalListDate.Value.GetFormattedValue(typeof(DateParameter), i, 0) + " " + m_signalListTime.Value.GetFormattedValue(typeof(ITimeOfDayParameter), i, 0);
                        SignalRow.Cells.Add(SignalCell);

                        SignalCell = new TableCell();
                        // Comments are user text, so they are HTML-encoded before being placed in
                        // the cell.
                        SignalCell.Text = System.Web.HttpUtility.HtmlEncode(m_signalListComment.Value[i].ToString());
                        SignalRow.Cells.Add(SignalCell);

                        // Shading alternates on SigListNum in the same way as the range and
                        // final-measurement tables.
                        if (SigListNum % 2 == 0)
                            SignalRow.BackColor = Color.FromArgb(215, 215, 215);
                        else
                            SignalRow.BackColor = Color.FromArgb(242, 242, 241);
                        SignalListTable.Rows.Add(SignalRow);

                        SigListNum++; //Increment to next signal list effective number
                    }
                    #endregion

                    // Opens path for writing and replaces any existing file, since append is
                    // false. Both the HTML writer and the stream are disposed when the blocks end,
                    // including on an exception.
                    using (StreamWriter sw = new StreamWriter(path, false))
                    {
                        using (HtmlTextWriter writer = new HtmlTextWriter(sw))
                        {
                            // Starts the html element; the head with a small stylesheet follows,
                            // then the body with each section in turn.
                            writer.RenderBeginTag(HtmlTextWriterTag.Html);
                            writer.Indent--;

                            #region HTML Layout (Code affecting DUT Table)
                            writer.RenderBeginTag(HtmlTextWriterTag.Head);
                            writer.Indent--;

                            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
                            writer.RenderBeginTag(HtmlTextWriterTag.Style);
                            writer.Indent--;

                            // Stylesheet: a left body margin and font family, red centred h1
                            // headings, and right padding on table cells.
                            writer.Write("body {margin-left: 20px; font-family: segoe ui, tahoma, sans-serif;}\n");
                            writer.Write("h1 {color: #f00; text-align: center;}\n");
                            writer.Write("td {padding-right: 10px;}");

                            writer.RenderEndTag();

                            writer.RenderEndTag();
                            #endregion

                            writer.RenderBeginTag(HtmlTextWriterTag.Body);

                            #region Write Trace Header

                            // Header section: optional logo, optional title, a timestamp, optional
                            // client, operator and product lines, then the verdict. The timestamp
                            // and verdict are written whenever this section is on.
                            if (m_measResultTraceHeaderState.Value)
                            {
                                #region Logo Header
                                // The logo is written only when enabled and a file name is set.
                                // The image is loaded from the configured path, saved into the
                                // _files folder under its own file name and referenced by a
                                // relative path.
                                if (m_traceHeaderLogoState.Value && m_traceHeaderLogo.Value != "")
                                {
                                    // Takes the text after the last backslash; for example,
                                    // 'logos\brand.png' gives 'brand.png'. With no backslash,
                                    // LastIndexOf returns -1 and the whole value is used.
                                    string fileName = m_traceHeaderLogo.Value.Substring(m_traceHeaderLogo.Value.LastIndexOf("\\") + 1);
                                    System.Drawing.Image headercrp = System.Drawing.Image.FromFile(m_traceHeaderLogo.Value);
                                    // Create the images folder if it doesn't exist already
                                    filesPath = path.Substring(0, path.LastIndexOf(".html")) + "_files\\";
                                    if (!Directory.Exists(Path.GetDirectoryName(filesPath))) { Directory.CreateDirectory(Path.GetDirectoryName(filesPath)); }
                                    headercrp.Save(filesPath + fileName);
                                    // Relative src: the report file name without '.html', plus
                                    // '_files\' and the logo name. For example, 'out\scan1.html'
                                    // with 'brand.png' gives 'scan1_files\brand.png', which
                                    // resolves beside the HTML file.
                                    string resizedFilePath = path.Substring(path.LastIndexOf("\\") + 1, path.LastIndexOf(".html") - path.LastIndexOf("\\") - 1) + "_files\\" + fileName;

                                    writer.AddAttribute(HtmlTextWriterAttribute.Src, resizedFilePath);
                                    // Scale ratio: the longer side divided by 85 when either side
                                    // exceeds 85, and 1 otherwise. For example, width 170 and
                                    // height 100 give 170/85 = 2, written as 85 by 50; 60 by 40
                                    // stays as is. Only the written attributes change; the saved
                                    // file keeps its full size.
                                    double ratio;
                                    writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
                                    // Check Image resize ratio
                                    if ((headercrp.Height > imageSize) || (headercrp.Width > imageSize))
                                    {
                                        if (headercrp.Height > headercrp.Width)
                                        {
                                            //resize according to height ratio
                                            ratio = (headercrp.Height / (double)imageSize);
                                        }
                                        else
                                        {
                                            //resize according to width ratio
                                            ratio = (headercrp.Width / (double)imageSize);
                                        }
                                    }
                                    else
                                    {
                                        ratio = 1.0;
                                    }
                                    // The height and width attributes are the original sizes
                                    // divided by the ratio, printed in the current culture.
                                    writer.AddAttribute(HtmlTextWriterAttribute.Height, (headercrp.Height / ratio).ToString(System.Globalization.CultureInfo.CurrentCulture));
                                    writer.AddAttribute(HtmlTextWriterAttribute.Width, (headercrp.Width / ratio).ToString(System.Globalization.CultureInfo.CurrentCulture));
                                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                                    writer.RenderEndTag();
                                    writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                }
                                #endregion

                                #region Title
                                // The title is written in a size 6.5 font, encoded by
                                // HtmlWriteText, and followed by a horizontal rule.
                                if (m_traceHeaderTitleState.Value == true)
                                {
                                    writer.Indent--;
                                    writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                    writer.Indent--;
                                    writer.AddAttribute(HtmlTextWriterAttribute.Size, "6.5");

                                    HtmlWriteText(writer, HtmlTextWriterTag.Font, m_traceHeaderTitle.Value.ToString() ?? "");

                                    writer.RenderBeginTag(HtmlTextWriterTag.Hr);
                                }
                                #endregion

                                writer.AddAttribute(HtmlTextWriterAttribute.Size, "2");

                                // Export time in the current culture's full date/time pattern
                                // ('F').
                                HtmlWriteText(writer, HtmlTextWriterTag.Font, DateTime.Now.ToString("F"));

                                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                writer.Indent--;
                                writer.RenderBeginTag(HtmlTextWriterTag.Br);

                                #region Client Name
                                if (m_traceHeaderClientState.Value == true)
                                {
                                    // The client, operator and product lines each print '---' for
                                    // empty text. HtmlWriteText encodes whatever is printed.
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "Client: " + (m_traceHeaderClient.Value.ToString() == "" ? "---" : m_traceHeaderClient.Value.ToString()));
                                    writer.Indent--;
                                    writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                }
                                #endregion

                                #region Operator
                                if (m_traceHeaderOperatorState.Value == true)
                                {
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "Operator: " + (m_traceHeaderOperator.Value.ToString() == "" ? "---" : m_traceHeaderOperator.Value.ToString()));
                                    writer.Indent--;
                                    writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                }
                                #endregion

                                #region Description
                                if (m_traceHeaderProductDescState.Value == true)
                                {
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "Product description: " + (m_traceHeaderProductDesc.Value.ToString() == "" ? "---" : m_traceHeaderProductDesc.Value.ToString()));
                                    writer.Indent--;
                                    writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                }
                                #endregion

                                #region Test Result

                                // Verdict from m_testResult, computed from the deltas at the start
                                // of DoExport.
                                HtmlWriteText(writer, HtmlTextWriterTag.Label, "Test Result: " + (m_testResult == true ? "PASS" : "FAIL"));

                                writer.Indent--;
                                writer.RenderBeginTag(HtmlTextWriterTag.Br);

                                #endregion
                            }
                            #endregion

                            #region Write Measurement Settings

                            // Settings list: each setting is written as an encoded list item.
                            // Impedance is printed as its raw value followed by ' ohm'; the
                            // reference level offset uses its formatted value.
                            if (m_measResultTraceSettingState.Value)
                            {
                                HtmlWriteSessionTitle(writer, "Settings");

                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Preselector = " + (m_preselector.Value ? "ON" : "OFF"));
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Scan Type = " + m_scanType.Value);
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Number of Scans = " + m_numOfScans.Value);
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Y Axis Unit = " + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yAxisUnit));
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Ref Level Offset = " + m_refLevelOffset.FormattedValue);

                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Coupling = " + m_coupling.Value);
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Input Z Correction = " + m_impedance.Value + " ohm");
                                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                            }

                            #endregion

                            #region Write Trace Data

                            // Trace data section: a table of frequency against each trace that is
                            // both updating and displayed.
                            if (m_measResultTraceDataState.Value)
                            {
                                HtmlWriteSessionTitle(writer, "Trace Data");

                                // A trace appears only when its update and display flags are both
                                // on; traceOnNum counts such traces. With none, only the OFF note
                                // is written.
                                traceOnNum = 0;
                                bool[] traceHTMLFlag = new bool[3];

                                // Check which trace is on
                                for (int i = 0; i < 3; i++)
                                {
                                    if (((IBooleanParameter)m_traceUpdate[i]).Value && ((IBooleanParameter)m_traceDisplay[i]).Value)
                                    {
                                        traceHTMLFlag[i] = true;
                                        traceOnNum++;
                                    }
                                    else
                                        traceHTMLFlag[i] = false;
                                }

                                // No trace on
                                if (traceOnNum == 0)
                                {
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "All Traces are turned OFF.");
                                }
                                else
                                {
                                    // At least one trace is ON, create table header
                                    writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                                    // The table tag is opened directly with border 1 and no
                                    // padding or spacing. Each TableRow is then rendered into it
                                    // one at a time, without building a Table control.
                                    writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
                                    writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
                                    writer.RenderBeginTag(HtmlTextWriterTag.Table);

                                    //Create table content
                                    TableRow row = new TableRow();
                                    // Header like the other tables: 'Trace' followed by the
                                    // 1-based numbers of the shown traces. For example, traces at
                                    // index 0 and 2 give ['Trace', '1', '3'].
                                    int buffer = 1;
                                    string[] columnNames = new string[traceOnNum + 1];
                                    columnNames[0] = "Trace";
                                    for (int i = 0; i < 3; i++)
                                    {
                                        if (traceHTMLFlag[i])
                                        {
                                            columnNames[buffer] = (i + 1).ToString();
                                            buffer++;
                                        }
                                    }
                                    foreach (string column in columnNames)
                                    {
                                        TableCell cell = new TableCell();
                                        cell.Text = column;
                                        row.Cells.Add(cell);
                                        row.Font.Bold = true;
                                        row.Font.Name = "calibri";
                                        row.Font.Size = 12;
                                    }
                                    // Each row is rendered as soon as it is complete. The row
                                    // variable can then be replaced with a new row.
                                    row.RenderControl(writer);

                                    row = new TableRow();
                                    row.Font.Bold = false;
                                    row.Font.Name = "calibri";
                                    row.Font.Size = 12;

                                    // Detector row: one cell per shown trace, in the same order as
                                    // the header.
                                    TableCell cellTitle = new TableCell();    //Table title - "Detector"
                                    cellTitle.Text = "Detector";
                                    row.Cells.Add(cellTitle);
                                    if (traceHTMLFlag[0])                     //Detector of Trace 1 if Trace 1 is ON
                                    {
                                        TableCell cell2 = new TableCell();
                                        cell2.Text = m_traceDet[0].Value.ToString();
                                        row.Cells.Add(cell2);
                                    }
                                    if (traceHTMLFlag[1])                     //Detector of Trace 2 if Trace 2 is ON
                                    {
                                        TableCell cell3 = new TableCell();
                                        cell3.Text = m_traceDet[1].Value.ToString();
                                        row.Cells.Add(cell3);
                                    }
                                    if (traceHTMLFlag[2])                     //Detector of Trace 3 if Trace 3 is ON
                                    {
                                        TableCell cell4 = new TableCell();
                                        cell4.Text = m_traceDet[2].Value.ToString();
                                        row.Cells.Add(cell4);
                                    }

                                    row.RenderControl(writer);

                                    // Tabulate the traces along with its data
                                    for (int g = 0; g < m_traceX.Value.Length; g++)       //Table row
                                    {
                                        // One row per X point; each shown trace's Y list is read
                                        // at the same index g.
                                        row = new TableRow();             //Create table row
                                        row.Font.Bold = false;
                                        row.Font.Name = "calibri";
                                        row.Font.Size = 12;

                                        // Reuses the scratch frequency parameter: each point is
                                        // assigned, then its FormattedValue is read for the cell.
                                        m_freq.Value = m_traceX.Value[g];
                                        TableCell cellFreq = new TableCell();    //Table column - "Trace Frequency"
                                        cellFreq.Text = m_freq.FormattedValue;
                                        row.Cells.Add(cellFreq);

                                        if (traceHTMLFlag[0])             //Trace A on
                                        { 
                                            // Y values are converted to double and formatted
                                            // through m_yValue in the Y axis unit, then passed
                                            // through RemoveSpecialChar. The other two traces
                                            // follow the same steps with their own list.
                                            m_yValue.Value = Convert.ToDouble(m_resultTraceArray[0].Value[g]); //Initialize its y value
                                            TableCell cellValue = new TableCell();
                                            cellValue.Text = EmiUtilities.RemoveSpecialChar(m_yValue.FormattedValue);
                                            row.Cells.Add(cellValue);
                                        }
                                        if (traceHTMLFlag[1])             //Trace B on
                                        {
                                            m_yValue.Value = Convert.ToDouble(m_resultTraceArray[1].Value[g]);
                                            TableCell cellValue = new TableCell();
                                            cellValue.Text = EmiUtilities.RemoveSpecialChar(m_yValue.FormattedValue);
                                            row.Cells.Add(cellValue);
                                        }
                                        if (traceHTMLFlag[2])             //Trace C on
                                        {
                                            m_yValue.Value = Convert.ToDouble(m_resultTraceArray[2].Value[g]);
                                            TableCell cellValue = new TableCell();
                                            cellValue.Text = EmiUtilities.RemoveSpecialChar(m_yValue.FormattedValue);
                                            row.Cells.Add(cellValue);
                                        }
                                        row.RenderControl(writer);
                                    }
                                    // Closes the table tag opened before the header row.
                                    writer.RenderEndTag();
                                }
                            }
                            #endregion Trace Data

                            #region Write Amplitude Correction

                            // The correction section appears when its mode is not Off. ampCorrNum
                            // from the table-building step chooses the table or the OFF note. In a
                            // mode other than Data, the table holds only descriptions and
                            // comments.
                            if ((MeasResultAmpCorrMode)m_measResultAmpCorrMode.Value != MeasResultAmpCorrMode.Off)
                            {
                                HtmlWriteSessionTitle(writer, "Corrections");
                                if (ampCorrNum == 0)
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "All Corrections are turned OFF.");
                                else
                                    CorrectionTable.RenderControl(writer);
                                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                            }

                            #endregion

                            #region Write Limits

                            // The limit section follows the same pattern, using limitsNum and the
                            // limit mode.
                            if ((MeasResultLimitMode)m_measResultLimitMode.Value != MeasResultLimitMode.Off)
                            {
                                HtmlWriteSessionTitle(writer, "Limits");
                                if (limitsNum == 0)
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "All limits are turned OFF.");
                                else
                                    limitTable.RenderControl(writer);
                                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                            }

                            #endregion
   
                            //includes location screen image

                            #region Write Screen Image

                            if ((MeasResultScreenMode)m_measResultScreenMode.Value != MeasResultScreenMode.Off)
                            {
                                // The screen image section references the file that SaveImage was
                                // given earlier, using the same mode test that decided whether it
                                // was requested.
                                HtmlWriteSessionTitle(writer, "Screen Image");

                                // Relative path of the form '<name>_files\screenImage.png'; for
                                // example, 'out\scan1.html' gives 'scan1_files\screenImage.png'.
                                string imageFilePath = path.Substring(path.LastIndexOf("\\") + 1, path.LastIndexOf(".html") - path.LastIndexOf("\\") - 1) + "_files\\" + imageFileName;
                                writer.AddAttribute(HtmlTextWriterAttribute.Src, imageFilePath);
                                writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
                                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                                writer.RenderEndTag();
                                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                            }
                            #endregion

                            #region Write Range Table

                            // Scan table section: rangesNum chooses between the range table and
                            // the OFF note followed by a line break.
                            if (m_measResultScanTableState.Value == true)
                            {
                                HtmlWriteSessionTitle(writer, "Scan Table");
                                if (rangesNum == 0) // no ranges are on
                                {
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "All ranges are turned OFF.");
                                    writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                }
                                else
                                    rangeTable.RenderControl(writer);                   //Render the table
                            }

                            #endregion

                            # region Write Signal List

                            // Final measurement section: autorange, auto preamp and unit lines,
                            // the three-row detector table, then the signal list, or 'Signal list
                            // is empty.' when the count is zero.
                            if (m_measResultSignalListState.Value == true)
                            {
                                HtmlWriteSessionTitle(writer, "Final Measurement");
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Autorange = " + (m_autoRange.Value ? "ON" : "OFF"));
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Auto Preamp = " + (m_autoPreamp.Value ? "ON" : "OFF"));
                                HtmlWriteText(writer, HtmlTextWriterTag.Li, "Amplitude Unit = " + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yAxisUnit));
                                FinalMeasTable.RenderControl(writer);
                                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                                if (m_numberOfSignals.Value == 0)
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "Signal list is empty.");
                                else
                                {
                                    HtmlWriteText(writer, HtmlTextWriterTag.Label, "Signal List");
                                    SignalListTable.RenderControl(writer);
                                }

                            }
                            #endregion

                            writer.RenderEndTag();
                            writer.RenderEndTag();
                        }
                    }

                    // Returns true after the file is written. Failures reach the caller as
                    // exceptions rather than as a false result.
                    return (true);
                }
            }

        }

        /// <summary>
        /// Writes nothing to tw.
        /// </summary>
        protected override void WriteFileHeaders(TextWriter tw) { }

        #region Methods
        /// <summary>
        /// Writes one element of the given tag containing input as HTML-encoded text, then closes
        /// it. It is used for labels, list items and font text throughout the report.
        /// </summary>
        private void HtmlWriteText(HtmlTextWriter htmlWriter, HtmlTextWriterTag tag, string input)
        {
            htmlWriter.Indent--;
            htmlWriter.RenderBeginTag(tag);
            htmlWriter.WriteEncodedText(input);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Section heading: a line break, the title in a size 5 font, then a horizontal rule. The
        /// title is written with Write, without encoding, and every caller here passes a literal
        /// title.
        /// </summary>
        private void HtmlWriteSessionTitle(HtmlTextWriter htmlWriter, string input)
        {
            htmlWriter.Indent--;
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Br);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Size, "5");
            htmlWriter.Indent--;
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Font);
            htmlWriter.Write(input);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Hr);
        }

        /// <summary>
        /// Text for the correction antenna unit cell; any value not listed falls back to 'None'.
        /// </summary>
        private string GetAntennaUnit(AntennaUnit ant)
        {
            switch (ant)
            {
                case AntennaUnit.None:
                    return "None";
                case AntennaUnit.dBuVPerM:
                    return "dBuV/m";
                case AntennaUnit.dBuAPerM:
                    return "dBuA/m";
                case AntennaUnit.dBPt:
                    return "dBpT";
                case AntennaUnit.dBG:
                    return "dBG";
                case AntennaUnit.dBuA:
                    return "dBuA";
                default:
                    return "None";
            }
        }

        /// <summary>
        /// Short detector names for the signal list headers. Off and any unlisted value give an
        /// empty string, but both callers print 'Off' before asking for an Off detector.
        /// </summary>
        private string GetDetectorColumnHeader(IEnumParameter detType)
        {
            switch ((DetectorMAM)(detType.Value))
            {
                case DetectorMAM.Peak:
                    return "PEAK";
                case DetectorMAM.Sample:
                    return "SAMP";
                case DetectorMAM.Average:
                    return "AVG";
                case DetectorMAM.Negative:
                    return "NEG";
                case DetectorMAM.QuasiPeak:
                    return "QPD";
                case DetectorMAM.EAverage:
                    return "EAVG";
                case DetectorMAM.RAverage:
                    return "RAVG";
                default:
                    return "";
            }
        }
        #endregion
    }
}
