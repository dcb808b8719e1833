/*
 * Builds and holds the parameter objects for an EMI signal list, and converts that list to and
 * from CSV text. The constructor reads the Y axis unit, the impedance and the APD licence flag
 * from the data dictionary, then InitializeDataObjects creates every parameter. The per-signal
 * columns come as sorted and unsorted sets of 2000 slots each, and the APD columns exist only when
 * licensed. ExportSignalListString writes one CSV row per sorted signal, and ExportHeader writes
 * the unit and the limit line description lines. ImportSignalListString reads the detector and
 * limit line settings from the file header, then appends each data row into the unsorted columns.
 * The export column order and the import column positions have to stay in step for files to
 * round-trip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents an object that creates and initializes EMI Signal List data objects.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class EmiSignalListStateFactory : StateFactoryBase, ISignalListSerializer
    {
        #region Fields.

        /// <summary>
        /// Constant containing the number of detectors currently supported on parameters with multi-detector properties.
        /// </summary>  
        private const int NumDetectors = 3;

        /// <summary>
        /// Dictionary given to the constructor. It supplies the units, the impedance and the
        /// platform database at construction, "LimitDescription" for ExportHeader, and the context
        /// that the per-MHz amplitude adjustment receives during import.
        /// </summary>
        private IDataDictionary _data;
        /// <summary>
        /// Current Y axis unit. Export converts detector amplitudes into this unit for every row
        /// whose use-antenna flag is false, and ExportHeader writes it as text on the first header
        /// line.
        /// </summary>
        private IAmplitudeUnitParameter _yAxisUnit;
        /// <summary>
        /// Impedance passed to YAxisConversion.ConvertFromDbm when detector amplitudes are written,
        /// so unit conversions that depend on impedance use the instrument's setting.
        /// </summary>
        private IImpedanceParameter _impedance;
        /// <summary>
        /// Index of the selected signal. It is created with a range of 0 to 0, a step and knob
        /// increment of 1, and 24 knob ticks per revolution, and it is fully saved and recalled.
        /// </summary>
        private IIntParameter _selectSignal;
        /// <summary>
        /// Sort type for the list, defaulting to frequency. It is bound to the SLISt SORT TYPE
        /// command, with the FSCan form of the path kept as an alias.
        /// </summary>
        private IEnumParameter _sortSignals;

        /// <summary>
        /// Detector on which the amplitude sorting is performed.
        /// </summary>
        private IEnumParameter _sortByDetectorAmptd;
        
        /// <summary>
        /// Detector on which the delta sorting is performed.
        /// </summary>
        private IEnumParameter _sortByDetectorDelta;
        /// <summary>
        /// Sort direction, defaulting to ascending, with the same pairing of a primary SCPI path
        /// and an FSCan alias as the other sort settings.
        /// </summary>
        private IEnumParameter _sortOrder;
        /// <summary>
        /// SortBy selection, defaulting to frequency. Unlike the other sort settings, no SCPI
        /// command is attached to it here.
        /// </summary>
        private IEnumParameter _sortBy;
        /// <summary>
        /// Auto-sort switch, defaulting to on, bound to the SORT AUTO command path and its FSCan
        /// alias.
        /// </summary>
        private IBooleanParameter _autoSort;

        /// <summary>
        /// Number of signals found during peaksearch.
        /// </summary>
        private IIntParameter _numberOfSignals;
        /// <summary>
        /// Per-signal index column stored as doubles. Unused slots start as NaN.
        /// </summary>
        private SAListParameter<double> _signalIndexList;
        /// <summary>
        /// Per-signal selection flags, 2000 entries, using the Full save/recall type rather than
        /// AutoRecall like most columns.
        /// </summary>
        private IBooleanParameterArray _selectList;
        /// <summary>
        /// Per-signal trace number, stored zero-based, with -1 as the initial value. Export adds 1,
        /// so -1 is written as 0 and trace 0 as 1, and import subtracts 1 again.
        /// </summary>
        private SAListParameter<int> _traceList;
        /// <summary>
        /// Per-signal same-frequency index, with slots starting at 0.
        /// </summary>
        private SAListParameter<int> _sameFreqIndexList;

        /// <summary>
        /// Amplitude on detector 1 for the all signals.
        /// </summary>
        private SAListParameter<double> _det1AmptdList;

        /// <summary>
        /// Amplitude on detector 2 for the all signals.
        /// </summary>
        private SAListParameter<double> _det2AmptdList;

        /// <summary>
        /// Amplitude on detector 3 for all signals.
        /// </summary>
        private SAListParameter<double> _det3AmptdList;

        /// <summary>
        /// Delta to limit line on detector 1 for all signals.
        /// </summary>
        private SAListParameter<double> _det1DeltaList;

        /// <summary>
        /// Delta to limit line on detector 2 for all signals.
        /// </summary>
        private SAListParameter<double> _det2DeltaList;

        /// <summary>
        /// Delta to limit line on detector 3 for all signals.
        /// </summary>
        private SAListParameter<double> _det3DeltaList;
        /// <summary>
        /// Detector type for each of the three detector columns, defaulting to Peak, QPeak and
        /// EMIAverage. Import overwrites all three from the file header.
        /// </summary>
        private IEnumParameterArray _detTypeList;
        /// <summary>
        /// Limit line number for each detector, defaulting to 1, 2 and 3. Export puts it into the
        /// delta column headers, and ExportHeader uses it to choose which limit descriptions to
        /// write.
        /// </summary>
        private IIntParameterArray _detLLineList;

        /// <summary>
        /// Indicates whether the Det Test columns use antenna units for the readings
        /// </summary>
        private SAListParameter<bool> _detAmptdUseAntUnitList;
        /// <summary>
        /// Last antenna amplitude unit, defaulting to dBmv and auto-recalled. It is only created in
        /// this class.
        /// </summary>
        private IAmplitudeUnitParameter _lastAntennaYAxisUnit;
        /// <summary>
        /// Last non-antenna amplitude unit, defaulting to dBm and auto-recalled.
        /// </summary>
        private IAmplitudeUnitParameter _lastNonAntennaYAxisUnit;

        /// <summary>
        /// Ampcor of the composite amplitude for all signals.
        /// </summary>
        private SAListParameter<double> _compositeAmpcorList;

        /// <summary>
        /// LISN list to save for Det 1 amplitude. 
        /// </summary>
        private SAListParameter<string> _det1Lisn;

        /// <summary>
        /// LISN list to save for Det 2 amplitude.
        /// </summary>
        private SAListParameter<string> _det2Lisn;

        /// <summary>
        /// LISN list to save for Det 3 amplitude.
        /// </summary>
        private SAListParameter<string> _det3Lisn;
        /// <summary>
        /// Per-signal RBW in Hz, NaN when a signal has none. Export writes "---" for both the RBW
        /// and the RBW TYPE fields of such rows.
        /// </summary>
        private SAListParameter<double> _rbwList;
        /// <summary>
        /// Per-signal RBWX value. Import fills the unsorted copy of this column only when reading
        /// the older file layout.
        /// </summary>
        private SAListParameter<double> _rbwxList;
        /// <summary>
        /// Per-signal RBW type. Export turns it into text through
        /// EmiUtilities.GetSigListEmcStdDesc, and import turns it back through
        /// GetSigListEmcStdFromDesc.
        /// </summary>
        private SAListParameter<SignalListEMCStd> _rbwTypeList;
        /// <summary>
        /// Per-signal date as a packed integer. Import builds it as first field times 10000 plus
        /// second field times 100 plus third field, taken from the slash-separated date text.
        /// </summary>
        private SAListParameter<int> _signalListDate;
        /// <summary>
        /// Per-signal time of day as a packed double. Import builds it as hours*10000 + minutes*100
        /// + seconds, so 12:34:56 becomes 123456.
        /// </summary>
        private SAListParameter<double> _signalListTime;
        /// <summary>
        /// Per-signal free-text comment, where "" marks an empty slot.
        /// </summary>
        private SAListParameter<string> _signalListComment;
        /// <summary>
        /// Per-signal mark flag, exported as True or False and parsed back with Convert.ToBoolean.
        /// </summary>
        private SAListParameter<bool> _markList;
        /// <summary>
        /// Per-signal frequency in Hz, NaN when unused. Export writes it in the round-trip "R"
        /// format so that import recovers the same double.
        /// </summary>
        private SAListParameter<double> _freqList;
        /// <summary>
        /// Per-signal amplitude. Unlike most double columns, its slots start at 0 rather than NaN.
        /// </summary>
        private SAListParameter<double> _amptdList;
        /// <summary>
        /// Per-signal flag for whether the signal lies on a trace. It uses the Full save/recall
        /// type.
        /// </summary>
        private SAListParameter<bool> _signalOnTrace;
        /// <summary>
        /// Count of unsorted signals. Import increments it together with _numberOfSignals for every
        /// row it reads.
        /// </summary>
        private IIntParameter _numberOfUnsortedSignals;
        /// <summary>
        /// Unsorted index column. This and the unsorted columns that follow mirror the sorted
        /// columns slot for slot, and import writes its rows into them.
        /// </summary>
        private SAListParameter<double> _unsortedSignalIndexList;
        private IBooleanParameterArray _unsortedSelectList;
        private SAListParameter<int> _unsortedTraceList;
        /// <summary>
        /// Unsorted same-frequency index, with slots starting at 0 like its sorted counterpart.
        /// </summary>
        private SAListParameter<int> _unsortedSameFreqIndexList;

        /// <summary>
        /// Amplitude on detector 1 for the all unsorted signals.
        /// </summary>
        private SAListParameter<double> _unsortedDet1AmptdList;

        /// <summary>
        /// Amplitude on detector 2 for the all unsorted signals.
        /// </summary>
        private SAListParameter<double> _unsortedDet2AmptdList;

        /// <summary>
        /// Amplitude on detector 3 for all unsorted signals.
        /// </summary>
        private SAListParameter<double> _unsortedDet3AmptdList;

        /// <summary>
        /// Delta to limit line on detector 1 for all unsorted signals.
        /// </summary>
        private SAListParameter<double> _unsortedDet1DeltaList;

        /// <summary>
        /// Delta to limit line on detector 2 for all unsorted signals.
        /// </summary>
        private SAListParameter<double> _unsortedDet2DeltaList;

        /// <summary>
        /// Delta to limit line on detector 3 for all unsorted signals.
        /// </summary>
        private SAListParameter<double> _unsortedDet3DeltaList;
        
        /// <summary>
        /// Indicates whether the unsorted Det Test columns use antenna units for the readings
        /// </summary>
        private SAListParameter<bool> _unsortedDetAmptdUseAntUnitList;
        /// <summary>
        /// Ampcor of the composite amplitude for all unsorted signals.
        /// </summary>
        private SAListParameter<double> _unsortedCompositeAmpcor;

        /// <summary>
        /// Unsorted LISN list to save for Det 1 amplitude. 
        /// </summary>
        private SAListParameter<string> _unsortedDet1Lisn;

        /// <summary>
        /// Unsorted LISN list to save for Det 2 amplitude.
        /// </summary>
        private SAListParameter<string> _unsortedDet2Lisn;

        /// <summary>
        /// Unsorted LISN list to save for Det 3 amplitude.
        /// </summary>
        private SAListParameter<string> _unsortedDet3Lisn;
        /// <summary>
        /// Unsorted RBW per signal. Import stores NaN where the file has "---", and otherwise
        /// stores the parsed number.
        /// </summary>
        private SAListParameter<double> _unsortedRbwList;
        private SAListParameter<double> _unsortedRbwxList;
        private SAListParameter<SignalListEMCStd> _unsortedRbwTypeList;
        /// <summary>
        /// Unsorted packed date and time columns. Import fills them from each row's timestamp field
        /// and copies them into the unsorted APD columns when licensed.
        /// </summary>
        private SAListParameter<int> _unsortedSignalListDate;
        private SAListParameter<double> _unsortedSignalListTime;
        private SAListParameter<string> _unsortedSignalListComment;
        private SAListParameter<bool> _unsortedMarkList;
        /// <summary>
        /// Unsorted frequency column, registered under the key "Signal List Frequency", while the
        /// sorted column uses "Signal List NFrequency".
        /// </summary>
        private SAListParameter<double> _unsortedFreqList;
        private SAListParameter<double> _unsortedAmptdList;
        private SAListParameter<bool> _unsortedSignalOnTrace;
        /// <summary>
        /// Sorted APD columns. They are created only when _apdLicense is true and stay null
        /// otherwise.
        /// </summary>
        private SAListParameter<bool> _apdSignalListMark;
        private SAListParameter<int> _apdSignalListTrace;
        private SAListParameter<double> _apdSignalListDistLevel;
        private SAListParameter<double> _apdSignalListProbability;
        private SAListParameter<APDMethod> _apdSignalListApdMethod;
        private SAListParameter<double> _apdSignalListDistLevelDelta;
        private SAListParameter<double> _apdSignalListProbabilityDelta;
        private SAListParameter<int> _apdSignalListDate;
        private SAListParameter<double> _apdSignalListTime;
        private SAListParameter<string> _apdSignalListComment;
        private SAListParameter<bool> _apdSignalListOnLimitLine;
        private SAListParameter<double> _apdSignalListRbw;
        /// <summary>
        /// Unsorted APD columns, under the same licence condition. Import writes only the mark,
        /// time and date columns, and only when licensed.
        /// </summary>
        private SAListParameter<bool> _apdSignalListUnsortedMark;
        private SAListParameter<int> _apdSignalListUnsortedTrace;
        private SAListParameter<double> _apdSignalListUnsortedDistLevel;
        private SAListParameter<double> _apdSignalListUnsortedProbability;
        private SAListParameter<APDMethod> _apdSignalListUnsortedApdMethod;
        private SAListParameter<double> _apdSignalListUnsortedDistLevelDelta;
        private SAListParameter<double> _apdSignalListUnsortedProbabilityDelta;
        private SAListParameter<int> _apdSignalListUnsortedDate;
        private SAListParameter<double> _apdSignalListUnsortedTime;
        private SAListParameter<string> _apdSignalListUnsortedComment;
        private SAListParameter<bool> _apdSignalListUnsortedOnLimitLine;
        private SAListParameter<double> _apdSignalListUnsortedRbw;

        /// <summary>
        /// Read from the platform database entry "ApdAvailable" before InitializeDataObjects runs.
        /// It decides whether the APD columns are created and whether import touches them.
        /// </summary>
        private bool _apdLicense;

        /// <summary>
        /// Indicates whether Meter 1 signal selection is linked to selected frequency
        /// </summary>
        private IBooleanParameter _selectedFreqMatchMeters;

        /// <summary>
        /// Array manager given to the constructor and held for the life of the factory.
        /// </summary>
        private ArrayManager<double> _arrayManagerDouble;

        /// <summary>
        /// Indicates whether meter 1 is tracking the signal frequency
        /// </summary>
        private IBooleanParameter _coupleMetersToSignal;

        /// <summary>
        /// Indicates whether meter 1 is tracking a marker frequency
        /// </summary>
        private IBooleanParameter _coupleMetersToMarker;

        /// <summary>
        /// This is similar to the ApplicationStates.PresetDone, except that this persists through Preset.
        /// </summary>
        private IBooleanParameter _ponPersistentRecallDone;


        /// <summary>
        /// Array of detector type for each MAM measurement to be done
        /// </summary>
        private IEnumParameterArray _measDetType;

        /// <summary>
        /// Indicates whether the measurement detectors are coupled to the meter detectors
        /// </summary>
        private IBooleanParameter _coupleMeasToMeterDet;

        /// <summary>
        /// Default detector types for the MAM
        /// </summary>
        public static readonly List<DetectorMAM> DEFAULT_MAM_DETECTOR = new List<DetectorMAM>() { DetectorMAM.Peak, DetectorMAM.QPeak, DetectorMAM.EMIAverage };

        /// <summary>
        /// Delegate shape that takes one signal index and returns nothing.
        /// </summary>
        private delegate void Delegate_SelectedSignal(int index);

        /// <summary>
        /// Public delegate shape with no arguments and no result.
        /// </summary>
        public delegate void ImmediateActionDelegate();

        #endregion

        #region Constructor.

        /// <summary>
        /// Initializes a new instance of the <see cref="EmiSignalListStateFactory"/> class based on given data.
        /// </summary>
        /// <param name="data">
        /// Contains the data used by the <see cref="EmiSignalListStateFactory"/>.
        /// </param>
        /// <param name="arrayManagerDouble"></param>
        public EmiSignalListStateFactory(IDataDictionary data, ArrayManager<double> arrayManagerDouble)
            : base("EmiSignalListStateFactory")
        {
            // The dictionary must be stored before the SafeGet reads below, because they go
            // through this field.
            _data = data;
            _arrayManagerDouble = arrayManagerDouble;

            _yAxisUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            _impedance = _data.SafeGet<IImpedanceParameter>("Impedance");
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            // The licence flag has to be known before InitializeDataObjects runs, because that
            // method builds the APD parameters only when it is true.
            _apdLicense = platformDatabase.SafeGet<bool>("ApdAvailable");

            InitializeDataObjects();
        }

        /// <summary>
        /// Instantiate and initialize all the signal list data objects.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Every per-signal default array has 2000 slots, matching the MaxLength of each list
            // parameter and the import cap. Double columns start as NaN, which export writes as
            // "---".
            double[] signalIndexListDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] det1AmptdListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] det2AmptdListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] det3AmptdListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] det1DeltaListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] det2DeltaListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] det3DeltaListDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] compositeAmpcorListDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] rbwListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] rbwxListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] signalListTimeListDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] freqListDefaultArray = new double[2000].Initialize(() => double.NaN);
            // The amplitude default array is left at 0 rather than filled with NaN.
            double[] amptdListDefaultArray = new double[2000];

            double[] unsortedSignalIndexListDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] unsortedDet1AmptdListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedDet2AmptdListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedDet3AmptdListDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] unsortedDet1DeltaListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedDet2DeltaListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedDet3DeltaListDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] unsortedCompositeAmpcorDefaultArray = new double[2000].Initialize(() => double.NaN);

            double[] unsortedRbwListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedRbwxListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedSignalListTimeListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedFreqListDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] unsortedAmptdListDefaultArray = new double[2000];

            double[] apdDistLevelDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdProbabilityDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdDistLevelDeltaDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdProbabilityDeltaDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdTimeDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdUnsortedDistLevelDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdUnsortedProbabilityDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdUnsortedDistLevelDeltaDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdUnsortedProbabilityDeltaDefaultArray = new double[2000].Initialize(() => double.NaN);
            double[] apdUnsortedTimeDefaultArray = new double[2000].Initialize(() => double.NaN);

            // These arrays start at the language defaults: false, 0, null strings and the zero
            // value of each enum. The loop below replaces the traces and strings with their real
            // defaults.
            bool[] markListDefaultArray = new bool[2000];
            bool[] signalOnTraceDefaultArray = new bool[2000];
            int[] traceListDefaultArray = new int[2000];
            int[] sameFreqIndexListDefaultArray = new int[2000];
            string[] det1LisnListDefaultArray = new string[2000];
            string[] det2LisnListDefaultArray = new string[2000];
            string[] det3LisnListDefaultArray = new string[2000];
            bool[] detAmptdUseAntUnitListDefaultArray = new bool[2000];
            SignalListEMCStd[] rbwTypeListDefaultArray = new SignalListEMCStd[2000];
            int[] dateListDefaultArray = new int[2000];
            string[] signalListCommentDefaultArray = new string[2000];

            bool[] unsortedMarkListDefaultArray = new bool[2000];
            bool[] unsortedSignalOnTraceDefaultArray = new bool[2000];
            int[] unsortedTraceListDefaultArray = new int[2000];
            int[] unsortedSameFreqIndexListDefaultArray = new int[2000];
            string[] unsortedDet1LisnListDefaultArray = new string[2000];
            string[] unsortedDet2LisnListDefaultArray = new string[2000];
            string[] unsortedDet3LisnListDefaultArray = new string[2000];
            bool[] UnsortedDetAmptdUseAntUnitListDefaultArray = new bool[2000];
            SignalListEMCStd[] unsortedRbwTypeListDefaultArray = new SignalListEMCStd[2000];
            int[] unsortedSignalListDateDefaultArray = new int[2000];
            string[] unsortedSignalListCommentDefaultArray = new string[2000];

            // Sets traces to -1 and comments and LISN strings to "". WriteDetAmplitude appends a
            // LISN only when it differs from "", so an empty string here means no LISN suffix.
            for (int i = 0; i < 2000; i++)
            {
                signalOnTraceDefaultArray[i] = false;
                markListDefaultArray[i] = false;
                traceListDefaultArray[i] = -1;
                signalListCommentDefaultArray[i] = "";
                det1LisnListDefaultArray[i] = "";
                det2LisnListDefaultArray[i] = "";
                det3LisnListDefaultArray[i] = "";
                unsortedSignalOnTraceDefaultArray[i] = false;
                unsortedMarkListDefaultArray[i] = false;
                unsortedTraceListDefaultArray[i] = -1;
                unsortedSignalListCommentDefaultArray[i] = "";
                unsortedDet1LisnListDefaultArray[i] = "";
                unsortedDet2LisnListDefaultArray[i] = "";
                unsortedDet3LisnListDefaultArray[i] = "";
            }

            // The APD default arrays are built whether or not the licence is present. They are
            // wrapped in parameters only inside the licence check further down.
            bool[] apdMarkDefaultArray = new bool[2000];
            int[] apdTraceDefaultArray = new int[2000];
            APDMethod[] apdMethodDefaultArray = new APDMethod[2000];
            int[] apdDateDefaultArray = new int[2000];
            string[] apdCommentDefaultArray = new string[2000];
            bool[] apdOnLimitLineDefaultArray = new bool[2000];
            // APD RBW slots start at 0, not NaN, unlike the RBW column of the main list.
            double[] apdRbwDefaultArray = new double[2000];
            bool[] apdUnsortedMarkDefaultArray = new bool[2000];
            int[] apdUnsortedTraceDefaultArray = new int[2000];
            APDMethod[] apdUnsortedMethodDefaultArray = new APDMethod[2000];
            int[] apdUnsortedDateDefaultArray = new int[2000];
            string[] apdUnsortedCommentDefaultArray = new string[2000];
            bool[] apdUnsortedOnLimitLineDefaultArray = new bool[2000];
            double[] apdUnsortedRbwDefaultArray = new double[2000];

            // APD traces start at -1 and APD comments at "", using the same conventions as the
            // main list.
            for (int i = 0; i < 2000; i++)
            {
                apdMarkDefaultArray[i] = false;
                apdTraceDefaultArray[i] = -1;
                apdCommentDefaultArray[i] = "";
                apdUnsortedMarkDefaultArray[i] = false;
                apdUnsortedTraceDefaultArray[i] = -1;
                apdUnsortedCommentDefaultArray[i] = "";
            }

            // Each default array is wrapped in its own ColumnData. The same ColumnData object is
            // then given to a list parameter as both its DefaultValue and its Value.
            ColumnData<double> signalIndexListColumn = new ColumnData<double>(signalIndexListDefaultArray);
            ColumnData<int> traceListColumn = new ColumnData<int>(traceListDefaultArray);
            ColumnData<int> sameFreqIndexListColumn = new ColumnData<int>(sameFreqIndexListDefaultArray);
            ColumnData<double> det1AmptdListColumn = new ColumnData<double>(det1AmptdListDefaultArray);
            ColumnData<double> det2AmptdListColumn = new ColumnData<double>(det2AmptdListDefaultArray);
            ColumnData<double> det3AmptdListColumn = new ColumnData<double>(det3AmptdListDefaultArray);
            ColumnData<double> det1DeltaListColumn = new ColumnData<double>(det1DeltaListDefaultArray);
            ColumnData<double> det2DeltaListColumn = new ColumnData<double>(det2DeltaListDefaultArray);
            ColumnData<double> det3DeltaListColumn = new ColumnData<double>(det3DeltaListDefaultArray);
            ColumnData<double> compositeAmpcorListColumn = new ColumnData<double>(compositeAmpcorListDefaultArray);
            ColumnData<string> det1LisnListColumn = new ColumnData<string>(det1LisnListDefaultArray);
            ColumnData<string> det2LisnListColumn = new ColumnData<string>(det2LisnListDefaultArray);
            ColumnData<string> det3LisnListColumn = new ColumnData<string>(det3LisnListDefaultArray);
            ColumnData<bool> detAmptdUseAntUnitListColumn = new ColumnData<bool>(detAmptdUseAntUnitListDefaultArray);
            ColumnData<double> rbwListColumn = new ColumnData<double>(rbwListDefaultArray);
            ColumnData<double> rbwxListColumn = new ColumnData<double>(rbwxListDefaultArray);
            ColumnData<SignalListEMCStd> rbwTypeListColumn = new ColumnData<SignalListEMCStd>(rbwTypeListDefaultArray);
            ColumnData<int> dateListColumn = new ColumnData<int>(dateListDefaultArray);
            ColumnData<double> signalListTimeListColumn = new ColumnData<double>(signalListTimeListDefaultArray);
            ColumnData<string> signalListCommentColumn = new ColumnData<string>(signalListCommentDefaultArray);
            ColumnData<bool> markListColumn = new ColumnData<bool>(markListDefaultArray);
            ColumnData<double> freqListColumn = new ColumnData<double>(freqListDefaultArray);
            ColumnData<double> amptdListColumn = new ColumnData<double>(amptdListDefaultArray);
            ColumnData<bool> signalOnTraceColumn = new ColumnData<bool>(signalOnTraceDefaultArray);
            ColumnData<double> unsortedSignalIndexListColumn = new ColumnData<double>(unsortedSignalIndexListDefaultArray);
            ColumnData<int> unsortedTraceListColumn = new ColumnData<int>(unsortedTraceListDefaultArray);
            ColumnData<int> unsortedSameFreqIndexListColumn = new ColumnData<int>(unsortedSameFreqIndexListDefaultArray);
            ColumnData<double> unsortedDet1AmptdListColumn = new ColumnData<double>(unsortedDet1AmptdListDefaultArray);
            ColumnData<double> unsortedDet2AmptdListColumn = new ColumnData<double>(unsortedDet2AmptdListDefaultArray);
            ColumnData<double> unsortedDet3AmptdListColumn = new ColumnData<double>(unsortedDet3AmptdListDefaultArray);
            ColumnData<double> unsortedDet1DeltaListColumn = new ColumnData<double>(unsortedDet1DeltaListDefaultArray);
            ColumnData<double> unsortedDet2DeltaListColumn = new ColumnData<double>(unsortedDet2DeltaListDefaultArray);
            ColumnData<double> unsortedDet3DeltaListColumn = new ColumnData<double>(unsortedDet3DeltaListDefaultArray);
            ColumnData<double> unsortedCompositeAmpcorColumn = new ColumnData<double>(unsortedCompositeAmpcorDefaultArray);
            ColumnData<string> unsortedDet1LisnListColumn = new ColumnData<string>(unsortedDet1LisnListDefaultArray);
            ColumnData<string> unsortedDet2LisnListColumn = new ColumnData<string>(unsortedDet2LisnListDefaultArray);
            ColumnData<string> unsortedDet3LisnListColumn = new ColumnData<string>(unsortedDet3LisnListDefaultArray);
            ColumnData<bool> unsortedDetAmptdUseAntUnitListColumn = new ColumnData<bool>(UnsortedDetAmptdUseAntUnitListDefaultArray);
            ColumnData<double> unsortedRbwListColumn = new ColumnData<double>(unsortedRbwListDefaultArray);
            ColumnData<double> unsortedRbwxListColumn = new ColumnData<double>(unsortedRbwxListDefaultArray);
            ColumnData<SignalListEMCStd> unsortedRbwTypeListColumn = new ColumnData<SignalListEMCStd>(unsortedRbwTypeListDefaultArray);
            ColumnData<int> unsortedSignalListDateColumn = new ColumnData<int>(unsortedSignalListDateDefaultArray);
            ColumnData<double> unsortedSignalListTimeListColumn = new ColumnData<double>(unsortedSignalListTimeListDefaultArray);
            ColumnData<string> unsortedSignalListCommentColumn = new ColumnData<string>(unsortedSignalListCommentDefaultArray);
            ColumnData<bool> unsortedMarkListColumn = new ColumnData<bool>(unsortedMarkListDefaultArray);
            ColumnData<double> unsortedFreqListColumn = new ColumnData<double>(unsortedFreqListDefaultArray);
            ColumnData<double> unsortedAmptdListColumn = new ColumnData<double>(unsortedAmptdListDefaultArray);
            ColumnData<bool> unsortedSignalOnTraceColumn = new ColumnData<bool>(unsortedSignalOnTraceDefaultArray);
            ColumnData<bool> apdMarkColumn = new ColumnData<bool>(apdMarkDefaultArray);
            ColumnData<int> apdTraceColumn = new ColumnData<int>(apdTraceDefaultArray);
            ColumnData<double> apdDistLevelColumn = new ColumnData<double>(apdDistLevelDefaultArray);
            ColumnData<double> apdProbabilityColumn = new ColumnData<double>(apdProbabilityDefaultArray);
            ColumnData<APDMethod> apdMethodColumn = new ColumnData<APDMethod>(apdMethodDefaultArray);
            ColumnData<double> apdDistLevelDeltaColumn = new ColumnData<double>(apdDistLevelDeltaDefaultArray);
            ColumnData<double> apdProbabilityDeltaColumn = new ColumnData<double>(apdProbabilityDeltaDefaultArray);
            ColumnData<int> apdDateColumn = new ColumnData<int>(apdDateDefaultArray);
            ColumnData<double> apdTimeColumn = new ColumnData<double>(apdTimeDefaultArray);
            ColumnData<string> apdCommentColumn = new ColumnData<string>(apdCommentDefaultArray);
            ColumnData<bool> apdOnLimitLineColumn = new ColumnData<bool>(apdOnLimitLineDefaultArray);
            ColumnData<double> apdRbwColumn = new ColumnData<double>(apdRbwDefaultArray);
            ColumnData<bool> apdUnsortedMarkColumn = new ColumnData<bool>(apdUnsortedMarkDefaultArray);
            ColumnData<int> apdUnsortedTraceColumn = new ColumnData<int>(apdUnsortedTraceDefaultArray);
            ColumnData<double> apdUnsortedDistLevelColumn = new ColumnData<double>(apdUnsortedDistLevelDefaultArray);
            ColumnData<double> apdUnsortedProbabilityColumn = new ColumnData<double>(apdUnsortedProbabilityDefaultArray);
            ColumnData<APDMethod> apdUnsortedMethodColumn = new ColumnData<APDMethod>(apdUnsortedMethodDefaultArray);
            ColumnData<double> apdUnsortedDistLevelDeltaColumn = new ColumnData<double>(apdUnsortedDistLevelDeltaDefaultArray);
            ColumnData<double> apdUnsortedProbabilityDeltaColumn = new ColumnData<double>(apdUnsortedProbabilityDeltaDefaultArray);
            ColumnData<int> apdUnsortedDateColumn = new ColumnData<int>(apdUnsortedDateDefaultArray);
            ColumnData<double> apdUnsortedTimeColumn = new ColumnData<double>(apdUnsortedTimeDefaultArray);
            ColumnData<string> apdUnsortedCommentColumn = new ColumnData<string>(apdUnsortedCommentDefaultArray);
            ColumnData<bool> apdUnsortedOnLimitLineColumn = new ColumnData<bool>(apdUnsortedOnLimitLineDefaultArray);
            ColumnData<double> apdUnsortedRbwColumn = new ColumnData<double>(apdUnsortedRbwDefaultArray);

            // Created with a fixed 0 to 0 range. Widening the range to cover the actual signals is
            // not done in this class.
            _selectSignal = new IntParameter
            {
                Key = "Selected Signal",
                DisplayName = "Select Signal",
                MinValue = 0,
                MaxValue = 0,
                DefaultValue = 0,
                Value = 0,
                StepProvider = new LinearSequenceProvider(1),
                RpgProvider = new LinearSequenceProvider(1),
                RpgTicksPerRevolution = 24,
                SaveRecallType = SaveRecallTypes.Full
            };

            // Sort type parameter, built from the SortSignals enum with a default of frequency.
            _sortSignals = new EnumParameter<SortSignals>(true)
            {
                Key = "Sort Signals",
                DefaultValue = SortSignals.Freq,
                Value = SortSignals.Freq,
                SaveRecallType = SaveRecallTypes.Full
            };

            SetScpiCommand(_sortSignals, ":CALCulate:SLISt:SORT:TYPE");
#pragma warning disable CS0618 // Type or member is obsolete
            SetScpiCommandAlias(_sortSignals, ":CALCulate:FSCan:SLISt:SORT:TYPE");
#pragma warning restore CS0618 // Type or member is obsolete

            // Detector used when sorting by amplitude, defaulting to Detector1 and bound to the
            // SORT DAMPlitude path.
            _sortByDetectorAmptd = new EnumParameter<SelectDetector>(true)
            {
                Key = "Sort By Detector Amptd",
                DefaultValue = SelectDetector.Detector1,
                Value = SelectDetector.Detector1,
                SaveRecallType = SaveRecallTypes.Full
            };
            
            SetScpiCommand(_sortByDetectorAmptd, ":CALCulate:SLISt:SORT:DAMPlitude");
#pragma warning disable CS0618 // Type or member is obsolete
            SetScpiCommandAlias(_sortByDetectorAmptd, ":CALCulate:FSCan:SLISt:SORT:DAMPlitude");
#pragma warning restore CS0618 // Type or member is obsolete

            // Detector used when sorting by limit delta, defaulting to Detector1 and bound to the
            // SORT DLDelta path.
            _sortByDetectorDelta = new EnumParameter<SelectDetector>(true)
            {
                Key = "Sort By Detector Delta",
                DefaultValue = SelectDetector.Detector1,
                Value = SelectDetector.Detector1,
                SaveRecallType = SaveRecallTypes.Full
            };

            SetScpiCommand(_sortByDetectorDelta, ":CALCulate:SLISt:SORT:DLDelta");
#pragma warning disable CS0618 // Type or member is obsolete
            SetScpiCommandAlias(_sortByDetectorDelta, ":CALCulate:FSCan:SLISt:SORT:DLDelta");
#pragma warning restore CS0618 // Type or member is obsolete

            // Sort direction parameter, built from the SortOrder enum.
            _sortOrder = new EnumParameter<SortOrder>(true)
            {
                Key = "Sort Order",
                DefaultValue = SortOrder.Ascending,
                Value = SortOrder.Ascending,
                SaveRecallType = SaveRecallTypes.Full
            };

            SetScpiCommand(_sortOrder, ":CALCulate:SLISt:SORT:ORDer");
#pragma warning disable CS0618 // Type or member is obsolete
            SetScpiCommandAlias(_sortOrder, ":CALCulate:FSCan:SLISt:SORT:ORDer");
#pragma warning restore CS0618 // Type or member is obsolete

            _autoSort = new BooleanParameter()
            {
                Key = "Auto Sort",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallTypes.Full
            };

            SetScpiCommand(_autoSort, ":CALCulate:SLISt:SORT:AUTO");
#pragma warning disable CS0618 // Type or member is obsolete
            SetScpiCommandAlias(_autoSort, ":CALCulate:FSCan:SLISt:SORT:AUTO");
#pragma warning restore CS0618 // Type or member is obsolete

            // Sort key parameter, built from the SortBy enum.
            _sortBy = new EnumParameter<SortBy>(true)
            {
                Key = "SortBy",
                DefaultValue = SortBy.Freq,
                Value = SortBy.Freq,
                SaveRecallType = SaveRecallTypes.Full
            };

            // Number of valid rows, limited to 0 through 2000. Export writes rows 0 to Value-1 of
            // the sorted columns, and import raises it by one per row read.
            _numberOfSignals = new IntParameter()
            {
                Key = "Signal List Number Of Signal",
                MinValue = 0,
                MaxValue = 2000,
                DefaultValue = 0,
                Value = 0,
                SaveRecallType = SaveRecallTypes.AutoRecall
            };

            // Every list column follows the same pattern: MaxLength 2000 and AutoRecall, with its
            // ColumnData as both default and current value.
            _signalIndexList = new SAListParameter<double>
            {
                Key = "Signal List Signal Index",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = signalIndexListColumn,
                Value = signalIndexListColumn
            };

            // Selection flags are a fixed-size boolean array of 2000 rather than a list column, so
            // they have no ColumnData default.
            _selectList = new BooleanParameterArray
            {
                Key = "Signal List Select",
                Size = 2000,
                SaveRecallType = SaveRecallTypes.Full
            };

            // Remembers the last antenna amplitude unit, starting at dBmv.
            _lastAntennaYAxisUnit = new AmplitudeUnitParameter
            {
                Key = "Last Antenna Y Axis Unit",
                DefaultValue = AntennaAmplitudeUnit.dBmv,
                Value = AntennaAmplitudeUnit.dBmv,
                SaveRecallType = SaveRecallTypes.AutoRecall
            };

            // Remembers the last non-antenna amplitude unit, starting at dBm.
            _lastNonAntennaYAxisUnit = new AmplitudeUnitParameter
            {
                Key = "Last Non-Antenna Y Axis Unit",
                DefaultValue = AntennaAmplitudeUnit.dBm,
                Value = AntennaAmplitudeUnit.dBm,
                SaveRecallType = SaveRecallTypes.AutoRecall
            };

            // NonRecallable, so a recall does not reset it.
            _ponPersistentRecallDone = new BooleanParameter
            {
                Key = "PonPersistentRecallDone",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallTypes.NonRecallable // is only changed within Core.Application.InstrInitialization
            };

            // Trace column whose default array holds -1 in every slot.
            _traceList = new SAListParameter<int>
            {
                Key = "Signal List Trace",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = traceListColumn,
                Value = traceListColumn
            };
            
            _sameFreqIndexList = new SAListParameter<int>
            {
                Key = "Signal List Same Freq Index",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = sameFreqIndexListColumn,
                Value = sameFreqIndexListColumn
            };

            // Only the detector 1 amplitude column has its first AmplitudeUnit entry set to dBm.
            // All three amplitude columns share the same dBm format string.
            det1AmptdListColumn.AmplitudeUnit[0] = AntennaAmplitudeUnit.dBm;
            det1AmptdListColumn.FormatString = "{0:A5}dBm";

            _det1AmptdList = new SAListParameter<double>
            {
                Key = "Signal List Det1 Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det1AmptdListColumn,
                Value = det1AmptdListColumn
            };

            // Detector 2 amplitude column gets the same dBm format string as detector 1, but its
            // AmplitudeUnit is not set here.
            det2AmptdListColumn.FormatString = "{0:A5}dBm";

            _det2AmptdList = new SAListParameter<double>
            {
                Key = "Signal List Det2 Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det2AmptdListColumn,
                Value = det2AmptdListColumn
            };

            // Detector 3 amplitude column, formatted the same way as detector 2.
            det3AmptdListColumn.FormatString = "{0:A5}dBm";

            _det3AmptdList = new SAListParameter<double>
            {
                Key = "Signal List Det3 Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det3AmptdListColumn,
                Value = det3AmptdListColumn
            };

            // The three delta columns use the dB format string rather than dBm, since they hold
            // differences from a limit line.
            det1DeltaListColumn.FormatString = "{0:A3}dB";

            _det1DeltaList = new SAListParameter<double>
            {
                Key = "Signal List Det1 Delta",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det1DeltaListColumn,
                Value = det1DeltaListColumn
            };

            det2DeltaListColumn.FormatString = "{0:A3}dB";

            _det2DeltaList = new SAListParameter<double>
            {
                Key = "Signal List Det2 Delta",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det2DeltaListColumn,
                Value = det2DeltaListColumn
            };

            det3DeltaListColumn.FormatString = "{0:A3}dB";

            _det3DeltaList = new SAListParameter<double>
            {
                Key = "Signal List Det3 Delta",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det3DeltaListColumn,
                Value = det3DeltaListColumn
            };

            // Per-signal flag read by export. When it is true, the row's amplitudes and deltas are
            // written as dBm instead of in the current Y axis unit.
            _detAmptdUseAntUnitList = new SAListParameter<bool>
            {
                MaxLength = 2000,
                Key = "Signal List Det Amptd Use Antenna Unit",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = detAmptdUseAntUnitListColumn,
                Value = detAmptdUseAntUnitListColumn
            };

            // The composite ampcor column is formatted in dB, like the delta columns, and is
            // exported through the same ratio conversion as the deltas.
            compositeAmpcorListColumn.FormatString = "{0:A3}dB";

            _compositeAmpcorList = new SAListParameter<double>
            {
                Key = "Signal List Composite Ampcor",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = compositeAmpcorListColumn,
                Value = compositeAmpcorListColumn
            };

            // RBW column formatted in Hz.
            rbwListColumn.FormatString = "{0:A3}Hz";

            _rbwList = new SAListParameter<double>
            {
                Key = "Signal List RBW",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = rbwListColumn,
                Value = rbwListColumn
            };

            // RBWX column with no format string assigned.
            _rbwxList = new SAListParameter<double>
            {
                Key = "Signal List RBWX",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = rbwxListColumn,
                Value = rbwxListColumn
            };

            _rbwTypeList = new SAListParameter<SignalListEMCStd>
            {
                Key = "Signal List RBW Type",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = rbwTypeListColumn,
                Value = rbwTypeListColumn
            };

            // Date column holding the packed integers built during import.
            _signalListDate = new SAListParameter<int>
            {
                Key = "Signal List Date",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = dateListColumn,
                Value = dateListColumn
            };

            _signalListTime = new SAListParameter<double>
            {
                Key = "Signal List Time",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = signalListTimeListColumn,
                Value = signalListTimeListColumn
            };

            // Comment column, whose slots default to "".
            _signalListComment = new SAListParameter<string>
            {
                Key = "Signal List Comment",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                MaxLength = 2000,
                DefaultValue = signalListCommentColumn,
                Value = signalListCommentColumn
            };

            _markList = new SAListParameter<bool>
            {
                Key = "Signal List Mark",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = markListColumn,
                Value = markListColumn
            };

            freqListColumn.FormatString = "{0:A5}Hz";

            // Sorted frequency column, formatted in Hz and registered under the key "Signal List
            // NFrequency".
            _freqList = new SAListParameter<double>
            {
                Key = "Signal List NFrequency",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = freqListColumn,
                Value = freqListColumn
            };

            // Amplitude column whose slots start at 0.
            _amptdList = new SAListParameter<double>
            {
                Key = "Signal List Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = amptdListColumn,
                Value = amptdListColumn
            };

            // On-trace column, using the Full save type like the selection flags.
            _signalOnTrace = new SAListParameter<bool>
            {
                Key = "Signal List On Trace",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.Full,
                DefaultValue = signalOnTraceColumn,
                Value = signalOnTraceColumn
            };

            // The LISN columns hold the text that follows an amplitude in a CSV field. Export
            // rejoins it to the amplitude with a single space.
            _det1Lisn = new SAListParameter<string>
            {
                MaxLength = 2000,
                Key = "Signal List Det1 LISN",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det1LisnListColumn,
                Value = det1LisnListColumn
            };

            _det2Lisn = new SAListParameter<string>
            {
                MaxLength = 2000,
                Key = "Signal List Det2 LISN",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det2LisnListColumn,
                Value = det2LisnListColumn
            };

            _det3Lisn = new SAListParameter<string>
            {
                MaxLength = 2000,
                Key = "Signal List Det3 LISN",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = det3LisnListColumn,
                Value = det3LisnListColumn
            };

            // Unlike _numberOfSignals, only DefaultValue is set here and Value is left unassigned.
            _numberOfUnsortedSignals = new IntParameter()
            {
                Key = "Signal List Number Of Unsorted Signals",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                MinValue = 0,
                MaxValue = 2000,
                DefaultValue = 0
            };

            _unsortedSignalIndexList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Signal Index",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedSignalIndexListColumn,
                Value = unsortedSignalIndexListColumn
            };

            // Unsorted selection flags, a 2000-entry boolean array with the Full save type.
            _unsortedSelectList = new BooleanParameterArray
            {
                Key = "Signal List Unsorted Select",
                Size = 2000,
                SaveRecallType = SaveRecallTypes.Full
            };

            _unsortedTraceList = new SAListParameter<int>
            {
                Key = "Signal List Unsorted Trace",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedTraceListColumn,
                Value = unsortedTraceListColumn
            };

            _unsortedSameFreqIndexList = new SAListParameter<int>
            {
                Key = "Signal List Unsorted Same Freq Index",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedSameFreqIndexListColumn,
                Value = unsortedSameFreqIndexListColumn
            };

            // Unsorted detector amplitude columns. Import stores each detector field here after
            // the per-MHz adjustment.
            _unsortedDet1AmptdList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Det1 Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet1AmptdListColumn,
                Value = unsortedDet1AmptdListColumn
            };

            _unsortedDet2AmptdList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Det2 Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet2AmptdListColumn,
                Value = unsortedDet2AmptdListColumn
            };

            _unsortedDet3AmptdList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Det3 Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet3AmptdListColumn,
                Value = unsortedDet3AmptdListColumn
            };

            // Unsorted delta columns. Import stores values here in dB after converting any linear
            // ratios back.
            _unsortedDet1DeltaList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Det1 Delta",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet1DeltaListColumn,
                Value = unsortedDet1DeltaListColumn
            };

            _unsortedDet2DeltaList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Det2 Delta",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet2DeltaListColumn,
                Value = unsortedDet2DeltaListColumn
            };

            _unsortedDet3DeltaList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Det3 Delta",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet3DeltaListColumn,
                Value = unsortedDet3DeltaListColumn
            };

            // Unsorted use-antenna flags. Import sets a slot only when the row has the optional
            // column.
            _unsortedDetAmptdUseAntUnitList = new SAListParameter<bool>
            {
                MaxLength = 2000,
                Key = "Signal List Unsorted Det Amptd Use Antenna Unit",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDetAmptdUseAntUnitListColumn,
                Value = unsortedDetAmptdUseAntUnitListColumn
            };

            // The unsorted composite ampcor column is the only unsorted column given a format
            // string in this method.
            unsortedCompositeAmpcorColumn.FormatString = "{0:A3}dB";

            _unsortedCompositeAmpcor = new SAListParameter<double>
            {
                Key = "Signal List unsorted Composite Ampcor",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedCompositeAmpcorColumn,
                Value = unsortedCompositeAmpcorColumn
            };

            // Unsorted LISN columns. Import fills a slot only when the amplitude field carries a
            // second token that is not empty.
            _unsortedDet1Lisn = new SAListParameter<string>
            {
                MaxLength = 2000,
                Key = "Signal List Unsorted Det1 LISN",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet1LisnListColumn,
                Value = unsortedDet1LisnListColumn
            };

            _unsortedDet2Lisn = new SAListParameter<string>
            {
                MaxLength = 2000,
                Key = "Signal List Unsorted Det2 LISN",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet2LisnListColumn,
                Value = unsortedDet2LisnListColumn
            };

            _unsortedDet3Lisn = new SAListParameter<string>
            {
                MaxLength = 2000,
                Key = "Signal List Unsorted Det3 LISN",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedDet3LisnListColumn,
                Value = unsortedDet3LisnListColumn
            };

            _unsortedRbwList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted RBW",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedRbwListColumn,
                Value = unsortedRbwListColumn
            };

            _unsortedRbwxList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted RBWX",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedRbwxListColumn,
                Value = unsortedRbwxListColumn
            };

            _unsortedRbwTypeList = new SAListParameter<SignalListEMCStd>
            {
                Key = "Signal List Unsorted RBW Type",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedRbwTypeListColumn,
                Value = unsortedRbwTypeListColumn
            };

            _unsortedSignalListDate = new SAListParameter<int>
            {
                Key = "Signal List Unsorted Date",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedSignalListDateColumn,
                Value = unsortedSignalListDateColumn
            };

            _unsortedSignalListTime = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Time",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedSignalListTimeListColumn,
                Value = unsortedSignalListTimeListColumn
            };

            // Unsorted comment column. Import writes into it only the single field found after the
            // timestamp.
            _unsortedSignalListComment = new SAListParameter<string>
            {
                Key = "Signal List Unsorted Comment",
                SaveRecallType = SaveRecallTypes.AutoRecall,
                MaxLength = 2000,
                DefaultValue = unsortedSignalListCommentColumn,
                Value = unsortedSignalListCommentColumn
            };

            _unsortedMarkList = new SAListParameter<bool>
            {
                Key = "Signal List Unsorted Mark",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedMarkListColumn,
                Value = unsortedMarkListColumn
            };

            _unsortedFreqList = new SAListParameter<double>
            {
                Key = "Signal List Frequency",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedFreqListColumn,
                Value = unsortedFreqListColumn
            };

            _unsortedAmptdList = new SAListParameter<double>
            {
                Key = "Signal List Unsorted Amptd",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.AutoRecall,
                DefaultValue = unsortedAmptdListColumn,
                Value = unsortedAmptdListColumn
            };

            // Unsorted on-trace column, set to false for every imported row.
            _unsortedSignalOnTrace = new SAListParameter<bool>
            {
                Key = "Signal List Unsorted On Trace",
                MaxLength = 2000,
                SaveRecallType = SaveRecallTypes.Full,
                DefaultValue = unsortedSignalOnTraceColumn,
                Value = unsortedSignalOnTraceColumn
            };

            // Created with Peak as the default, then sized to NumDetectors. Each element then gets
            // a blank key and its own default.
            _detTypeList = EnumParameterArray<DetectorMAM>.EasyCreateEnumParameterArray(DetectorMAM.Peak, true);
            _detTypeList.Key = "Signal List Det Type";
            _detTypeList.Size = NumDetectors;
            _detTypeList.SaveRecallType = SaveRecallTypes.AutoRecall;

            for (int i = 0; i < NumDetectors; i++)
            {
                // Element keys are cleared, leaving only the array key "Signal List Det Type".
                _detTypeList[i].Key = "";
            }

            // The chained assignment sets DefaultValue first and then copies it into Value, so
            // both hold the same detector.
            _detTypeList[0].Value = _detTypeList[0].DefaultValue = DetectorMAM.Peak;
            _detTypeList[1].Value = _detTypeList[1].DefaultValue = DetectorMAM.QPeak;
            _detTypeList[2].Value = _detTypeList[2].DefaultValue = DetectorMAM.EMIAverage;

            // Limit line numbers for the detectors, one per detector.
            _detLLineList = new IntParameterArray();
            _detLLineList.Key = "Signal List Det LLine";
            _detLLineList.Size = NumDetectors;
            _detLLineList.SaveRecallType = SaveRecallTypes.AutoRecall;

            for (int i = 0; i < NumDetectors; i++)
            {
                _detLLineList[i].Key = "";
                _detLLineList[i].DefaultValue = (int)i + 1;
                _detLLineList[i].Value = (int)i + 1;
            }

            // Without the licence, every APD parameter field stays null. Any code that reads these
            // fields needs the same check.
            if (_apdLicense)
            {
                _apdSignalListMark = new SAListParameter<bool>
                {
                    Key = "APD Signal List Mark",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdMarkColumn,
                    Value = apdMarkColumn
                };

                _apdSignalListTrace = new SAListParameter<int>
                {
                    Key = "APD Signal List Trace",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdTraceColumn,
                    Value = apdTraceColumn
                };

                // APD distribution levels use the dBm format string, like the detector amplitude
                // columns.
                apdDistLevelColumn.FormatString = "{0:A5}dBm";

                _apdSignalListDistLevel = new SAListParameter<double>
                {
                    Key = "APD Signal List Dist Level",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdDistLevelColumn,
                    Value = apdDistLevelColumn
                };

                // APD probability and APD method columns, with their slots starting as NaN and as
                // the zero enum value respectively.
                _apdSignalListProbability = new SAListParameter<double>
                {
                    Key = "APD Signal List Probability",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdProbabilityColumn,
                    Value = apdProbabilityColumn
                };

                _apdSignalListApdMethod = new SAListParameter<APDMethod>
                {
                    Key = "APD Signal List Apd Method",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdMethodColumn,
                    Value = apdMethodColumn
                };


                _apdSignalListDistLevelDelta = new SAListParameter<double>
                {
                    Key = "APD Signal List Dist Level Delta",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdDistLevelDeltaColumn,
                    Value = apdDistLevelDeltaColumn
                };

                _apdSignalListProbabilityDelta = new SAListParameter<double>
                {
                    Key = "APD Signal List  Probability Delta",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdProbabilityDeltaColumn,
                    Value = apdProbabilityDeltaColumn
                };

                _apdSignalListDate = new SAListParameter<int>
                {
                    Key = "APD Signal List Date",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdDateColumn,
                    Value = apdDateColumn
                };

                _apdSignalListTime = new SAListParameter<double>
                {
                    Key = "APD Signal List Time",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdTimeColumn,
                    Value = apdTimeColumn
                };

                _apdSignalListComment = new SAListParameter<string>
                {
                    Key = "APD Signal List Comment",
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    MaxLength = 2000,
                    DefaultValue = apdCommentColumn,
                    Value = apdCommentColumn
                };

                // APD limit line flags and APD RBW, whose slots start at false and 0.
                _apdSignalListOnLimitLine = new SAListParameter<bool>
                {
                    Key = "APD Signal List On Limit Line",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdOnLimitLineColumn,
                    Value = apdOnLimitLineColumn
                };
                _apdSignalListRbw = new SAListParameter<double>
                {
                    Key = "APD Signal List Rbw",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdRbwColumn,
                    Value = apdRbwColumn
                };

                // The unsorted trace parameter is created before the unsorted mark parameter,
                // unlike the sorted APD set. Both use the same key pattern with "Unsorted" added.
                _apdSignalListUnsortedTrace = new SAListParameter<int>
                {
                    Key = "APD Signal List Unsorted Trace",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedTraceColumn,
                    Value = apdUnsortedTraceColumn
                };

                _apdSignalListUnsortedMark = new SAListParameter<bool>
                {
                    Key = "APD Signal List Unsorted Mark",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedMarkColumn,
                    Value = apdUnsortedMarkColumn
                };

                _apdSignalListUnsortedDistLevel = new SAListParameter<double>
                {
                    Key = "APD Signal List Unsorted Dist Level",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedDistLevelColumn,
                    Value = apdUnsortedDistLevelColumn
                };

                _apdSignalListUnsortedProbability = new SAListParameter<double>
                {
                    Key = "APD Signal List Unsorted Probability",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedProbabilityColumn,
                    Value = apdUnsortedProbabilityColumn
                };

                _apdSignalListUnsortedApdMethod = new SAListParameter<APDMethod>
                {
                    Key = "APD Signal List Unsorted Apd Method",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedMethodColumn,
                    Value = apdUnsortedMethodColumn
                };

                _apdSignalListUnsortedDistLevelDelta = new SAListParameter<double>
                {
                    Key = "APD Signal List Unsorted Dist Level Delta",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedDistLevelDeltaColumn,
                    Value = apdUnsortedDistLevelDeltaColumn
                };

                _apdSignalListUnsortedProbabilityDelta = new SAListParameter<double>
                {
                    Key = "APD Signal List  Unsorted Probability Delta",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedProbabilityDeltaColumn,
                    Value = apdUnsortedProbabilityDeltaColumn
                };

                _apdSignalListUnsortedDate = new SAListParameter<int>
                {
                    Key = "APD Signal List Unsorted Date",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedDateColumn,
                    Value = apdUnsortedDateColumn
                };

                _apdSignalListUnsortedTime = new SAListParameter<double>
                {
                    Key = "APD Signal List Unsorted Time",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedTimeColumn,
                    Value = apdUnsortedTimeColumn
                };

                _apdSignalListUnsortedComment = new SAListParameter<string>
                {
                    Key = "APD Signal List Unsorted Comment",
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    MaxLength = 2000,
                    DefaultValue = apdUnsortedCommentColumn,
                    Value = apdUnsortedCommentColumn
                };

                _apdSignalListUnsortedOnLimitLine = new SAListParameter<bool>
                {
                    Key = "APD Signal List Unsorted On Limit Line",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedOnLimitLineColumn,
                    Value = apdUnsortedOnLimitLineColumn
                };

                _apdSignalListUnsortedRbw = new SAListParameter<double>
                {
                    Key = "APD Signal List Unsorted Rbw",
                    MaxLength = 2000,
                    SaveRecallType = SaveRecallTypes.AutoRecall,
                    DefaultValue = apdUnsortedRbwColumn,
                    Value = apdUnsortedRbwColumn
                };
            }

            // Whether meter 1 signal selection follows the selected frequency, defaulting to on
            // and fully saved.
            _selectedFreqMatchMeters = new BooleanParameter
            {
                Key = "Selected Freq Match Meters",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallTypes.Full
            };

            // Whether the meters follow the selected signal, defaulting to on.
            _coupleMetersToSignal = new BooleanParameter
            {
                Key = "Emi Couple Meters To Selected Signal",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallTypes.Full
            };


            // This parameter gets two SCPI aliases and no primary SetScpiCommand call in this
            // class.
            SetScpiCommandAlias(_coupleMetersToSignal, "[:SENSe]:FSCan:SLISt:COUPle:METer");
            SetScpiCommandAlias(_coupleMetersToSignal, ":CALCulate:FSCan:SLISt:COUPle:METer");

            // Whether the meters follow a marker, defaulting to off.
            _coupleMetersToMarker = new BooleanParameter
            {
                Key = "Emi Couple Meters To Selected Marker",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallTypes.Full
            };
            SetScpiCommand(_coupleMetersToMarker, ":CALCulate:MARKer<>:COUPled:[STATe]");
#pragma warning disable CS0618 // Type or member is obsolete
            SetScpiCommand(_coupleMetersToMarker, ":CALCulate:FSCan:MARKer<>:COUPle:METer");
#pragma warning restore CS0618 // Type or member is obsolete


            // Built with a null member table. Each element then receives its own table from
            // GenerateMamDetectorMembers inside the loop.
            _measDetType = new EnumParameterArray<DetectorMAM>((EnumMemberInfoHashtable)null, true);
            _measDetType.Size = NumDetectors;
            _measDetType.Key = "MAMDetector";
            _measDetType.SaveRecallType = SaveRecallTypes.AutoRecall;
            // The resource manager named "EMIReceiver" supplies the message each detector element
            // reports when it is disabled.
            ISAResourceManagerFactory resourceManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager resourceManager = resourceManagerFactory.GetResourceManager("EMIReceiver");
            for (int i = 0; i < NumDetectors; i++)
            {
                _measDetType[i].Members = GenerateMamDetectorMembers();
                // DEFAULT_MAM_DETECTOR must hold at least NumDetectors entries. With its three
                // entries, the elements start as Peak, QPeak and EMIAverage.
                _measDetType[i].Value = _measDetType[i].DefaultValue = DEFAULT_MAM_DETECTOR[i];

                _measDetType[i].DisabledErrorMessage = resourceManager.GetMessage("EMIReceiver.MeasurementRunning");
            }
#pragma warning disable CS0618 // Type or member is obsolete
            // The path is formatted with NumDetectors, giving "[:SENSe]:FSCan:FINal:DETector<3>".
            SetScpiCommand(_measDetType, string.Format("[:SENSe]:FSCan:FINal:DETector<{0}>", NumDetectors), true, true);
#pragma warning restore CS0618 // Type or member is obsolete
            // Whether the measurement detectors follow the meter detectors. It defaults to off and
            // has an empty disabled message.
            _coupleMeasToMeterDet = new BooleanParameter
            {
                Key = "CoupleMeasureToMetersDetectors",
                Value = false,
                DefaultValue = false,
                DisabledErrorMessage = "",
                SaveRecallType = SaveRecallTypes.Full
            };
            // Coupling flag bound to the FINal DETector COUPle path, with the same two extra flags
            // used for the detector array's command.
            SetScpiCommand(_coupleMeasToMeterDet, "[:SENSe]:FINal:DETector<>:COUPle[:STATe]", true, true);
        }

        /// <summary>
        /// Returns a new table of eight detector choices on each call, so no two detector elements
        /// share one table. Each entry pairs the enum value with display text, a command token and
        /// the enum's integer value.
        /// </summary>
        private EnumMemberInfoHashtable GenerateMamDetectorMembers()
        {
            EnumMemberInfoHashtable mamDetTypes = new EnumMemberInfoHashtable();
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.Peak, "Peak", "POSitive", (int)DetectorMAM.Peak, true, true));
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.QPeak, "Quasi Peak", "QPEak", (int)DetectorMAM.QPeak, true, true));
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.EMIAverage, "EMI Average", "EAVerage", (int)DetectorMAM.EMIAverage, true, true));
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.RMSAverage, "RMS Average", "RAVerage", (int)DetectorMAM.RMSAverage, true, true));
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.Sample, "Sample", "SAMPle", (int)DetectorMAM.Sample, true, true));
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.NegPeak, "Neg Peak", "NEGative", (int)DetectorMAM.NegPeak, true, true));
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.Average, "Average", "AVERage", (int)DetectorMAM.Average, true, true));
            mamDetTypes.Add(new EnumMemberInfo(DetectorMAM.Off, "Off", "OFF", (int)DetectorMAM.Off, true, true));
            return mamDetTypes;
        }

        /// <summary>
        /// Maps a detector to the short column token used in CSV headers. Off and any other value
        /// give "", but export checks for Off before calling this.
        /// </summary>
        private string GetDetectorColumnHeader(IEnumParameter detType)
        {
            switch ((DetectorMAM)detType.Value)
            {
                case DetectorMAM.Peak:
                    return "PEAK";
                case DetectorMAM.Sample:
                    return "SAMP";
                case DetectorMAM.NegPeak:
                    return "NEG";
                case DetectorMAM.Average:
                    return "AVG";
                case DetectorMAM.QPeak:
                    return "QPD";
                case DetectorMAM.EMIAverage:
                    return "EAVG";
                case DetectorMAM.RMSAverage:
                    return "RAVG";
                case DetectorMAM.Off:
                default:
                    return "";
            }
        }


        /// <summary>
        /// Reverse of GetDetectorColumnHeader. The default label shares the PEAK branch, so an
        /// unknown token such as "XYZ" becomes Peak. Off is never returned, which is why import
        /// handles "OFF" before calling this.
        /// </summary>
        private DetectorMAM GetDetectorFromHeader(string name)
        {
            switch (name)
            {
                default:
                case "PEAK":
                    return DetectorMAM.Peak;
                case "SAMP":
                    return DetectorMAM.Sample;
                case "NEG":
                    return DetectorMAM.NegPeak;
                case "AVG":
                    return DetectorMAM.Average;
                case "QPD":
                    return DetectorMAM.QPeak;
                case "EAVG":
                    return DetectorMAM.EMIAverage;
                case "RAVG":
                    return DetectorMAM.RMSAverage;
            }
        }

        #endregion

        /// <summary>
        /// Turns a dB delta into the form written to CSV. For W it is the power ratio 10^(dB/10),
        /// so 20 dB gives 100. For V or A it is the amplitude ratio 10^(dB/20), so 20 dB gives 10.
        /// Log units keep the dB number.
        /// </summary>
        string GetDetExportDeltaString(double deltaIndB, AntennaAmplitudeUnit amptdUnit)
        {
            switch (amptdUnit)
            {
                case AntennaAmplitudeUnit.W:
                    return Math.Pow(10, (deltaIndB / 10)).ToString();
                case AntennaAmplitudeUnit.V:
                case AntennaAmplitudeUnit.A:
                    return Math.Pow(10, (deltaIndB / 20)).ToString();
                default:
                    return deltaIndB.ToString();
            }
        }

        /// <summary>
        /// Inverse of GetDetExportDeltaString. It parses the first space-separated token with the
        /// current culture, so "100" in W gives 20 and "10" in V gives 20. A zero gives negative
        /// infinity, a negative gives NaN, and non-numeric text throws.
        /// </summary>
        double GetDetImportLimtDelta(string val, AntennaAmplitudeUnit importedAmptdUnit)
        {
            string[] columns = val.Split(' ');
            double detAmptd = Convert.ToDouble(columns[0]);
            switch (importedAmptdUnit)
            {
                case AntennaAmplitudeUnit.W:
                    return (Math.Log10(detAmptd) * 10);
                case AntennaAmplitudeUnit.V:
                case AntennaAmplitudeUnit.A:
                    return (Math.Log10(detAmptd) * 20);
                default:
                    return detAmptd;
            }
        }

        /// <summary>
        /// Writes one detector field into the slot _numberOfSignals-1. "---" becomes NaN. Otherwise
        /// the first token is adjusted by PerMHzUtilities using the row's RBW, unit and data. If it
        /// does not parse, the slot keeps its previous value, and a LISN token after a space is
        /// still copied.
        /// </summary>
        void GetDetAmplitude(SAListValue<double> unsortedDetAmptdList, SAListValue<string> unsortedDetLisn, string value, AntennaAmplitudeUnit amptdUnit, double rbw)
        {
            // Only an exact "---" counts as empty here. A field such as "--- X" fails the number
            // parse instead, leaving the amplitude slot untouched.
            if (value == "---")
            {
                unsortedDetAmptdList[_numberOfSignals.Value - 1] = double.NaN;
                return;
            }

            double detAmptd;
            string[] columns = value.Split(' ');

            if (double.TryParse(columns[0], out detAmptd))
            {
                unsortedDetAmptdList[_numberOfSignals.Value - 1] =
                    PerMHzUtilities.GetAdjustedAmplitude(detAmptd, rbw, amptdUnit, _data);
            }

            // Copy LISN only if it is present, otherwise use the default blank
            if (columns.Length > 1 && columns[1] != "")
            {
                unsortedDetLisn[_numberOfSignals.Value - 1] = columns[1];
            }
        }

        /// <summary>
        /// Writes one delta field into the slot _numberOfSignals-1. A first token of "---" gives
        /// NaN, and anything else goes through GetDetImportLimtDelta, which splits the token again
        /// and converts a linear ratio back to dB.
        /// </summary>
        void GetDetLimitDelta(SAListValue<double> unsortedDetDeltaList, string value, AntennaAmplitudeUnit amptdUnit)
        {
            string[] columns = value.Split(' ');
            if (columns[0] == "---")
            {
                unsortedDetDeltaList[_numberOfSignals.Value - 1] = double.NaN;
                return;
            }

            unsortedDetDeltaList[_numberOfSignals.Value - 1] = GetDetImportLimtDelta(columns[0], amptdUnit);
        }

        /// <summary>
        /// Writes one amplitude field followed by a comma. NaN becomes "---". Otherwise the stored
        /// dBm value is converted into amptdUnit using the impedance, and a non-empty LISN is added
        /// after a space. GetDetAmplitude splits on that space when importing.
        /// </summary>
        void WriteDetAmplitude(StreamWriter sw, double detAmplitude, string detLisn, AntennaAmplitudeUnit amptdUnit)
        {
            string csvText;
            if (double.IsNaN(detAmplitude))
            {
                csvText = "---";
            }
            else
            {
                csvText = YAxisConversion.ConvertFromDbm(detAmplitude, amptdUnit, _impedance).ToString();
                if (detLisn != "")
                {
                    csvText += " " + detLisn; // Only append lisn if present
                }
            }

            sw.Write(csvText + ",");
        }

        /// <summary>
        /// Writes one delta field followed by a comma. NaN becomes "---", and any other value goes
        /// through GetDetExportDeltaString, so W, V and A units produce linear ratios.
        /// </summary>
        void WriteLimitDelta(StreamWriter sw, double detDelta, AntennaAmplitudeUnit amptdUnit)
        {
            string csvText;
            if (double.IsNaN(detDelta))
            {
                csvText = "---";
            }
            else
            {
                csvText = GetDetExportDeltaString(detDelta, amptdUnit);
            }
            sw.Write(csvText + ",");
        }


        /// <summary>
        ///  Exports the Signal List measurment results to CSV format
        /// </summary>
        /// <param name="sw">System.IO.StreamWriter that holds the output file open</param>
        /// <returns>string containing all the data that was written</returns>
        public string ExportSignalListString(StreamWriter sw)
        {
            var TransactionTxt = new StringBuilder();

            // Text written into both the amplitude and the delta header of a switched-off
            // detector. Import checks header fields for this exact text.
            const string NotUsed = "OFF";

            string[] detNames = new string[NumDetectors];
            string[] detLimitNames = new string[NumDetectors];


            for (var k = 0; k < NumDetectors; k++)
            {
                if ((DetectorMAM)_measDetType[k].Value == DetectorMAM.Off)
                {
                    detNames[k] = detLimitNames[k] = NotUsed;
                }
                else
                {
                    detNames[k] = GetDetectorColumnHeader(_measDetType[k]) + " AMPL";
                    detLimitNames[k] = GetDetectorColumnHeader(_measDetType[k]) + " LL" + _detLLineList[k].Value + " DELTA";
                }
            }

            // Column order: SIG 0, MRK 1, TRC 2, FREQ 3, three amplitudes at 4 to 6, and three
            // deltas at 7 to 9. Then come ampcor 10, RBW 11, RBW TYPE 12, TIMESTAMP 13, COMMENT 14
            // and USE ANTENNA UNIT 15. Import relies on these positions.
            string csvHeader =
                "SIG,MRK,TRC,FREQ," + detNames[0] + "," + detNames[1] + "," + detNames[2] + "," + detLimitNames[0] + "," + detLimitNames[1] + "," + detLimitNames[2] + ",COMPOSITE AMPCOR,RBW,RBW TYPE,TIMESTAMP,COMMENT," + "USE ANTENNA UNIT";

            sw.WriteLine(csvHeader);

            // Rows come from the sorted columns for indexes 0 to _numberOfSignals-1. When the
            // count is 0, only the header row is written.
            for (var i = 0; i < _numberOfSignals.Value; i++)
            {
                // Signal numbers in the file are one-based and are not read back by import.
                sw.Write((i + 1) + ",");
                // A bool concatenated to a string becomes "True" or "False", which
                // Convert.ToBoolean accepts on import.
                sw.Write(_markList.Value[i] + ",");
                // Stored traces are zero-based, so adding 1 turns trace 0 into "1". Import
                // subtracts 1 again.
                sw.Write((_traceList.Value[i] + 1) + ",");
                sw.Write(_freqList.Value[i].ToString("R") + ",");


                // Output the detectors' results

                // See if the current signal list data uses antenna units
                var amptdUnit = _detAmptdUseAntUnitList.Value[i] ? AntennaAmplitudeUnit.dBm : _yAxisUnit.Value;

                // Fills columns 4 to 6, each field converted into the same per-row unit chosen
                // above.
                WriteDetAmplitude(sw, _det1AmptdList.Value[i], _det1Lisn.Value[i], amptdUnit);
                WriteDetAmplitude(sw, _det2AmptdList.Value[i], _det2Lisn.Value[i], amptdUnit);
                WriteDetAmplitude(sw, _det3AmptdList.Value[i], _det3Lisn.Value[i], amptdUnit);

                // Fills columns 7 to 9. In a log unit the deltas are written as dB numbers, and in
                // W, V or A as linear ratios.
                WriteLimitDelta(sw, _det1DeltaList.Value[i], amptdUnit);
                WriteLimitDelta(sw, _det2DeltaList.Value[i], amptdUnit);
                WriteLimitDelta(sw, _det3DeltaList.Value[i], amptdUnit);

                // The composite ampcor uses the same dB-to-ratio conversion as the deltas, and NaN
                // becomes "---".
                var csvTxt = double.IsNaN(_compositeAmpcorList.Value[i]) ? "---" : GetDetExportDeltaString(_compositeAmpcorList.Value[i], amptdUnit);

                sw.Write(csvTxt + ",");


                // Without an RBW, both RBW fields become "---", which keeps the later columns in
                // place. Import reads a "---" RBW as NaN and then skips the type field.
                if (double.IsNaN(_rbwList.Value[i]))
                {
                    sw.Write("---,"); // RBW
                    sw.Write("---,"); // RBW TYPE
                }
                else
                {
                    sw.Write(_rbwList.Value[i].ToString("R") + ",");
                    sw.Write(EmiUtilities.GetSigListEmcStdDesc(_rbwTypeList.Value[i]) + ",");
                }
                

                // Timestamp
                sw.Write((_signalListDate.Value).GetFormattedValue(typeof(DateParameter),i,0,false) 
                       + " " +  
                          (_signalListTime.Value).GetFormattedValue(typeof(ITimeOfDayParameter),i,0,false) 
                       + ",");

                // Comment
                sw.Write(_signalListComment.Value[i] + ",");

                // WriteLine ends the row with the use-antenna flag as "True" or "False", which
                // import reads from the last position.
                sw.WriteLine(_detAmptdUseAntUnitList.Value[i]); // Det Test columns use antenna units
            }

            return TransactionTxt.ToString();
        }



        /// <summary>
        /// Writes a "Y Axis Unit,&lt;unit&gt;" line, followed by one "Limit
        /// LLn,&lt;description&gt;" line for each limit line used by a detector that is not Off.
        /// </summary>
        public void ExportHeader(TextWriter tw)
        {
            var TransactionTxt = new StringBuilder();

            // Additional details in header
            string yAxisUnitAsString = YAxisUnitsStateFactory.ConvertYAxisUnitToString(_yAxisUnit);
            TransactionTxt.Append("Y Axis Unit," + yAxisUnitAsString);
            tw.WriteLine(TransactionTxt);
            TransactionTxt.Clear();

            var detLlineUsed = new bool[6];
            for (var j = 0; j < NumDetectors; j++)
            {
                for (var k = 1; k < 7; k++)
                {
                    if (_detLLineList[j].Value == k &&
                        (DetectorMAM)_measDetType[j].Value != DetectorMAM.Off)
                    {
                        detLlineUsed[k - 1] = true;
                    }
                }
            }

            // The "LimitDescription" list must hold at least six entries, because it is indexed up
            // to 5 whenever that limit line is in use.
            var ll = _data.SafeGet<IListParameter>("LimitDescription");
            for (var l = 0; l < 6; l++)
            {
                if (detLlineUsed[l])
                {
                    TransactionTxt.Append("Limit LL" + (l + 1) + "," +
                                      ll.Value[l]);
                    tw.WriteLine(TransactionTxt);
                    TransactionTxt.Clear();
                }
            }

        }

        /// <summary>
        /// Imports the Signal List measurement results from CSV format
        /// </summary>
        /// <param name="index">
        /// An index into the  signal list data array, where the first line should be stored.
        /// If -1, then append the new signals to the SAListParameters' data arrays.
        /// </param>
        /// <param name="text">string containing all the data to be read</param>
        /// <param name="warnings">recall warnings</param>
        public void ImportSignalListString(int index, string text, List<IRecallWarning> warnings = null)
        {
            // The comma pattern also removes whitespace around each separator. For example, "1 ,
            // True" splits into "1" and "True".
            var commasRegex = new Regex("\\s*,\\s*");
            var spacesRegex = new Regex("\\s+");

            // Lines are split only on CR LF, with empty entries kept. The final element after the
            // last line break is excluded by the row loop's bound.
            var lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None);

            // Line index 2 must hold at least seven characters. Its first character and the five
            // characters that begin at offset 2, parsed with the invariant culture, together
            // select the file layout.
            string firstWord = lines[2].Substring(0, 1); //First word in the 3rd line of the CSV file.
            double instFirmwareVer = Convert.ToDouble(lines[2].Substring(2, 5), System.Globalization.CultureInfo.InvariantCulture);

            string[] SignalListYAxisUnit_ExportString;

            // These line positions are fixed by the file format; the older format is identified from the firmware version in the file.
            int startLine = 6;

            AntennaAmplitudeUnit SignalListYAxisUnit;
            // A leading "A" together with a number below 8.5 selects the older layout. Any other
            // combination is read as the newer layout that has a SIG header row.
            if (firstWord == "A" && instFirmwareVer < 8.5)
            {
                // Older layout: line index 4 holds the three limit line numbers in fields 1 to 3,
                // and each is converted with Convert.ToInt16.
                string[] Detector_ExportString = commasRegex.Split(lines[4].Trim());
       
                _detLLineList[0].Value = Convert.ToInt16(Detector_ExportString[1]);
                _detLLineList[1].Value = Convert.ToInt16(Detector_ExportString[2]);
                _detLLineList[2].Value = Convert.ToInt16(Detector_ExportString[3]);

                // Line index 5 holds the detector names in fields 1 to 3. Enum.Parse ignores case,
                // but each name must match a DetectorMAM member, or the parse throws.
                string[] detEnableUsed = commasRegex.Split(lines[5].Trim());

                _detTypeList[0].Value = (DetectorMAM)Enum.Parse(typeof(DetectorMAM), detEnableUsed[1], true);
                _detTypeList[1].Value = (DetectorMAM)Enum.Parse(typeof(DetectorMAM), detEnableUsed[2], true);
                _detTypeList[2].Value = (DetectorMAM)Enum.Parse(typeof(DetectorMAM), detEnableUsed[3], true);

                // The same three names set both the signal list detector types and the measurement
                // detector types, so the two arrays agree after import.
                _measDetType[0].Value = (DetectorMAM) Enum.Parse(typeof(DetectorMAM), detEnableUsed[1], true);
                _measDetType[1].Value = (DetectorMAM)Enum.Parse(typeof(DetectorMAM), detEnableUsed[2], true);
                _measDetType[2].Value = (DetectorMAM)Enum.Parse(typeof(DetectorMAM), detEnableUsed[3], true);

                // The unit sits on line index 6 and is lowercased before conversion. Because
                // startLine stays 6 in this layout, the later AMPCOR check also looks at this
                // line.
                string[] YAxisUnit_ExportString = commasRegex.Split(lines[6].Trim().ToLower());
                SignalListYAxisUnit = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(YAxisUnit_ExportString[1]);
            }
            else
            {
                // Peel up to the "SIG" header row to determine line numbers for dets, ll's, LISN
                SignalListYAxisUnit_ExportString = commasRegex.Split(lines[4].Trim().ToLower());
                // Newer layout: field 1 of line index 4, lowercased, is the Y axis unit of the
                // imported amplitudes.
                SignalListYAxisUnit = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(SignalListYAxisUnit_ExportString[1]);

                // skip down to the SIG header row
                while (!lines[startLine].Contains("SIG"))
                {
                    // The scan starts at line index 6 and stops at the first line containing "SIG"
                    // anywhere in it. Such a line must exist, because the array's end is the only
                    // other bound.
                    startLine++;
                }

                // From the "SIG" header row, determine the detector types and limit lines used
                string[] sigHeader = commasRegex.Split(lines[startLine].Trim()); 
                // OFF, PEAK, QPD, EAVG, NEG , SAMP, RAVG, AVG
                if (sigHeader[4] == "OFF")
                {
                    _detTypeList[0].Value = DetectorMAM.Off;
                }
                else
                {
                    // For a header such as "QPD AMPL", the text before " AMPL" is "QPD", which
                    // maps to QPeak. A field without " AMPL" gives IndexOf -1, which makes
                    // Substring throw.
                    _detTypeList[0].Value = GetDetectorFromHeader(sigHeader[4].Substring(0, sigHeader[4].IndexOf(" AMPL")));
                }

                if (sigHeader[5] == "OFF")
                {
                    _detTypeList[1].Value = DetectorMAM.Off;
                }
                else
                {
                    _detTypeList[1].Value = GetDetectorFromHeader(sigHeader[5].Substring(0, sigHeader[5].IndexOf(" AMPL")));
                }
                if (sigHeader[6] == "OFF")
                {
                    _detTypeList[2].Value = DetectorMAM.Off;
                }
                else
                {
                    _detTypeList[2].Value = GetDetectorFromHeader(sigHeader[6].Substring(0, sigHeader[6].IndexOf(" AMPL")));
                }

                // Measurement detectors are copied from the header, so a later export writes the
                // same detector columns back.
                _measDetType[0].Value = _detTypeList[0].Value;
                _measDetType[1].Value = _detTypeList[1].Value;
                _measDetType[2].Value = _detTypeList[2].Value;

                // The limit line number is read as a single digit.
                if (sigHeader[7] != "OFF" && sigHeader[7] != "")
                {
                    _detLLineList[0].Value = Convert.ToInt16(sigHeader[7].Substring(sigHeader[7].IndexOf(" DELTA") - 1, 1));
                }
                if (sigHeader[8] != "OFF" && sigHeader[8] != "")
                {
                    _detLLineList[1].Value = Convert.ToInt16(sigHeader[8].Substring(sigHeader[8].IndexOf(" DELTA") - 1, 1));
                }
                if (sigHeader[9] != "OFF" && sigHeader[9] != "")
                {
                    _detLLineList[2].Value = Convert.ToInt16(sigHeader[9].Substring(sigHeader[9].IndexOf(" DELTA") - 1, 1));
                }
            }

            var compositeAmpcorEnabled = false;
            var compositeAmpcorOffset = 0;

            // Deal with optional composite amplitude column in imported data. 
            if (lines[startLine].Contains("AMPCOR"))
            {
                // An AMPCOR column sits at index 10, shifting the RBW, type, timestamp, comment
                // and antenna fields one place to the right.
                compositeAmpcorOffset = 1;
                compositeAmpcorEnabled = true;
            }

           
            // In the newer layout with ampcor, rbwDataOffset is 12+1 = 13. That puts the timestamp
            // at 13, the comment at 14 and the antenna flag at 15, matching the export order.
            int firstSignalLine = (firstWord == "A" && instFirmwareVer < 8.5) ? 9 : startLine + 1;
            int rbwDataOffset = (firstWord == "A" && instFirmwareVer < 8.5) ? 13 : 12;  // 13 for the older format that prints RBW=XXX RBWX=YYY; 12 for separate columns RBW and RBWX
            rbwDataOffset += compositeAmpcorOffset;



            // Rows are read until the second-to-last line or until the count reaches the 2000-slot
            // MaxLength, whichever comes first. Rows beyond the cap are dropped.
            for (int i = firstSignalLine; i < lines.Length - 1 && _numberOfSignals.Value < _unsortedFreqList.MaxLength; i++)
            {
                // Both counts grow before any field is written, so row data goes into slot
                // _numberOfSignals-1. With 5 signals already stored, the next row fills slot 5.
                _numberOfSignals.Value++;
                _numberOfUnsortedSignals.Value++;

                // The row is trimmed and split on commas. A comment that contains commas spreads
                // across extra fields.
                string[] sLine = commasRegex.Split(lines[i].Trim());

                var sigNumAndStatus = sLine[1].Split(' ');
                // Only the first space-separated token of the mark field is read, and it must
                // parse as a bool.
                _unsortedMarkList.Value[_numberOfSignals.Value - 1] = Convert.ToBoolean(sigNumAndStatus[0]);

                var traceNumAndStatus = sLine[2].Split(' ');
                // The file's one-based trace is stored zero-based, so "1" becomes 0 and "0"
                // becomes -1.
                _unsortedTraceList.Value[_numberOfSignals.Value - 1] = Convert.ToInt16(traceNumAndStatus[0]) - 1;

                var signalFreqAndStatus = sLine[3].Split(' ');
                // The frequency is parsed with the current culture from the first token of field
                // 3.
                _unsortedFreqList.Value[_numberOfSignals.Value - 1] = Convert.ToDouble(signalFreqAndStatus[0]);

                // The RBW field is at index 10, or 11 when an ampcor column is present.
                var rbwAndStatus = sLine[10 + compositeAmpcorOffset].Split(' ');

                var useAntUnit = false;
                // When the optional antenna column is absent, amplitudes are read in the file's Y
                // axis unit and the slot's use-antenna flag is left as it was.
                if (sLine.Length > rbwDataOffset + 2 && sLine[rbwDataOffset + 2] != null)
                {
                    // Col 13/14 contain a value for Use Antenna Unit (if not, assume false)
                    useAntUnit = Convert.ToBoolean(sLine[rbwDataOffset + 2]);
                    _unsortedDetAmptdUseAntUnitList.Value[_numberOfSignals.Value - 1] = useAntUnit;
                }

                // Chooses the unit for this row's amplitudes and deltas, mirroring export: dBm for
                // antenna-unit rows, and the file's Y axis unit otherwise.
                var amptdUnit = (useAntUnit ? AntennaAmplitudeUnit.dBm : SignalListYAxisUnit);

                // The row RBW is NaN when the field is "---". It is passed into each amplitude's
                // per-MHz adjustment.
                var rowRbw = rbwAndStatus[0] == "---" ? double.NaN : Convert.ToDouble(rbwAndStatus[0]);
                GetDetAmplitude(_unsortedDet1AmptdList.Value, _unsortedDet1Lisn.Value, sLine[4], amptdUnit, rowRbw);
                GetDetAmplitude(_unsortedDet2AmptdList.Value, _unsortedDet2Lisn.Value, sLine[5], amptdUnit, rowRbw);
                GetDetAmplitude(_unsortedDet3AmptdList.Value, _unsortedDet3Lisn.Value, sLine[6], amptdUnit, rowRbw);

                // Reads the three delta fields at 7 to 9, converting W, V or A ratios back to dB
                // with this row's unit.
                GetDetLimitDelta(_unsortedDet1DeltaList.Value, sLine[7], amptdUnit);
                GetDetLimitDelta(_unsortedDet2DeltaList.Value, sLine[8], amptdUnit);
                GetDetLimitDelta(_unsortedDet3DeltaList.Value, sLine[9], amptdUnit);

                // The OnTrace value is not exported; imported signals are always off trace.
                _unsortedSignalOnTrace.Value[_numberOfSignals.Value - 1] = false;

                if (compositeAmpcorEnabled)
                {
                    // The ampcor sits at field 10 when present and is converted back to dB like a
                    // delta. "---" becomes NaN.
                    var t = sLine[10].Split(' ');
                    _unsortedCompositeAmpcor.Value[_numberOfSignals.Value - 1] = t[0] == "---" ? double.NaN : GetDetImportLimtDelta(t[0], amptdUnit);
                }
                else
                {
                    // Files without the column leave each row's composite ampcor as NaN, which a
                    // later export writes as "---".
                    _unsortedCompositeAmpcor.Value[_numberOfSignals.Value - 1] = double.NaN;
                }

                // Note that the empty string for RBW is exported as "---"
                if (rbwAndStatus[0] == "---")
                {
                    // Without an RBW, the RBW type slot is not written and keeps its previous
                    // value.
                    _unsortedRbwList.Value[_numberOfSignals.Value - 1] = double.NaN;
                }
                else
                {
                    // The RBW type is read from the field after the RBW and converted back through
                    // EmiUtilities from its text description.
                    _unsortedRbwList.Value[_numberOfSignals.Value - 1] = Convert.ToDouble(rbwAndStatus[0]);
                    var rbwTypeAndStatus = sLine[11 + compositeAmpcorOffset].Split(' ');
                    _unsortedRbwTypeList.Value[_numberOfSignals.Value - 1] =
                        EmiUtilities.GetSigListEmcStdFromDesc(rbwTypeAndStatus[0]);
                }


                // the Signal List rbw (A) is only printed for the older format
                if (firstWord == "A" && instFirmwareVer < 8.5)
                {
                    // The older layout has a separate RBWX field after the type, at 12 or 13. The
                    // newer layout never fills the RBWX column.
                    var rbwxAndStatus = sLine[12 + compositeAmpcorOffset].Split(' ');
                    _unsortedRbwxList.Value[_numberOfSignals.Value - 1] = Convert.ToDouble(rbwxAndStatus[0]);
                }

                // Convert the timestamp to numeric type
                var timestamp = sLine[rbwDataOffset].Split(' ');

                // The timestamp must be a date and a time separated by a space, with three
                // slash-separated date fields and three colon-separated time fields. Short or
                // non-numeric fields throw.
                var numDate = timestamp[0].Split('/');
                var numTime = timestamp[1].Split(':');

                _unsortedSignalListDate.Value[_numberOfSignals.Value - 1] = (Convert.ToInt32(numDate[0]) * 10000) + (Convert.ToInt32(numDate[1]) * 100) +
                                Convert.ToInt32(numDate[2]);
                _unsortedSignalListTime.Value[_numberOfSignals.Value - 1] = (Convert.ToDouble(numTime[0]) * 10000) + (Convert.ToDouble(numTime[1]) * 100) +
                                Convert.ToDouble(numTime[2]);

                // The comment is taken from the single field after the timestamp. Text after a
                // comma in the comment is not included.
                if (sLine.Length > rbwDataOffset + 1 && sLine[rbwDataOffset + 1] != null) // Comment may contain commas and break the columnization, hence we want to retrieve only comment here
                {
                    _unsortedSignalListComment.Value[_numberOfSignals.Value - 1] = sLine[rbwDataOffset + 1];
                }

                // Licensed imports clear the unsorted APD mark and copy the row's packed date and
                // time into the unsorted APD columns. The other APD columns keep their values.
                if (_apdLicense)
                {
                    _apdSignalListUnsortedMark.Value[_numberOfSignals.Value - 1] = false;
                    _apdSignalListUnsortedTime.Value[_numberOfSignals.Value - 1] = _unsortedSignalListTime.Value[_numberOfSignals.Value - 1];
                    _apdSignalListUnsortedDate.Value[_numberOfSignals.Value - 1] = _unsortedSignalListDate.Value[_numberOfSignals.Value - 1];
                }
            }
        }
    }
}
