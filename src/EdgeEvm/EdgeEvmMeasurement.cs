/*
 * The class is a partial EDGE EVM measurement built on MeasurementBase, and most of what is shown
 * is its state: result, limit, scale, trace and radio parameters, plus buffers for traces and
 * demodulated data. The constructor sets the SCPI and display names and pulls the message service
 * and the platform database. It then creates and initializes the data objects, builds the
 * read/fetch helper, and marks the measurement as aborted before calling Initialize. Last, it
 * registers a result serializer that shares SyncRoot, so serializing and measuring lock the same
 * object. Dispose detaches from the MAC measurement and disposes the MAC measurement and the two
 * sync engines, and AddEdgeEvoLimitsCommands adds the NSR and HSR limit commands to a SCPI tree.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.BackusDsp;
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.MAC;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa;
using Agilent.SAPhysics.Interfaces13;
using InstConfiguration;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Class for EDGE EVM Measurement.
    /// Creates the Point Parameter and is inherited from the Measurement.
    /// </summary>
    [BriroDor.Common.AllowableParents(new string[] { "BriroDor.Application.Application" })]
    public partial class EdgeEvmMeasurement : BriroDor.Application.MeasurementBase
    {
        #region Private Member Variables

        /// <summary>
        /// variable to synchronize the retrieval of Mac results from the DDB
        /// </summary>
        private volatile bool m_statusForUpdate;

        // MAC-side EDGE EVM measurement. Its Completed event is routed to OnMacCompleted, and
        // Dispose unsubscribes that handler before disposing the object and clearing the field.
        private BriroDor.MAC.EdgeEvm m_macMeas;
        // Platform database taken in the constructor from the parent's data dictionary under the
        // "PlatformDatabase" key. The value is cast straight to Hashtable, so any other stored
        // type throws InvalidCastException during construction, while a missing or null entry just
        // leaves this field null.
        private System.Collections.Hashtable m_platformDB;
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        // Resolved once in the constructor from InstrumentServiceProvider and kept for the
        // object's lifetime.
        private BriroDor.InstInterfaces.IMessageService m_messageService;
        
        /// <summary>
        /// variable used to ensure that a measurement restart is executed after abort cycle has been executed
        /// </summary>
        private volatile bool m_isAborted;
        private bool m_isRestartedCycle;
        private bool m_isAcquisitionExecuted;
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;  

        private EdgeEvmMarkerDataHandler m_markerDataHandler;

        // variables used for pre-selector step
        private PreselectorParamEvents _preselectorEvents;

        // variables used for setting trigger utility
        private TriggerParamEvents _triggerParamEvents;   

        // Dispose casts this engine, and the IQ engine below, to IDisposable without a type check,
        // so any implementation stored here must also implement IDisposable or disposal throws
        // InvalidCastException.
        private BriroDor.MAC.IMacSyncEngine m_commonSweptAcq; //used for auto-attenuation of swept measurements at the start of the test
        private BriroDor.MAC.IMacSyncEngine m_commonIqAcq; //used for auto-attenuation of iq measurements at the start of the test
        
        /// <summary>
        /// setup assistant for the downconverter.
        /// </summary>
        private SetupAssistant m_setupAssistantMac = null; 
        private IDoubleParameter m_peakPowerHolder = null;

        // variables used for traces
        private SAListParameterArray<double> m_traceArray;

        // SRES result variables
        private IDoubleParameter m_sresEvm95th;
        private IDoubleParameter m_sresEvmRms;
        private IDoubleParameter m_sresEvmRmsMax;
        private IDoubleParameter m_sresEvmPeak;
        private IDoubleParameter m_sresEvmPeakMax;
        private IDoubleParameter m_sresEvmPeakSym;
        private IDoubleParameter m_sresMagErr;
        private IDoubleParameter m_sresMagErrMax;
        private IDoubleParameter m_sresPhaseErrRms;
        private IDoubleParameter m_sresPhaseErrRmsMax;
        private IDoubleParameter m_sresFreqErr;
        private IDoubleParameter m_sresFreqErrMax;
        private IDoubleParameter m_sresIqOffset;
        private IDoubleParameter m_sresIqOffsetMax;
        private IDoubleParameter m_sresAmpDroop;
        private IDoubleParameter m_sresT0Offset;
        private IDoubleParameter m_sresAMPMOffset;
        private IDoubleParameter m_sresTsc;
        private IDoubleParameter m_sresModSchemeNum;
        private IDoubleParameter m_sresT0OffsetSym;
        private IDoubleParameter m_sresAMPMOffsetSym;
        private IDoubleParameter m_sresMidambleOffset;
        private IDoubleParameter m_sresMidambleLength;
        // Unlike the other SRES results, the modulation scheme is held as a string parameter, not
        // as a double.
        private IStringParameter m_sresModScheme;
        private IDoubleParameter m_sresPhaseErrPeak;
        private IDoubleParameter m_sresPhaseErrPeakMax;
        private IDoubleParameter m_sresPhaseErrPeakSym;
        private IDoubleParameter m_sresAqpskTsc0;
        private IDoubleParameter m_sresAqpskTsc1;                        

        // Pass-Fail on limit test
        private IBooleanParameter m_passFail;

        // Display Setup
        private IIntParameter m_dispPointsPerSymbol;
        private IEnumParameter m_viewSwitch;
        private IIntParameter m_viewSwitchNum;

        // Y-Axis variables
        private IDoubleParameter m_yScaleDivMagError;
        private IDoubleParameter m_yScaleDivPhaseError;
        private IDoubleParameter m_yScaleDivEvm;
        private IDoubleParameter m_yScaleRefMagError;
        private IDoubleParameter m_yScaleRefPhaseError;
        private IDoubleParameter m_yScaleRefEvm;
        private IEnumParameter m_yScaleRefPosMagError;
        private IEnumParameter m_yScaleRefPosPhaseError;
        private IEnumParameter m_yScaleRefPosEvm;
        private IBooleanParameter m_yScaleAutoMagError;
        private IBooleanParameter m_yScaleAutoPhaseError;
        private IBooleanParameter m_yScaleAutoEvm;

        // X-Axis variables
        private IDoubleParameter m_xScaleDivMagError;
        private IDoubleParameter m_xScaleDivPhaseError;
        private IDoubleParameter m_xScaleDivEvm;
        private IDoubleParameter m_xScaleRefMagError;
        private IDoubleParameter m_xScaleRefPhaseError;
        private IDoubleParameter m_xScaleRefEvm;
        private IEnumParameter m_xScaleRefPosMagError;
        private IEnumParameter m_xScaleRefPosPhaseError;
        private IEnumParameter m_xScaleRefPosEvm;
        private IBooleanParameter m_xScaleAutoMagError;
        private IBooleanParameter m_xScaleAutoPhaseError;
        private IBooleanParameter m_xScaleAutoEvm;

        // Constellation view
        private IEnumParameter m_vecConstln;
        private IBooleanParameter m_iqSymbolDerotation;

        private IBooleanParameter m_EnforceAutoAtten;

        // PFE and Mobile WiMax Power Ranging
        private AutoAttenuator m_autoAttenMop;
        private AutoAttenuator.AttenAndMaxPowerValueResult m_attenAndMaxPower;

        /// <summary>
        /// variables to deal with amplitude preselection adjustment
        /// </summary>
        private IEnumParameter m_preAdjustAtten ;

        // internal preamp used by PFE and Mobile WiMax Power Ranging
        protected IBooleanParameter m_internalPreampOnOff;
        protected IEnumParameter m_internalPreampBand;
        private IFrequencyParameter m_preselAdjust;

        // FE gain related stuff
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain m_AutoFeGainMop;
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain.AutoRangeResults m_AutoRangeResults;
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;
        private IEnumParameter m_refOscSrc;

        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;
        private IBooleanParameter m_MPAdapterPreamp;

        /// <summary>
        /// variables to control auto-range on/off
        /// </summary>
        private IBooleanParameter m_isAutoRangingEnabled;

        // No access modifier is given, so C# makes this field private, like its neighbours.
        BriroDor.Measurements.MeasurementOperation.AutoPowerRanging m_AutoPowerRangingMop;

        // High band (auxtripmode=external) parameters
        private IBooleanParameter m_ifGainAutoMan;
        private IBooleanParameter m_ifGainState;

        private ArrayManager<double> m_arrayManagerDouble;

        // Lock object exposed through SyncRoot and passed to the result serializer, so both
        // synchronize on this single instance; assigning a new object here would leave them
        // locking different objects.
        private object m_lockValue = new object();
        // Starts as true, so the flag is already set before any acquisition has run.
        private bool m_isSyncFailured = true;

        // Max-hold and min-hold buffers for magnitude error, phase error and EVM come in pairs and
        // are created empty when the object is built, so they are never null.
        private ArraySegmentEx<double> m_magErrMaxHoldTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_magErrMinHoldTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_phaseErrMaxHoldTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_phaseErrMinHoldTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_evmMaxHoldTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_evmMinHoldTrace = new ArraySegmentEx<double>();

        // Scalar result buffers have fixed lengths of 15, 22 and 2 entries. Code that fills them
        // must stay within those bounds, because arrays do not grow and a larger index throws
        // IndexOutOfRangeException.
        private double[] m_traceScalarResults1 = new double[15];
        private double[] m_traceScalarResults8 = new double[22];
        private double[] m_traceScalarResults24 = new double[2];

        // Raw IQ, per-symbol error, corrected IQ and demodulated-bit buffers all start as empty
        // segments, so readers see zero-length data, not null, before the first result arrives.
        private ArraySegmentEx<double> m_iqRawData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_symbolEvmVr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_symbolMagErrorVr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_symbolPhaseErrorVr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_correctedIqVr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_correctedDerotatedIqVr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_demodBitsVr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_demodBitsOsc0Vr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_demodBitsOsc1Vr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_demodBitsPayLoadOsc0Vr = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_demodBitsPayLoadOsc1Vr = new ArraySegmentEx<double>();

        #region Gsm EdgeParameters
 
        private IEnumParameter m_radioBand;
        // The only enum parameter here typed with a concrete enum, RadioDevice; the other enum
        // parameters are untyped.
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_btsType;
        private IBooleanParameter m_freqHoppingOn;
        private IEnumParameter m_carrier;
        private IIntParameter m_pwrCtrlLvl;
        private IBooleanParameter m_pwrCtrlLvlStateAutorange;
        private IEnumParameter m_burstAlign;
        private IEnumParameter m_carrierBandpassFilter;
        private IBooleanParameter m_carrierBandpassFilterAuto;
        private ITimeParameter m_rfSyncDelay;
        private IRelativeAmplitudeParameter m_burstSearchThreshold;
        private IEnumParameter m_hsrPulseShapeFilter;
        private IEnumParameter m_nsrPulseShapeFilter;
        private IListParameter m_udefCoeffsNsrList;
        private IIntParameter m_arfcn;
        private IFrequencyParameter m_centerFrequency;
        private IIntParameter m_timeSlot;
        private IBooleanParameter m_timeSlotStateOn;
        private IEnumParameter m_burstType;
        private IIntParameter m_tsc;
        private IBooleanParameter m_tscStateAutoDet;
        private IIntParameter m_numOfCarriers;
        private IIntParameter m_refCarrier;
        private IFrequencyParameterArray m_carrierIntervalArray;
        private IEnumParameterArray m_carrierPwrPresentArray;
        private IIntParameterArray m_bmtArfcnArray;
        private IDoubleParameterArray m_bmtFrequencyArray;
        private IDoubleParameter m_channelSpacing;
        private IDoubleParameter m_txRxSpacing;
        private IDoubleParameter m_uplinkRefFrequency;
        private IIntParameterArray m_arfcnOffsetArray;

        // Burst Sync selection
        private IEnumParameter m_burstSync;
        // This temp is for VTG required to modify BurstSync dynamically due to changing of modulationScheme
        private IEnumParameter m_burstSyncTemp;
        // Boolean companion to m_burstSyncTemp, declared next to it so the temporary burst-sync
        // value and its flag are kept together.
        private IBooleanParameter m_burstSyncTempFlag;
        private IBooleanParameter m_droopComp;
        private IEnumParameter m_freqErrTolRange;
        private IBooleanParameter m_polarModAlign;

        // Limits are split by station type (BTS or MS) and test condition (normal or extreme). The
        // NSR and HSR variants are further split by modulation. In the NSR group, AQPSK limits
        // exist only for BTS, while HSR covers QPSK, 16QAM and 32QAM for both station types.
        private IDoubleParameter m_limitEvmRmsBtsNormal;
        private IDoubleParameter m_limitEvmRmsBtsExtreme;
        private IDoubleParameter m_limitEvmRmsMsNormal;
        private IDoubleParameter m_limitEvmRmsMsExtreme;
        private IDoubleParameter m_limitEvmRmsBtsNormalNsrQam16;
        private IDoubleParameter m_limitEvmRmsBtsNormalNsrQam32;
        private IDoubleParameter m_limitEvmRmsBtsNormalNsrAqpsk;
        private IDoubleParameter m_limitEvmRmsBtsExtremeNsrQam16;
        private IDoubleParameter m_limitEvmRmsBtsExtremeNsrQam32;
        private IDoubleParameter m_limitEvmRmsBtsExtremeNsrAqpsk;
        private IDoubleParameter m_limitEvmRmsMsNormalNsrQam16;
        private IDoubleParameter m_limitEvmRmsMsNormalNsrQam32;
        private IDoubleParameter m_limitEvmRmsMsExtremeNsrQam16;
        private IDoubleParameter m_limitEvmRmsMsExtremeNsrQam32;
        private IDoubleParameter m_limitEvmRmsBtsNormalHsrQpsk;
        private IDoubleParameter m_limitEvmRmsBtsNormalHsrQam16;
        private IDoubleParameter m_limitEvmRmsBtsNormalHsrQam32;
        private IDoubleParameter m_limitEvmRmsBtsExtremeHsrQpsk;
        private IDoubleParameter m_limitEvmRmsBtsExtremeHsrQam16;
        private IDoubleParameter m_limitEvmRmsBtsExtremeHsrQam32;
        private IDoubleParameter m_limitEvmRmsMsNormalHsrQpsk;
        private IDoubleParameter m_limitEvmRmsMsNormalHsrQam16;
        private IDoubleParameter m_limitEvmRmsMsNormalHsrQam32;
        private IDoubleParameter m_limitEvmRmsMsExtremeHsrQpsk;
        private IDoubleParameter m_limitEvmRmsMsExtremeHsrQam16;
        private IDoubleParameter m_limitEvmRmsMsExtremeHsrQam32;
        private IDoubleParameter m_limitEvmPeakBtsNormal;
        private IDoubleParameter m_limitEvmPeakBtsExtreme;
        private IDoubleParameter m_limitEvmPeakMsNormal;
        private IDoubleParameter m_limitEvmPeakMsExtreme;
        private IDoubleParameter m_limitEvm95percentBtsNormal;
        private IDoubleParameter m_limitEvm95percentBtsExtreme;
        private IDoubleParameter m_limitEvm95percentMsNormal;
        private IDoubleParameter m_limitEvm95percentMsExtreme;

        private IDoubleParameter m_limitIqOffsetBtsNormal;
        private IDoubleParameter m_limitIqOffsetBtsExtreme;
        private IDoubleParameter m_limitIqOffsetMsNormal;
        private IDoubleParameter m_limitIqOffsetMsExtreme;

        // Only the BTS frequency-error limits have separate micro and pico variants; MS has a
        // single normal and a single extreme value.
        private IDoubleParameter m_limitFreqErrBtsNormal;
        private IDoubleParameter m_limitFreqErrBtsMicroNormal;
        private IDoubleParameter m_limitFreqErrBtsPicoNormal;
        private IDoubleParameter m_limitFreqErrBtsExtreme;
        private IDoubleParameter m_limitFreqErrBtsMicroExtreme;
        private IDoubleParameter m_limitFreqErrBtsPicoExtreme;
        private IDoubleParameter m_limitFreqErrMsNormal;
        private IDoubleParameter m_limitFreqErrMsExtreme;

        // Peak and RMS phase-error limits are kept only for GMSK, again split by BTS/MS and
        // normal/extreme.
        private IDoubleParameter m_limitPhaseErrPeakBtsNormalGmsk;
        private IDoubleParameter m_limitPhaseErrPeakBtsExtremeGmsk;
        private IDoubleParameter m_limitPhaseErrPeakMsNormalGmsk;
        private IDoubleParameter m_limitPhaseErrPeakMsExtremeGmsk;
        private IDoubleParameter m_limitPhaseErrRmsBtsNormalGmsk;
        private IDoubleParameter m_limitPhaseErrRmsBtsExtremeGmsk;
        private IDoubleParameter m_limitPhaseErrRmsMsNormalGmsk;
        private IDoubleParameter m_limitPhaseErrRmsMsExtremeGmsk;

        private IFrequencyParameter m_ifBw;
        private IEnumParameter m_modScheme;
        private IBooleanParameter m_modSchemeAuto;
        private IEnumParameter m_modSchemeHsr;
        private IBooleanParameter m_modSchemeHsrAuto;

        private IEnumParameter m_manualMethod;
        private IDoubleParameter m_alphaOfAlphaQpsk;
        private IDoubleParameter m_tanAqpskAlpha;
        private IEnumParameter m_aqpskAutoDet;

        // Easy Tail Bits Swapping
        private IStringParameter m_normal16qamTailBits1;
        private IStringParameter m_normal16qamTailBits2;
        private IStringParameter m_normal32qamTailBits1;
        private IStringParameter m_normal32qamTailBits2;

        private IStringParameter m_hsrQpskTailBits1;
        private IStringParameter m_hsrQpskTailBits2;
        private IStringParameter m_hsr16qamTailBits1;
        private IStringParameter m_hsr16qamTailBits2;
        private IStringParameter m_hsr32qamTailBits1;
        private IStringParameter m_hsr32qamTailBits2;

        // PostDriver Test Mode
        private IEnumParameter m_testCondition;
        private IBooleanParameter m_limitTest;

        #endregion

        #endregion

        #region Events

        public event EventHandler TraceUpdataDepInfoOnChangedEvent;
        public event EventHandler RestartedDepInfoOnChangedEvent;

        #endregion

        #region Properties

        // Returns the same object passed to the serializer at construction. Code that reads or
        // writes shared result state should lock on this object so it does not interleave with
        // serialization.
        public object SyncRoot
        {
            get { return m_lockValue; }
        }

        #endregion

        #region Constructor

        // The order of steps matters. ScpiName is set first because both the read/fetch helper and
        // the serializer read it, and data objects are created and initialized before Initialize
        // and serializer construction use them.
        public EdgeEvmMeasurement(string name, IApplication parent, MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            ScpiName = "EEVM";
            DisplayName = "EDGE EVM";
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // The parent is cast to IDataContainer without a check, so a parent application that
            // does not implement it makes the constructor throw InvalidCastException.
            m_platformDB = (Hashtable)((IDataContainer)parent).DataDictionary["PlatformDatabase"];
            CreateDataObjects();
            InitializeDataObject();
            // Uses ScpiName, which is assigned above, and binds UpdateMeasReadFetchData as the
            // delegate that supplies list values for read and fetch queries.
            _measReadFetch = new MeasReadFetch(ScpiName, 25, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
            // The aborted flag is set before Initialize runs, so the measurement starts in the
            // aborted state rather than in a running cycle.
            m_isAborted = true;
            Initialize();
            // The data dictionary is cast to the concrete Keysight.SA.Data.DataDictionary, so a
            // different IDataContainer implementation fails here. The serializer also receives the
            // lock, the key array, the application's SCPI name and the literal "EEVM", which
            // matches ScpiName.
            EdgeEvmMeasResultSerializer serializer = new EdgeEvmMeasResultSerializer(SyncRoot, m_keysInParameterArray, (Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "EEVM");
            DataSerializers.Add(DataContainerType.MeasResult, serializer);
        }

        #endregion

        #region Methods

        // Managed objects are released only when disposing is true. The fields are cleared in both
        // cases before the base class runs its own cleanup.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_macMeas != null)
                {
                    // The handler is removed before Dispose, so a Completed notification raised
                    // during or after disposal no longer reaches OnMacCompleted on this instance.
                    m_macMeas.Completed -= OnMacCompleted;
                    m_macMeas.Dispose();
                }
                if (m_commonIqAcq != null)
                {
                    ((IDisposable)m_commonIqAcq).Dispose();
                }
                if (m_commonSweptAcq != null)
                {
                    ((IDisposable)m_commonSweptAcq).Dispose();
                }
            }
            // Clearing the fields outside the disposing branch means a second Dispose call finds
            // them null and skips the disposal calls.
            m_macMeas = null;
            m_commonIqAcq = null;
            m_commonSweptAcq = null;
            base.Dispose(disposing);
        }

        #region private methods

        // Registers the EDGE Evolution limit commands on the given tree in a fixed order: four NSR
        // groups (BTS normal, BTS extreme, MS normal, MS extreme), then the same four combinations
        // for HSR. Each helper receives the same tree, so all eight groups end up in one command
        // tree.
        private void AddEdgeEvoLimitsCommands(ScpiTree theTree)
        {
            AddBtsNormalNsrCommands(theTree);
            AddBtsExtremeNsrCommands(theTree);
            AddMsNormalNsrCommands(theTree);
            AddMsExtremeNsrCommands(theTree);
            AddBtsNormalHsrCommands(theTree);
            AddBtsExtremeHsrCommands(theTree);
            AddMsNormalHsrCommands(theTree);
            AddMsExtremeHsrCommands(theTree);
        }

        #endregion
        #endregion
    }
}
