/*
 * Declares the state of a frequency-scan measurement and builds it in the constructor. The state
 * covers UI and range parameters, scan, meter and measure-at-marker engines, data handlers, state
 * factories, trace and decimation buffers, and the events that threads use to hand off completion.
 * The constructor gets services from InstrumentServiceProvider, builds a few objects by hand, and
 * then calls Initialize. After that it binds the measure-at-marker callbacks, registers the
 * diagnostic parameter group and seeds point counts and the autorange backup slots. The properties
 * mostly expose these fields directly, with no locking or checks.
 */
using Agilent.Common.MemoryManager;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using Agilent.SAPhysics;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using Keysight.SA.Hooks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// Measurement collects data and processes it for EMI Scans.
	/// </summary>
	public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
	{
		/// <summary>
		/// Raised by code elsewhere in the class. Subscribers get no data beyond EventArgs, so they
		/// must read the needed state from this object themselves.
		/// </summary>
		public event EventHandler ResultsChanged;
		public event EventHandler OnAbortState;
		public event EventHandler OnExitDoneState;
		public event EventHandler OnEnterIdleState;


		private bool _scanOverload;
		private bool _skipInitialization;
		private IRelativeAmplitudeParameter _scanAttenMin;
		private AutorangeMode _autorangeMode;
		private bool _rangeHasAborted;
		private bool _scanHasAborted;
		private int _abortIndex;
		private int _averageCountAtAbort;
		private double _lastAutorngFreq;
		private bool _avgCounterSurpassed;
		private int _attenCounter;
		private bool _isMeterOverload;
		private int _noOverloadCounter;
		private double _autorangeUpPeak;
		private int _overloadWaitRound;
		private int _autorangeUpPeakWaitRound;
		/// <summary>
		/// Filled in the constructor with 10 separate RangeParameters instances, so writing to one
		/// slot never changes another.
		/// </summary>
		private FreqScan.RangeParameters[] _autorangeRangeParamBackup;
		private int _autorangeUpPeakCounter = 1;
		private bool _resetNoOverCounter = true;
		private FreqScanLimitHandler _limitHandler;
		private FreqScanLimitAdapter _limitAdapter;
		private ADemodParamFactory _ademodUi;
		private FreqScanMeasResultSerializer _measResultSerializer;
	    

		public FreqScanLimitHandler LimitHandler
		{
			get
			{
				return _limitHandler;
			}
			// Only swaps the reference. The ArrayManagerObserver registration in the constructor
			// was made on the first handler, so a handler assigned here is not registered by this
			// setter.
			set
			{
				_limitHandler = value;
			}
		}


		/// <summary>
		/// A field initializer cannot read instance members, so DataObject.SyncRoot here is static.
		/// Any lock on _stateLock is therefore held on the same object as other code that locks
		/// DataObject.SyncRoot. This is not the object that the SyncRoot property returns.
		/// </summary>
		private object _stateLock = DataObject.SyncRoot;
		/// <summary>
		/// Holds whatever SetupMacParam.Instance returns at construction. Later changes to that
		/// static member are not seen here.
		/// </summary>
		private SetupMacParam _macParam = SetupMacParam.Instance;
		private FreqScan.RangeParameters _backupRangeParam = new FreqScan.RangeParameters();
		private FreqScan.RangeParameters _rangeParameters;
		private ArrayList _rangeParamsArray;
		private ArrayList _acgRangeParamsArray;
		

		//Event Handling Variables
		public System.Threading.AutoResetEvent _waitScanMeas = new AutoResetEvent(false);

        /// <summary>
        /// IPhysicsRequestFactories in Physics2 adaptor
        /// </summary>
        private IPhysicsRequestFactories _iprf;
	    
		private PhysicsRequestFactory _prf;

		/// <summary>
		/// Same length as _userPortLines (4), so an index into one array can be used with the
		/// other.
		/// </summary>
		private UserPortLine[] userPortArray = new UserPortLine[] { UserPortLine.Line1, UserPortLine.Line2, UserPortLine.Line3, UserPortLine.Line4 };
		/// <summary>
		/// Same length as _lisnPEarths (2), so an index into one array can be used with the other.
		/// </summary>
		private LISNPEarth[] lisnPearthArray = new LISNPEarth[] { LISNPEarth.Grounded, LISNPEarth.Floating };

		private bool[] _userPortLines = new bool[4];
        private bool[] _lisnPEarths = new bool[2];

		//AMD Stuffs
		private FreqScanMarkerDataHandler _markerDataHandler;
		private PeakSearchDataHandler _peakSearchDataHandler;
		private FreqScanSignalListDataHandler _signalListDataHandler;
		//Scan Engines
		private FreqScan _freqScanEngine;
		private MonitorSpectrumIFMode _monSpecEngine;
		private MAMEngine _mamEngine;
		private bool _isSimultanuous;
		private bool _spanPerPointTooLargeMsgSet;
		private AutoResetEvent _waitMeasCompleted = new AutoResetEvent(false);
		/// <summary>
		/// Unlike the AutoResetEvents around it, a ManualResetEvent stays signaled for every waiter
		/// until something calls Reset on it.
		/// </summary>
		private ManualResetEvent _meterWaitMeasExit = new ManualResetEvent(false);
		/// <summary>
		/// These three-element result arrays match the other length-3 arrays in the class, such as
		/// _validNumberOfPoints, _partialDecStartIndex and _activeDetectorIdx.
		/// </summary>
		private double[] _finalResult = new double[3];
		private double[] _finalMeterResult = new double[3];
		private AutoResetEvent _mamAutoReset = new AutoResetEvent(false);
		private double[] _simultaneousResult = new double[3];
		private double _mamObservedHighestAmpd = -999.0;

		
		//Setupassistant
		private SetupAssistant _setupAssistant;
		private SetupAssistant _setupAssistantMonSpec;
		private SetupAssistant _setupAssistantMAM;

		//Parameters
		private IBooleanParameter _setupOnly;
		private IFrequencyParameter _startFreq;
		private IFrequencyParameter _stopFreq;
		private IFrequencyParameter _centFreq;
		private IBooleanParameter _startFreqAuto;
		private IBooleanParameter _stopFreqAuto;
		private IFrequencyParameter _centerFreqUi;
		private IEnumParameter _scaleType;
		private IAmplitudeParameter _maxRefLevel;
		private IEnumParameter _preampBand;
		private IBooleanParameter _preampState;
		private IRelativeAmplitudeParameter _atten;
		private IAmplitudeUnitParameter _yAxisUnit;
		private IRelativeAmplitudeParameter _refLevelOffset;
		private IBooleanParameter _internalPreampWarning;
		private IBooleanParameter _perMHzState;
		private IEnumParameter _rbwFiltBw;
		private IFrequencyParameter _rbw;
		private IFrequencyParameter _rbwx;
		private IEnumParameter _emcStandard;
		private ITimeParameter _measTime;

		//Meter
		private IBooleanParameter _meterAutoRange;
		private IBooleanParameter _meterAutoPreamp;
		private IBooleanParameter _meterMinAtten;
		private IBooleanParameterArray _bargraphState;
		private IEnumParameterArray<Detector> _bargraphDet;
		private IBooleanParameterArray _bargraphUpdate;
		private IAmplitudeParameterArray _maxDetPower;
		private IFrequencyParameterArray _maxDetPowerFreq;
		private IAmplitudeParameterArray _currDetPower;
		private IAmplitudeParameterArray _maxBarPower;
		private IAmplitudeParameterArray _currBarPower;
		private IIntParameterArray _bargraphDetMapping;
		private IIntParameter _phNoiseOpt;

		//Range Parameters
		private IIntParameter _totalRangePoints;
		private ITimeParameter _totalRangeTime;
		private IEnumParameter _scanType;
		private IEnumParameter _stepTimeControl;
		private IEnumParameter _tdsScanType;
		private IEnumParameter _demodType;
		private IIntParameter _rangeNumber;
		private IIntParameter _rangeCounter;
		private IFrequencyParameterArray _rangeStart;
		private IFrequencyParameterArray _rangeStop;
		private IFrequencyParameterArray _rangeStepSize;
		private IBooleanParameterArray _rangeState;
		private IFrequencyParameterArray _rangeRbw;
		private IFrequencyParameterArray _rangeRbwx;
		private IBooleanParameterArray _rangeRBWMode;
		private IDoubleParameterArray _rangeLogPercent;
		private IEnumParameterArray _rangeAutoStepMode;
		private ITimeParameterArray _rangeMeasTime;
		private IBooleanParameterArray _rangeMeasTimeMode;
		private IBooleanParameterArray _rangeStepSizeMode;
		private IIntParameterArray _rangeScanPoints;
		private IBooleanParameterArray _rangeScanPointsMode;
		private ITimeParameterArray _rangeScanTime;
		private IBooleanParameterArray _rangeScanTimeMode;
		private IRelativeAmplitudeParameterArray _rangeAtten;
		private IBooleanParameterArray _rangeAutoAtten;
		private IBooleanParameterArray _rangeAutoPreamp;
		private IBooleanParameterArray _rangeIntPreampState;

		//Detectors
		Detector[] _detectors;
		private int _numDetectors;

		//Traces
		private IBooleanParameterArray _traceUpdate;
		private IBooleanParameterArray _traceState;
		private IBooleanParameterArray _traceDisplay;
		private IEnumParameterArray _traceTypeArray;
		private IEnumParameterArray<Detector> _traceDetector;

		//others
		private IBooleanParameter _isScanStopped;
		private IBooleanParameter _isFMStopped;
		private IBooleanParameter _isRemeasStopped;
		private IEnumParameter _scanSequence;
		private IBooleanParameter _measRestartTriggeredByAlign;
		private IBooleanParameter _seqTriggerByStart;
		private IBooleanParameter _bargraphCont;
		private IBooleanParameter _scanCont;
		private bool _sdef;
		private bool _mdef;
		private IBooleanParameter _isPauseTriggered;


		//Trace Search
		private IBooleanParameterArray _traceSearchStateArray;

		//Result States
		private bool _isAcgPaused;


		private bool _isMeterRunning;

		private IBooleanParameter _detectorBarOn;
		private IBooleanParameter _detectorBarVisible;

		//Marker Parameters
		private IEnumParameter _viewMode;

		//For Parameter Ui
		private IFrequencyParameter _uiResBW;
		private IBooleanParameter _uiResBWMode;
		private ITimeParameter _uiMeasTime;
		private IBooleanParameter _uiMeasTimeMode;
		private IRelativeAmplitudeParameter _uiAtten;
		private IBooleanParameter _uiIntPreamp;
		private IFrequencyParameter _uiStepSize;
		private IBooleanParameter _uiStepSizeMode;
		private IIntParameter _uiScanPoints;
		private IBooleanParameter _uiScanPointsMode;
		private ITimeParameter _uiScanTime;
		private IBooleanParameter _uiScanTimeMode;
		public EmiLimitUiFunctionality EmiLimitUiFunctionality
		{
			get;
			set;
		}
		#region Added to be common with MAM

		//For Ui
		private IAmplitudeParameter _mamMaxRefLevel;
		private IRelativeAmplitudeParameter _currMamAtten;
		private IBooleanParameter _currMamPreampState;
		private IEnumParameter _currMamPreampBand;
		private IRelativeAmplitudeParameterArray _currMamAttenArray;
		private IBooleanParameterArray _currMamPreampStateArray;
		private double _currentMamFreq;
		private int _currentMamDetIndex;
		private bool _currentMamAutoRange;
		private bool _currentMamAutoPreamp;
		private bool _currentMamAttenMin;
		private MAMarker _mAMarker;
		private PreselectorCenter _preselCenter;

		//For MAMEngine
		private IFrequencyParameter _mamFreq;
		private IEnumParameterArray<DetectorMAM> _mamDetType;
		private IIntParameterArray _mamDetMap;
		private IAmplitudeParameterArray _mamDetValue;
		private IRelativeAmplitudeParameterArray _mamDetDelta;
		private IIntParameterArray _mamDetLLine;
		private IEnumParameter _mamPhase;
		private IEnumParameter _mamPE;
		private IBooleanParameter _mamWindow;

		private DetectorMAM[] _mamDetectors;
		private int _numMamDetectors;

		#endregion

		//MarkerSearch
		private IEnumParameterArray _markerTraceArray;
		private IEnumParameterArray _markerType;
		private IDoubleParameterArray _markerX;
		private bool _markerPending;

		private IBooleanParameter _recalling;
		private SAListParameter<double> _freqList;

		private SAListParameter<Double> _unsortedSignalListTime;
		private SAListParameter<int> _unsortedSignalListDate;

		private IIntParameter	_numberOfSignal;
		private IEnumParameter _blockDataTrans;
		private SAListParameterArray<float> _spectrumTraceArray;
		private SAListParameter<double> _traceX;
		/// <summary>
		/// volatile makes each read see the latest write from any thread. It does not make a
		/// read-then-write pair atomic, so a check-and-clear done from two threads can still
		/// interleave.
		/// </summary>
		private volatile bool _resultsUpdated;
		private bool _resultDrawn;
		private bool _isFscMrf;
		private int _fscMrfIndex;
		private int _dataLength;
		private int _startIndex;
		private bool _triggerNmrReadySum;
		private bool _slowScan;
		public int LatestNewDataLength;

		private int[] _validNumberOfPoints;
		private int _signalNum;
		private int _prevNumValidPoints;
		private double _result;
		
		private int _prevIndexExecute;
		private bool _mamObservedAdcOverload;
		
		private bool _setScanSingleWhenDone;
		private bool _skipTraceReset;
		private bool _singleScanCompleted;
		private int _lastAveragingNumber;

		// Added for USEMB
		private bool _emiDetInitialSettlingMode = false;

		private bool _isProcessingRPG;
		private bool _isRPGInitiated;

		private double _prevRbwx;

		bool _isUnsettlingAcq;
		private bool _doPreset;
		private MarkerStateFactory _markerFactory;
		private MeasSetupStateFactory _measSetupStateFactory;
		private BWStateFactory _bwStateFactory;
		private MarkerToStateFactory _markerToStateFactory;
		private RangeParameterStateFactory _rangeParameterStateFactory;
		private RangePresetStateFactory _rangePresetsFactory;
		private SweepControlStateFactory _sweepControlFactory;
		private ESUBwccStateFactory _esuBwccFactory;
		private SignalListStateFactory _signalListFactory;
		private ResultStateFactory _resultStateFactory;
		private TraceDetStateFactory _traceDetStateFactory;
		private LimitLinesStateFactory _limitStateFactory;
		private ESULISNStateFactory _esuLisnStateFactory;
		private MmemStateFactory _mmemStateFactory;
		private ParamGroupDiagAcq _diagParamGroup;
		private MAMarkerStateFactory _mamMarkerStateFactory;
		private IEnumParameter _antennaFactorState;
		private IMessageService _messageService;
		private bool _sweepRateUnavailable;
		private bool _measUncal;
		private IAcqStatusNotifier _acqStatusNotifier;
		private ISAResourceManager _resources;

		/// <summary>
		/// Registers the measurement under name for SCPI and builds its collaborators. Anything the
		/// constructor dereferences after Initialize, such as _mamMarkerStateFactory and _measSM,
		/// is not assigned earlier in this constructor. Initialize must therefore run first and
		/// leave those fields non-null.
		/// </summary>
		public FreqScanMeasurement(string name, IApplication parent, IMeasConfig measConfig)
			: base(name, parent, measConfig)
		{
			ScpiName = name;
			DisplayName = "Frequency Scan|(Signal List)";
			HelpContext = 33015;

			// Both services are read once here. A later change in the service provider is not seen
			// by this instance.
			_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			_acqStatusNotifier = InstrumentServiceProvider.GetService<IAcqStatusNotifier>();
			_iprf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			// A direct cast. It throws InvalidCastException if the factory is some other
			// IPhysicsRequestFactory implementation, and passes null through unchanged. If
			// GetService returned null, the property read on _iprf throws NullReferenceException
			// first.
			_prf = (PhysicsRequestFactory)_iprf.SAPhysicsRequestFactory;

			// Built by hand instead of coming from a parameter dictionary. It is keyed by
			// NameStrings.MeterDirtyMarkerFlag, defaults to true, and its SaveRecallType keeps it
			// out of save and recall.
			_meterDirtyMkr = new BooleanParameter();
			((ISetting)_meterDirtyMkr).Key = NameStrings.MeterDirtyMarkerFlag;
			((IParameter<Boolean>)_meterDirtyMkr).DefaultValue = true;
			((ISetting)_meterDirtyMkr).SaveRecallType = SaveRecallType.NoSaveRecall;

			// These objects are created before Initialize runs, so they already exist for any code
			// it reaches. The limit handler is also attached to this measurement's
			// ArrayManagerObserver here, once.
			_ademodUi = new ADemodParamFactory(this, _dataDictionary, ScpiName);
			_limitHandler = new FreqScanLimitHandler(DataDictionary, this, 6);
			_limitHandler.AddParentArrayManagerObserver(ArrayManagerObserver);

			Initialize();

			// Assigned after Initialize, so false is the value in effect when the constructor
			// returns, whatever Initialize set.
			_measSM.AverageAutoIncrement = false;

			// The marker is created right before its methods are bound, so both callback delegates
			// target this one MAMarker instance. MeasureAtMarker runs Execute, and
			// MeasureAtMarkerSetMarker runs SetMarker.
			_mAMarker = new MAMarker(this);
			_mamMarkerStateFactory.MeasureAtMarker.CallbackDelegate = new MAMarker.DoMeasureAtMarkerDelegate(_mAMarker.Execute);
			_mamMarkerStateFactory.MeasureAtMarkerSetMarker.CallbackDelegate = new MAMarker.DoMeasureAtMarkerDelegate(_mAMarker.SetMarker);

			// Three entries. Only the first starts at DEFAULT_POINT, and the other two start at
			// zero.
			_validNumberOfPoints = new int[] { DEFAULT_POINT, 0, 0 };

			// The diagnostic group is connected to ScpiExtender and registered with EventsManager
			// under "UpdateDiagAcqData". Its updates then reach DiagParamGroup_UpdateDiagAcqData
			// on this measurement.
			_diagParamGroup = new ParamGroupDiagAcq(ScpiName);
			_diagParamGroup.ConnectScpi(ScpiExtender);
			EventsManager.Add(_diagParamGroup, new EventHandler(DiagParamGroup_UpdateDiagAcqData), "UpdateDiagAcqData");

			// Valid and total point counts start equal, so before any scan the holder reports its
			// full DEFAULT_POINT length as valid.
			_resultTraceHolder.ValidTotalNumberOfPoints = DEFAULT_POINT;
			_resultTraceHolder.TotalNumberOfPoints = DEFAULT_POINT;

			_measSM.SweepingAndMeasuring = false;

			// The loop fills all 10 slots so that later code can copy range settings into any slot
			// without first creating it.
			_autorangeRangeParamBackup = new FreqScan.RangeParameters[10];
			for (int i = 0; i < 10; i++)
			{
				_autorangeRangeParamBackup[i] = new FreqScan.RangeParameters();
			}
		}

		public ArraySegmentEx<float> SrcArraySeg
		{
			get
			{
				return _srcArraySeg;
			}
			set
			{
				_srcArraySeg = value;
			}
		}

		public ArraySegmentEx<float> DestArraySeg
		{
			get
			{
				return _destArraySeg;
			}
			set
			{
				_destArraySeg = value;
			}
		}

		public bool SkipInitialization
		{
			get
			{
				return _skipInitialization;
			}
			set
			{
				_skipInitialization = value;
			}
		}

		public bool DoPreset
		{
			get
			{
				return _doPreset;
			}
			set
			{
				_doPreset = value;
			}
		}
		
		public bool ResultsUpdated
		{
			get
			{
				return _resultsUpdated;
			}
			set
			{
				_resultsUpdated = value;
			}
		}

		/// <summary>
		/// Has a side effect on write. Setting false also sets _markerPending to true. Setting true
		/// leaves _markerPending as it was. For example, a pending marker stays pending after
		/// ResultDrawn = true until MarkerPending is cleared directly.
		/// </summary>
		public bool ResultDrawn
		{
			get
			{
				return _resultDrawn;
			}
			set
			{
				_resultDrawn = value;
				if (!_resultDrawn)
				{
					_markerPending = true;
				}
			}
		}

		/// <summary>
		/// Shares _markerPending with ResultDrawn, whose false assignment turns it back on. A false
		/// written here lasts only until the next ResultDrawn = false.
		/// </summary>
		public bool MarkerPending
		{
			get
			{
				return _markerPending;
			}
			set
			{
				_markerPending = value;
		   }
		}
		public FreqScanMarkerDataHandler MarkerDataHandler
		{
			get
			{
				return _markerDataHandler;
			}
		}
        public FreqScanMeasResultSerializer MeasResultSerializer
		{
			get
			{
				return _measResultSerializer;
			}
		}

		/// <summary>
		/// Returns the base class's DisplaySyncRoot, not _stateLock. Code that locks this property
		/// does not exclude code that locks _stateLock.
		/// </summary>
		public object SyncRoot
		{
			get { return DisplaySyncRoot; }
		}

		/// <summary>
		/// Replacing the event does not signal the old instance. Threads already blocked on the
		/// previous AutoResetEvent keep waiting on it.
		/// </summary>
		public AutoResetEvent TraceScanDone
		{
			get
			{
				return _traceScanDone;
			}
			set
			{
				_traceScanDone = value;
			}
		}

		public int DataLength
		{
			get
			{
				return _dataLength;
			}
			set
			{
				_dataLength = value;
			}
		}

		public int StartIndex
		{
			get
			{
				return _startIndex;
			}
			set
			{
				_startIndex = value;
		   }
		}
		public bool TriggerNmrReadySum
		{
			get
			{
				return _triggerNmrReadySum;
			}
			set
			{
				_triggerNmrReadySum = value;
			}
		}
		public bool SlowScan
		{
			get
			{
				return _slowScan;
			}
			set
			{
				_slowScan = value;
			}
		}

		//AMD
		public PeakSearchDataHandler PeakSearchHandler
		{
			get
			{
				return _peakSearchDataHandler;
			}
		}
		public FreqScanSignalListDataHandler SignalListDataHandler
		{
			get
			{
				return _signalListDataHandler;
			}
		}

		public MAMarker MAMarker
		{
			get
			{
				return _mAMarker;
			}
		}

		#region MAMDetector

		// below list is added for MAM enhancement

		public DetectorMAM[] MAMDetector
		{
			get
			{
				return _mamDetectors;
			}
		}

		#endregion

		public TraceDetStateFactory TraceDetStateFactory
		{
			get
			{
				return _traceDetStateFactory;
			}
		}

		public RangeParameterStateFactory RangeParameterStateFactory
		{
			get
			{
				return _rangeParameterStateFactory;
			}
		}

		public MarkerToStateFactory MarkerToStateFactory
		{
			get
			{
				return _markerToStateFactory;
			}
	   }

		public SweepControlStateFactory SweepControlStateFactory
		{
			get
			{
				return _sweepControlFactory;
			}
		}

		public PreselectorCenter PreselectorCenter
		{
			get
			{
				return _preselCenter;
			}
			set
			{
				_preselCenter = value;
			}
		}

		/// <summary>
		/// The setter replaces the holder that the constructor seeded with DEFAULT_POINT counts. A
		/// new holder keeps whatever counts it already has.
		/// </summary>
		public FreqScanResultTraceHolder ResultTraceHolder
		{
			get
			{
				return _resultTraceHolder;
			}
			set
			{
				_resultTraceHolder = value;
			}
		}

		public FreqScanResultTraceHolder RecallTraceHolder
		{
			get
			{
				return _recallTraceHolder;
			}
			set
			{
				_recallTraceHolder = value;
			}
		}

		public MAMEngine MAMEngine
		{
			get
			{
				return _mamEngine;
			}
		}

		public FreqScan FreqScanEngine
		{
			get
			{
				return _freqScanEngine;
			}
		}

		public MonitorSpectrumIFMode MonSpecEngine
		{
			get
			{
				return _monSpecEngine;
			}
		}

		public MAMarkerStateFactory MAMarkerStateFactory
		{
			get
			{
				return _mamMarkerStateFactory;
			}
			set
			{
				_mamMarkerStateFactory = value;
			}
		}

		public SignalListStateFactory SignalListStateFactory
		{
			get
			{
				return _signalListFactory;
			}
		}

		/// <summary>
		/// Same field that the constructor builds and keys by hand before Initialize runs.
		/// </summary>
		private IBooleanParameter _meterDirtyMkr;
		private bool _dontClearGraphDirtyMarker;

		// LISN
		private IEnumParameter _lisnType;
		private IBooleanParameter _finalPhaseN;
		private IBooleanParameter _finalPhaseL1;
		private IBooleanParameter _finalPhaseL2;
		private IBooleanParameter _finalPhaseL3;
		private IBooleanParameter _finalPeGro;
		private IBooleanParameter _finalPeFlo;

		private bool _releaseResources;

        private IEnumParameter _refOscSrc;
        private IFrequencyParameter _refFreq;
        private IEnumParameter _rfSignalInput;

        private IEnumParameter _inputCoupling;

        private IRelativeAmplitudeParameter _extGainPreamp;
        private IRelativeAmplitudeParameter _extGainMS;
        private IRelativeAmplitudeParameter _extGainBTS;
        private IEnumParameter _extGainValueSelection;
        private IImpedanceParameter _impedance;
        private IEnumParameter _rfPreselBandLock;

        private PreselectorParamEvents _preselectorEvents;
        private IFrequencyParameter _preselAdjust;

        private TriggerParamEvents _triggerParamEvents;

		private bool _disposed = false;

		private int _prevNumValidBucket;

        #region Parameters related to Traces
        
		private IIntParameter _startFreqTraceIndex;
		private IIntParameter _stopFreqTraceIndex;

        private SAListParameterArray<float> _maxDecSpectrum;
        private SAListParameterArray<double> _maxDecTraceX;
		private SAListParameterArray<int> _maxDecTraceXIndex;
		private SAListParameter<int> _maxDecTraceXGroupLastIndex;
		private SAListParameterArray<float> _minMaxDecSpectrum;
		private SAListParameterArray<double> _minMaxDecTraceX;
        /// <summary>
        /// Each of the TRACE_NUM per-trace buffers (current, previous, temporary, averaged) is
        /// given its own ArraySegmentEx from the factory lambda. Code can index them by trace
        /// number without null checks.
        /// </summary>
        private ArraySegmentEx<float>[] _traceSegmentArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());

        private ArraySegmentEx<float>[] _previousTraceSegmentArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());

        private ArraySegmentEx<float>[] _tempTraceSegmentArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());

        private ArraySegmentEx<float>[] _avgTraceSegmentArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());

        private ArraySegmentEx<double> _traceXArraySeg = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> _traceYArraySeg = new ArraySegmentEx<float>();

        /// <summary>
        /// Backing fields for SrcArraySeg and DestArraySeg. Each starts as an empty ArraySegmentEx,
        /// not null.
        /// </summary>
        private ArraySegmentEx<float> _srcArraySeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _destArraySeg = new ArraySegmentEx<float>();

        private IAmplitudeUnitParameter _unit = new AmplitudeUnitParameter();

        /// <summary>
        /// The live result holder and the recall holder are separate objects, so data written into
        /// one is not seen through the other.
        /// </summary>
        private FreqScanResultTraceHolder _resultTraceHolder = new FreqScanResultTraceHolder();
		private FreqScanResultTraceHolder _recallTraceHolder = new FreqScanResultTraceHolder();
		private AutoResetEvent _traceScanDone = new AutoResetEvent(false);

		private bool _isResetViewTrace;

        /// <summary>
        /// Sized by DECIMATED_TRACE_POINT, one entry per decimated output point. The four
        /// partial-decimation arrays below have a fixed length of 3 instead.
        /// </summary>
        private int[] _decGroupLastIndex = new int[DECIMATED_TRACE_POINT];
        private int[] _maxDecIndex = new int[DECIMATED_TRACE_POINT];
		private int[] _partialDecStartIndex = new int[3];
		private int[] _partialDecLength = new int[3];
		private int[] _partialDecGroupIndex = new int[3];
		private int[] _partialDecStartIndexOfNextGroup = new int[3];

        /// <summary>
        /// Per-trace X and Y segments for the max and min-max decimated traces. Like the other
        /// per-trace arrays, each slot gets its own instance from the lambda.
        /// </summary>
        private ArraySegmentEx<double>[] _maxDecTraceXSegArray = new ArraySegmentEx<double>[TRACE_NUM].Initialize(() => new ArraySegmentEx<double>());
        private ArraySegmentEx<float>[] _maxDecTraceYSegArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        private ArraySegmentEx<double>[] _minMaxDecTraceXSegArray = new ArraySegmentEx<double>[TRACE_NUM].Initialize(() => new ArraySegmentEx<double>());
        private ArraySegmentEx<float>[] _minMaxDecTraceYSegArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
		#endregion

		private bool _isT2Enabled = true;

		private bool _immPauseTriggered;

		private bool _isImmPaused;

		private bool _skipCGBreakCheck;

		/// <summary>
		/// Write-only. Code elsewhere in the class reads _setScanSingleWhenDone, and outside
		/// callers can only set it.
		/// </summary>
		public bool SetScanSingleWhenDone
		{
			set
			{
				_setScanSingleWhenDone = value;
			}
		}

		private bool _isPendingFscMeterUpdate;

		private bool _lastPerMHzState;

		/// <summary>
		/// The current and previous status tables are separate Hashtable instances, so the previous
		/// values can be compared against the current ones.
		/// </summary>
		private Hashtable scanStatusBit = new Hashtable();
		private Hashtable scanPrevStatusBit = new Hashtable();

        private bool _isPhysicsCfMatchUi = true;

		private double _peakPowerHolder = -999.0;

		//USEMB
		private bool _lisnLicense = LicenseUtil.IsFeatureLicensed("LISNLicense");
		
        /// <summary>
        /// Three entries, matching the other length-3 arrays.
        /// </summary>
        private int[] _activeDetectorIdx = new int[3];

        private bool _firstTimeMeters = true;
		
	}
}
