/*
 * Holds the construction, resource lifecycle and working state of a DVB-T/H modulation-accuracy
 * measurement built on IQ capture. The constructor sets the measurement's SCPI name, display name
 * and help context, fixes the averaging limits, and then runs a fixed chain of setup calls that
 * wire up data objects, save/recall and serializers. PrepareResources reserves every IQ,
 * per-carrier, FFT-length and averaged trace buffer at its largest size and leaves each one empty.
 * It also enables the MAC object, creates the TPS bit arrays, binds trigger-level steps to the
 * scale-per-division parameters and saves the auto-range preference. ReleaseResources undoes this:
 * it drops every plain array field, disables the MAC and restores the auto-range preference, so it
 * must pair with a preceding PrepareResources. Dispose detaches from the MAC completion event
 * before disposing the MAC and the IQ acquisition engine.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Dsp = BriroDor.Dsp;
using Agilent.Common.MemoryManager;
using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Dca.Hooks;
using Keysight.SA.Data;
using MeasCore;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Keysight.SA.InstConfInterfaces;


//*******************************************************************
namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    /*=================================================================
    * class: EVMDigitalVideoMeasurement
    * This is the Digital Video EVM measurement.
    =================================================================*/
    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Returns the private m_lock object created at field initialization, so outside callers
        /// and this instance can synchronize on the same monitor.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        #region constants
        /// <summary>
        /// Upper bound for per-carrier traces such as EVM, MER, magnitude and phase error,
        /// equalizer and CFR traces; PrepareResources sizes each of those buffers to exactly this
        /// many floats.
        /// </summary>
        private const int MAX_CARRIER_NUM = 6817;
        /// <summary>
        /// FFT-length bound; buffers that hold interleaved I/Q pairs, such as impulse response and
        /// spectrum, are given twice this, 16384 floats.
        /// </summary>
        private const int MAX_FFT_NUM = 8192;
        private const int MAX_IMPU_RESP_NUM = 8192;
        private const int TPS_BITS_NUM = 68;
        /// <summary>
        /// Equals 2 × 50 × MAX_CARRIER_NUM (2 × 50 × 6817 = 681700), room for 50 symbols of complex
        /// values stored as float pairs; the I-only and Q-only buffers use half of it, 340850.
        /// </summary>
        private const int IQ_8K_50SYMBOL_CARRIER_NUM = 681700;
        /// <summary>
        /// Equals 2 × 50 × TPS_BITS_NUM (2 × 50 × 68 = 6800), sized the same way as the carrier
        /// bound.
        /// </summary>
        private const int IQ_8K_50SYMBOL_TPS_NUM = 6800;
        /// <summary>
        /// Equals 2 × 50 × 747, following the same two-floats-per-value, 50-symbol layout.
        /// </summary>
        private const int IQ_8K_50SYMBOL_PILOT_NUM = 74700;
        private const int IQ_SHORTARRAY_MAX = 84986;
        private const int MERvsTIME_MAX_NUM = 20000;

        /// <summary>
        /// Square roots held as single-precision literals; for example SQRT_108 is 10.392304, the
        /// float nearest √108.
        /// </summary>
        private const float SQRT_2 = 1.41421353816986f;
        private const float SQRT_10 = 3.16227769851685f;
        private const float SQRT_20 = 4.47213602066040f;
        private const float SQRT_42 = 6.48074054718018f;
        private const float SQRT_52 = 7.21110248565674f;
        private const float SQRT_60 = 7.74596691131592f;
        private const float SQRT_108 = 10.392304f;

        private const float VOLTS_SQ_TO_0DBM_FOR_50OHM = 10.0f;

        private const int MaxFileSize_4Sym = 3300000; //3.3M bytes
        #endregion

        #region variables and start initialize

        /// <summary>
        /// Lock object exposed through SyncRoot.
        /// </summary>
        private object m_lock = new object();
        /// <summary>
        /// Placeholder only: the constructor's last step replaces it with the "SamplingFrequency"
        /// parameter from the data dictionary.
        /// </summary>
        private IDoubleParameter m_SamplingFrequency = new DoubleParameter();

        //**************************************
        private BriroDor.MAC.EVMDigitalVideoMac m_macMeas;
        /// <summary>
        /// Raw capture buffer; PrepareResources reserves 8,000,000 floats (4,000,000 I/Q pairs) and
        /// then empties it.
        /// </summary>
        private ArraySegmentEx<float> m_IqRawData = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqChipsArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqDataArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqPilotArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqTPSArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqDataArraytmp = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqPilotArraytmp = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqTPSArraytmp = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqCenterCarrArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> iqRefCenterCarrArray = new ArraySegmentEx<float>();
        private Hashtable m_platformDB;
        private IDataDictionary m_data;
        /// <summary>
        /// Only assigned and used outside this part of the class; nothing here reads it.
        /// </summary>
        private SetupAssistant m_setupAssistant;   //For ImmedCatalog

        private System.Timers.Timer timer_MER;
        private bool m_AcqCompleted;
        private IMessageService m_messageService;
        private DVBEvmMeasResultSerializer m_xsb;
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;

        private AutoDetectProgress m_AutoDetectProgressDialog;
        private AutoAttenuator m_AutoAtten;
        private bool m_IsAutoAtten = true;

        private IMacSyncEngine m_CommonIqAcq;
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_centerFreqStep;
        private IBooleanParameter m_centerFreqStepState;
        private IBooleanParameter m_IfGainAutoMan;
        private IBooleanParameter m_IfGainOnOff;
        private IBooleanParameter m_adcDitherState;
        private IRelativeAmplitudeParameter m_MechAtten;
        private IBooleanParameter m_ElecAttenOnOff;
        private IRelativeAmplitudeParameter m_ElecAtten;
        private IBooleanParameter m_ElecAttBypass;
        private IEnumParameter m_PreAdjustAtten;
        private IEnumParameter m_OptAttenMinClip;
        private IBooleanParameter m_ElecAttenAvailable;
        private IRelativeAmplitudeParameter m_PeakToMeanRatio;
        private IBooleanParameter m_EnforceAutoAtten;
        private AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;      //!<(Result Dat) Automatic Emax Atten and Max Power for IQ Capture
        private IDoubleParameter m_AutoCalcElecAtten;
        private IDoubleParameter m_AutoCalcMechAtten;
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IEnumParameter m_extGainValueSelection;
        private IFrequencyParameter m_PreselAdjust;
        private IEnumParameter m_dataSource;
        private IBooleanParameter m_isCaptureBufferValid;

        private SAListParameterArray<float> m_ResultsVectors;
        private SAListParameterArray<float> m_InvalidResults;

        private SAListParameter<float> m_IqRawDataVector;
        private SAListParameter<float> m_IqTraceVector;
        private SAListParameter<float> m_IqDataTraceVector;
        private SAListParameter<float> m_IqPilotTraceVector;
        private SAListParameter<float> m_IqTPSTraceVector;
        private SAListParameter<float> m_IqCenterCarrTraceVector;
        private SAListParameter<float> m_IqRefCenterCarrTraceVector;

        private SAListParameter<float> m_EVMVector;
        private SAListParameter<float> m_MERVector;
        private SAListParameter<float> m_MERvsCarrOneSymVector;
        private SAListParameter<float> m_AmpvsCarVector;
        private SAListParameter<float> m_PhasevsCarVector;
        private SAListParameter<float> m_GDvsCarVector;
        private SAListParameter<float> m_PreviousCFRVector;
        private SAListParameter<float> m_CurrentCFRVector;
        private SAListParameter<float> m_AmpvsTimeVector;
        private SAListParameter<double> m_MERXTimeVector;
        private SAListParameter<float> m_MERvsTimeVector;
        private SAListParameter<float> m_SpectrumVector;

        private SAListParameter<float> m_TPSOriginalBitsRemote;
        private SAListParameter<float> m_cellIDRawDataVector;
        /// <summary>
        /// Both cell-ID halves start at -1, a value no non-negative ID can take.
        /// </summary>
        private int m_CellID_L = -1;
        private int m_CellID_H = -1;

        private bool m_CellIDLow = false;
        private bool m_CellIDHigh = false;

        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNum;

        //======================================================================
        //For CS, ES
        private ArraySegmentEx<float> m_DvbMeasuredV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbReferenceV = new ArraySegmentEx<float>();
        /// <summary>
        /// A plain array, so ReleaseResources sets it to null, both explicitly and through its
        /// reflection loop.
        /// </summary>
        private float[] m_DvbCentralCarrierV;

        /// <summary>
        /// These constellation arrays are plain arrays that ReleaseResources nulls;
        /// PrepareResources does not recreate them, so they must be allocated again before use
        /// after a release.
        /// </summary>
        private Complex[,] m_IdealConstlnArray;
        private Complex[,] m_ConstlnArray;
        private Complex[] m_ConstlnArrayBPSK;
        private int[,] m_ConstlnNumArray;
        private int[] m_ConstlnNumArrayBPSK;
        private float[] m_amp;
        private double m_QuadErr;
        private double m_AmptdImbalance;
        private double m_AmptdImbalancedB;
        private int m_CSnum;
        private double m_Sig2RCPowerRatio;
        private double m_CS;

        //For Const, EVM vs Carrier
        private ArraySegmentEx<float> m_DvbMeasuredVI = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbMeasuredVQ = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbReferenceVI = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbReferenceVQ = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_EVMvsCarrier = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsCarrier = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsCarrierOneSym = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagMeasuredV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagReferenceV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagErrV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhaseMeasuredV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhaseReferenceV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhaseErrV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbEQV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbEQVI = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbEQVQ = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_AmpvsFreqV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhasevsFreqV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_GDvsFreqV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_CurrentCFRTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PreviousCFRTrace = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_DvbIRV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbIRVI = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbIRVQ = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_AmpvsTimeV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DvbSpectrumV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_SpectrumV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsTimeV = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_MERXTimeArray = new ArraySegmentEx<double>();

        //Averaged traces
        private ArraySegmentEx<float> m_EVMvsCarrier_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsCarrier_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsCarrierOneSym_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_SpectrumV_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_AmpvsFreqV_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhasevsFreqV_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_GDvsFreqV_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_AmpvsTimeV_Avg = new ArraySegmentEx<float>();

        private Keysight.SA.Data.IBooleanParameter m_NormalizeState;
        private Keysight.SA.Data.IBooleanParameter m_RefTraceExistFlag;

        private IBooleanParameter m_MERMonitorState;
        private IIntParameter m_MERTotalNum;
        private IIntParameter m_MERTotalPointsSetup;
        private IBooleanParameter m_MEROverflowFlag;
        private IIntParameter m_MERFailedPoints;
        private IIntParameter m_MERTotalPoints;
        private IDoubleParameter m_MERTotalTime_D;
        private IDoubleParameter m_MERTotalTime_H;
        private IDoubleParameter m_MERTotalTime_M;
        private IDoubleParameter m_MERTotalTime_S;

        private DateTime m_dateTime;
        private int m_dayRecord;
        private int m_dayCount = 0;

        /// <summary>
        /// Null until PrepareResources creates both arrays with TPS_BITS_NUM (68) entries;
        /// ReleaseResources sets them back to null.
        /// </summary>
        private int[] m_TPSbits = null;
        private float[] m_TPSbitsRemote = null;
        private int m_DataIndex;
        private int m_PilotIndex;
        private int m_TPSIndex;

        double m_carrierspacing;

        private double m_BERTotalBits;
        private double m_BERTotalBits_target;
        private double m_BERTotalBits_MAC;
        private bool m_BERStop;

        private string m_MERLogFile;
        private bool m_diskSpaceEnough;

        private int m_rawDataFileIndex;

        private IDoubleParameter m_apertureForGD;

        private MarkerDataHandler m_markerDataHandler;

        private int m_BERfinishCounter;
        private float[] readFetchScalarArray;
        private int num;
        private float SQRT;
        private double powerSum;
        private double powerSumAvg;
        private double SNR_tmp;
        private double SNRAvg_tmp;
        private double AIDB_tmp;
        private double AIdBAvg_tmp;
        private double CS_tmp;
        private double CSAvg_tmp;
        private double TPSPowerRatio_tmp;
        private double TPSPowerRatioAvg_tmp;
        private double DataPowerRatio_tmp;
        private double DataPowerRatioAvg_tmp;
        private double EVMAvg_tmp;
        private double PJAvg_tmp;
        private double FreqErrAvg_tmp;
        private double ClockErrAvg_tmp;
        private double MagErrAvg_tmp;
        private double PhaseErrAvg_tmp;
        private double QEAvg_tmp;
        private double AIAvg_tmp;
        private double MERvsData_tmp;
        private double MERvsDataAvg_tmp;
        private double MERvsPilot_tmp;
        private double MERvsPilotAvg_tmp;
        private double MERvsTPS_tmp;
        private double MERvsTPSAvg_tmp;
        private double EVMvsDataAvg_tmp;
        private double EVMvsPilotAvg_tmp;
        private double EVMvsTPSAvg_tmp;
        private int i;
        private double m_MagErrRms;
        private double m_MagErrPk;
        private double m_PhaseErrRms;
        private double m_PhaseErrPk;
        private double m_EVMpk;
        private double m_MERpk;
        private int m_MagErrPkPos;
        private int m_PhaseErrPkPos;
        private int m_EVMpkPos;
        private int m_MERpkPos;
        private int ConstellationLen;

        #endregion

        /// <summary>
        /// The order of the calls in this constructor matters: Initialize and InitializeComponent
        /// run before the averaging parameters are adjusted, and the data-dictionary lookup of the
        /// sampling frequency comes last, after CreateDataObjects and the other setup calls have
        /// run.
        /// </summary>
        public EVMDigitalVideoMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // SCPI name of this measurement.
            ScpiName = "EVM";
            // The existing note ties HelpContext to this display name; keep the two in step when
            // either changes.
            DisplayName = "DVB-T/H|Mod Accuracy";   //HelpContext value must be same to the Digital Video 'Mod Accuracy'
            HelpContext = 31100;

            Initialize();

            IPhysicsRequestFactories physicsOperator = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            InitializeComponent();

            //Special max and min value for primary key.
            _averageNumber.MaxValue = 10000;
            // Averaging count ranges from 1 to 10000 and defaults to 10; the knob (RPG) moves it
            // by 1 per click and step keys by 10, so stepping up from the default gives 20.
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;

            _averageNumber.RpgProvider = new ConstantStepProvider(1);    //The product still used RPG
            _averageNumber.StepProvider = new ConstantStepProvider(10);

            // The average counter shares the count's upper bound, so it can run up to 10000 but
            // never past the largest settable count.
            _averageCounter.MaxValue = _averageNumber.MaxValue;

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // Application database is read first because the later setup calls in this chain run
            // after it; save/recall wiring and data-object creation follow before reference and
            // handler setup.
            GetAppDatabase();                           //!<(Input Dat)
            ConnectWithScpiAndSaveRecall();             //!<(Save/Recall)
            CreateDataObjects();                        //!<(SCPI Para)
            InitializeRefs();
            InitializeDataObjectHandlers();     //Not SCPI related dat. Non-Obj Para
            InitDependencyResolver();           //!<(backup)
            // Marks the measurement dirty once setup completes.
            _dirtyMarker.Value = true;
            CreateMeasReadFetch();
            CreateMapSerializer();              //Save Channel Map
            ConstructMeasResult();              //for font size

            CreateChanTableSerializer();              //Save Custom Channel Plan..   
            CreateSerializerForCaptureBuffer();
            // Overwrites the field-initializer placeholder with the shared dictionary parameter,
            // so reads of m_SamplingFrequency after construction see the dictionary's value.
            m_SamplingFrequency = base.DataDictionary.SafeGet<IDoubleParameter>("SamplingFrequency");
        }

        /// <summary>
        /// Reports m_IsAutoAtten, which starts true and is not changed anywhere in this part of the
        /// class.
        /// </summary>
        public bool IsAutoAttenEquipped
        {
            get
            {
                return m_IsAutoAtten;
            }
        }

        /// <summary>
        /// Managed cleanup runs only when disposing is true; the MAC's Completed handler is removed
        /// before the MAC is disposed so the disposed object no longer calls back into this
        /// measurement.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_macMeas != null) {
                    m_macMeas.Completed -= OnMacCompleted;
                    m_macMeas.Dispose();
                }
                if (m_CommonIqAcq != null) {
                    m_CommonIqAcq.Dispose();
                }
            }
            // Both references are cleared whether or not disposing is true, and before the base
            // class disposes.
            m_macMeas = null;
            m_CommonIqAcq = null;
            base.Dispose(disposing);
        }

        public MarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Write-only: the dialog is injected here and read only inside the class.
        /// </summary>
        public AutoDetectProgress AutoDetectProgressDialog
        {
            set { m_AutoDetectProgressDialog = value; }
        }

        private bool m_clearAutoTuneFailedMsg = true;

        #region MeasurementLifeCycle

        /// <summary>
        /// Base preparation runs first. Every buffer after it follows the same pattern:
        /// AllocSegment reserves the maximum capacity, and Resize(0) sets the logical length to
        /// zero so each trace starts empty.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            // 4,000,000 is a count of I/Q pairs, so the raw buffer gets 2 × 4,000,000 = 8,000,000
            // floats.
            int SAMPLE_POINTS_NUM = 4000000; // IQ pairs
            AllocSegment<float>(m_IqRawData, 2 * SAMPLE_POINTS_NUM);
            m_IqRawData.Resize(0);

            AllocSegment<float>(iqChipsArray, IQ_8K_50SYMBOL_CARRIER_NUM);
            iqChipsArray.Resize(0);
            AllocSegment<float>(iqDataArray, IQ_8K_50SYMBOL_CARRIER_NUM);
            iqDataArray.Resize(0);
            AllocSegment<float>(iqPilotArray, IQ_8K_50SYMBOL_PILOT_NUM);
            iqPilotArray.Resize(0);
            AllocSegment(iqTPSArray, IQ_8K_50SYMBOL_TPS_NUM);
            iqTPSArray.Resize(0);

            AllocSegment<float>(iqDataArraytmp, IQ_8K_50SYMBOL_CARRIER_NUM);
            iqDataArraytmp.Resize(0);
            AllocSegment<float>(iqPilotArraytmp, IQ_8K_50SYMBOL_PILOT_NUM);
            iqPilotArraytmp.Resize(0);
            AllocSegment<float>(iqTPSArraytmp, IQ_8K_50SYMBOL_TPS_NUM);
            iqTPSArraytmp.Resize(0);

            // Central-carrier buffers hold 34 × 4 = 136 floats.
            AllocSegment<float>(iqCenterCarrArray, 34 * 4);
            iqCenterCarrArray.Resize(0);

            AllocSegment(iqRefCenterCarrArray, 34 * 4);
            iqRefCenterCarrArray.Resize(0);

            //****************************************************
            AllocSegment(m_DvbMeasuredV, IQ_8K_50SYMBOL_CARRIER_NUM);
            m_DvbMeasuredV.Resize(0);
            AllocSegment(m_DvbReferenceV, IQ_8K_50SYMBOL_CARRIER_NUM);
            m_DvbReferenceV.Resize(0);

            // 13634 is 2 × MAX_CARRIER_NUM (2 × 6817), one I/Q pair per carrier interleaved.
            AllocSegment<float>(m_DvbEQV, 13634);
            m_DvbEQV.Resize(0);

            AllocSegment<float>(m_DvbIRV, MAX_FFT_NUM * 2);
            m_DvbIRV.Resize(0);

            AllocSegment(m_DvbSpectrumV, MAX_FFT_NUM * 2);
            m_DvbSpectrumV.Resize(0);

            //****************************************
            AllocSegment<float>(m_DvbMeasuredVI, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_DvbMeasuredVI.Resize(0);

            AllocSegment(m_DvbMeasuredVQ, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_DvbMeasuredVQ.Resize(0);

            AllocSegment(m_DvbReferenceVI, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_DvbReferenceVI.Resize(0);

            AllocSegment(m_DvbReferenceVQ, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_DvbReferenceVQ.Resize(0);

            AllocSegment(m_EVMvsCarrier, MAX_CARRIER_NUM);
            m_EVMvsCarrier.Resize(0);

            AllocSegment(m_MERvsCarrier, MAX_CARRIER_NUM);
            m_MERvsCarrier.Resize(0);

            AllocSegment(m_MagMeasuredV, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_MagMeasuredV.Resize(0);

            AllocSegment(m_MagReferenceV, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_MagReferenceV.Resize(0);

            AllocSegment(m_MagErrV, MAX_CARRIER_NUM);
            m_MagErrV.Resize(0);

            AllocSegment(m_PhaseMeasuredV, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_PhaseMeasuredV.Resize(0);

            AllocSegment(m_PhaseReferenceV, IQ_8K_50SYMBOL_CARRIER_NUM / 2);
            m_PhaseReferenceV.Resize(0);

            AllocSegment(m_PhaseErrV, MAX_CARRIER_NUM);
            m_PhaseErrV.Resize(0);

            AllocSegment(m_DvbEQVI, MAX_CARRIER_NUM);
            m_DvbEQVI.Resize(0);

            AllocSegment(m_DvbEQVQ, MAX_CARRIER_NUM);
            m_DvbEQVQ.Resize(0);

            AllocSegment(m_AmpvsFreqV, MAX_CARRIER_NUM);
            m_AmpvsFreqV.Resize(0);

            AllocSegment(m_PhasevsFreqV, MAX_CARRIER_NUM);
            m_PhasevsFreqV.Resize(0);

            AllocSegment(m_GDvsFreqV, MAX_CARRIER_NUM);
            m_GDvsFreqV.Resize(0);

            AllocSegment(m_DvbIRVI, MAX_FFT_NUM);
            m_DvbIRVI.Resize(0);

            AllocSegment(m_DvbIRVQ, MAX_FFT_NUM);
            m_DvbIRVQ.Resize(0);

            AllocSegment(m_AmpvsTimeV, MAX_FFT_NUM);
            m_AmpvsTimeV.Resize(0);

            AllocSegment<float>(m_SpectrumV, MAX_FFT_NUM * 2);
            m_SpectrumV.Resize(0);

            // The MER-versus-time trace and its time axis share the MERvsTIME_MAX_NUM (20000)
            // bound.
            AllocSegment(m_MERvsTimeV, MERvsTIME_MAX_NUM);
            m_MERvsTimeV.Resize(0);

            AllocSegment(m_MERXTimeArray, MERvsTIME_MAX_NUM);
            m_MERXTimeArray.Resize(0);

            AllocSegment(m_MERvsCarrierOneSym, MAX_CARRIER_NUM);
            m_MERvsCarrierOneSym.Resize(0);

            AllocSegment(m_CurrentCFRTrace, MAX_CARRIER_NUM);
            m_CurrentCFRTrace.Resize(0);

            AllocSegment(m_PreviousCFRTrace, MAX_CARRIER_NUM);
            m_PreviousCFRTrace.Resize(0);

            //**********************Avg********************************************
            AllocSegment(m_EVMvsCarrier_Avg, MAX_CARRIER_NUM);
            m_EVMvsCarrier_Avg.Resize(0);

            AllocSegment(m_MERvsCarrier_Avg, MAX_CARRIER_NUM);
            m_MERvsCarrier_Avg.Resize(0);

            AllocSegment(m_MERvsCarrierOneSym_Avg, MAX_CARRIER_NUM);
            m_MERvsCarrierOneSym_Avg.Resize(0);

            AllocSegment(m_SpectrumV_Avg, MAX_FFT_NUM * 2);
            m_SpectrumV_Avg.Resize(0);

            AllocSegment(m_AmpvsFreqV_Avg, MAX_CARRIER_NUM);
            m_AmpvsFreqV_Avg.Resize(0);

            AllocSegment(m_PhasevsFreqV_Avg, MAX_CARRIER_NUM);
            m_PhasevsFreqV_Avg.Resize(0);

            AllocSegment(m_GDvsFreqV_Avg, MAX_CARRIER_NUM);
            m_GDvsFreqV_Avg.Resize(0);

            AllocSegment(m_AmpvsTimeV_Avg, MAX_IMPU_RESP_NUM);
            m_AmpvsTimeV_Avg.Resize(0);


            // The MAC is enabled only if it was created; if it is null, preparation continues
            // without it.
            if (m_macMeas != null){
                m_macMeas.Enabled = true; // When MEAS started, enable the MAC.
            }

            // Fresh TPS arrays on every prepare, since ReleaseResources nulls them.
            m_TPSbits = new int[TPS_BITS_NUM];
            m_TPSbitsRemote = new float[TPS_BITS_NUM];

            //Arrange YScalePerDiv and TrigLevel.
            BindTriggerLevelsToScalePerDiv();

            // Attempt to keep autorange user preference when switch to EVM
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);
            // Trigger events are prepared last, after the trigger steps are bound and the
            // auto-range setting is saved.
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Reverses PrepareResources: it drops array references, disables the MAC and restores the
        /// auto-range preference before the base release runs last.
        /// </summary>
        public override void ReleaseResources()
        {
            m_ConstlnArray = null;
            m_ConstlnArrayBPSK = null;
            m_ConstlnNumArray = null;
            m_ConstlnNumArrayBPSK = null;
            m_TPSbits = null;
            m_TPSbitsRemote = null;

            m_DvbCentralCarrierV = null;

            if (m_macMeas != null){
                m_macMeas.Enabled = false; // When MEAS stopped, disable the MAC.
            }
            // GetType() yields the runtime type, and with Public | NonPublic | Instance this
            // returns that type's own fields plus inherited non-private ones. Each field whose
            // type derives from System.Array (int[], float[], Complex[,] and similar) is set to
            // null. ArraySegmentEx buffers are not arrays, so they keep their storage, and
            // SAListParameter fields are left as they are.
            FieldInfo[] flds = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo variable in flds)
            {
                if (variable.FieldType.IsSubclassOf(typeof(System.Array)))
                {
                    variable.SetValue(this, null);
                }
            }

            if (m_macMeas != null){
                m_macMeas.Enabled = false; // When MEAS stopped, disable the MAC.
            }

            // Attempt to keep autorange user preference when switch to EVM
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
            // Base release comes after the auto-range restore, the mirror image of
            // PrepareResources calling the base first.
            base.ReleaseResources();
        }

        #endregion

        /// <summary>
        /// Links the step and RPG increments of six trigger-level parameters to a
        /// scale-per-division parameter. The two magnitude triggers follow YScalePerDivisionMag
        /// with the limited upper step, and the four I/Q triggers follow YScalePerDivisionIQ
        /// without it, so changing the vertical scale changes how far each trigger level moves per
        /// step.
        /// </summary>
        protected void BindTriggerLevelsToScalePerDiv()
        {
            // Keysight BBIQ Measurement Mag Trigger Level
            // We pass true because we want the mag trigger to have an upper limit between 10 and 12 on the steps
            // For I and Q and Aux Q input.  
            // They are named wrong, but the storyboard is specific.
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Mag Trigger Level", "YScalePerDivisionMag", true);

            // For I and Q input.
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag", true);
        }
    }
}
