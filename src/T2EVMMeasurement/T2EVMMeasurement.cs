/*
 * Holds the state of a DVB-T2 style EVM/MER measurement and manages its resource lifecycle, both
 * built on MeasurementBase. The state includes fixed capacities, a MAC request object, data
 * dictionary parameter handles, result list parameters, backing memory segments and scalar
 * accumulators. PrepareResources enables the MAC request object when one exists and reserves a
 * segment for raw IQ and for each result and averaged-result array, each left at length zero. It
 * then gives every result list parameter a one-element NaN value through ReCreateSAListValue,
 * binds trigger levels, saves the baseband IQ range-auto shadow and prepares the trigger events.
 * ReleaseResources undoes this: it clears the license advisory, disables the MAC object, nulls
 * array-typed fields by reflection, restores the range-auto shadow and only then calls the base
 * release.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Timers;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Vsa.Measurement;
using BriroDor.BackusDsp;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region Constants
        /// <summary>
        /// Capacity of the amplitude-versus-time segments (m_AmpvsTimeV, m_AmpvsTime2V and their
        /// _Avg copies) reserved in PrepareResources.
        /// </summary>
        const Int32 MAX_CARRIER_NUM = 32768;
        /// <summary>
        /// Capacity of every per-carrier segment reserved in PrepareResources: EVM, MER, amplitude,
        /// phase and group delay versus carrier, the CFR traces and their averaged copies.
        /// </summary>
        const Int32 MAX_CARRIER_NUM_USED = 27841;
        const Int32 MAX_ROT_LEN = 5120;
        const Int32 MAX_L1Post_Len_IQ = 10240;    //Concatenation up to 3 signaling fields

        const int MaxFileSize_4Sym = 300000 * 11;//3300000

        /// <summary>
        /// Shared capacity of the MER-versus-time value segment and its x-axis time segment, so
        /// both hold up to 10000 entries.
        /// </summary>
        const int MERvsTIME_MAX_NUM = 10000;

        #endregion

        #region MAC Engine
        /// <summary>
        /// Object used to send requests to MAC to run with specific data. 
        /// This will allow the measurement to pass in binary IQ data.
        /// </summary>
        private DVBT2EVMMac m_macMeas = null;
        private System.Collections.Hashtable m_platformDB;
        #endregion

        /// <summary>
        /// Interface for getting and setting data into dictionary
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// The assistant to help on position and readback issue
        /// </summary>
        private SetupAssistant m_setupAssistant;

        /// <summary>
        /// Flag to indicate acquisition is done or not
        /// </summary>
        private bool m_AcqCompleted;

        /// <summary>
        /// Flag to indicate result vector will be Invalid
        /// </summary>
        private bool m_L1ResultsInvalid = false;
        
        /// <summary>
        /// Dereferenced without a null check at the start of ReleaseResources, so it must be
        /// assigned before the measurement is released.
        /// </summary>
        private IMessageService m_messageService;
                
        /// <summary>
        /// Save/Recall
        /// </summary>
        private T2EvmMeasResultSerializer m_xsb;
        private T2PLPConfigSerializer m_PLPConfigSerializer;
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer = null;

        /// <summary>
        /// For microwave frequency compensation
        /// </summary>
        private double m_clockErrFromDecode = 0.0;

        /// <summary>
        /// Starts true and is read and written only through ResetClockRateFlag.
        /// </summary>
        private bool m_resetClockRate = true;
        
        /// <summary>
        /// Clock Error Counpensation Flag
        /// </summary>
        private bool m_showCompenClockErr = false;

        #region MER vs Time related variables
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
        
        DateTime m_dateTime;
        /// <summary>
        /// Fully qualified because both System.Threading and System.Timers are imported and each
        /// declares a Timer type, so the bare name would not compile.
        /// </summary>
        private System.Timers.Timer timer_MER;
        private int m_dayRecord;
        private int m_dayCount;

        private string m_MERLogFile;

        private bool m_diskSpaceEnough;

        private int m_rawDataFileIndex;
        #endregion

        #region Bebop/FND
        /// <summary>
        /// Read and written through the SetPeriodfromBebop property and defaults to false.
        /// </summary>
        private bool m_setPeriodfromBebop;
        #endregion

        #region Accumulate Mode
        private bool m_accumulateStop;
        #endregion

        #region Events
        private PreselectorParamEvents _preselectorEvents;
        /// <summary>
        /// Its PrepareResources is called as the last step of this measurement's PrepareResources.
        /// </summary>
        private TriggerParamEvents _triggerParamEvents;

        
        #endregion
        /// <summary>
        /// If user change some frequency or attenuation unit, need stop BER, set to start again.
        /// </summary>
        private bool m_BERStop;

        /// <summary>
        /// Total number of bits calculated.
        /// </summary>
        private double m_BERTotalBits;

        /// <summary>
        /// Target average number of bits calculated, if exceed, then stop the BER.
        /// </summary>
        private double m_BERTotalBits_target;

        /// <summary>
        /// Total BERTotalBits will be update at first of cycle, use separate values to make sure value accordingly.
        /// </summary>
        private double m_BERTotalBits_MAC;

        /// <summary>
        /// The accumulate times of current BER test, will calculate current BER by BERTotalErrorCount / BERTotalBits.
        /// </summary>
        private int m_BERAccumultingTimes;

        /// <summary>
        /// Key for profiling snippets in the code
        /// </summary>
        #region Construction

        #region ProfileID enum for testing the speed of measurement.

        private IEnumParameter m_profile;
        private bool m_gotL1SignallingInMeas;
        #endregion
        #region Current data source

        private IEnumParameter m_dataSource;
        #endregion



        private IBooleanParameter m_isCaptureBufferValid;


        #region DiagAcq event handlers

        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        #endregion


        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_centerFreqStep;
        private IBooleanParameter m_centerFreqStepState;

        private IBooleanParameter m_IfGainAutoMan;
        private IBooleanParameter m_IfGainOnOff;
        private IBooleanParameter m_adcDitherState;


        #endregion //Construction

        /// <summary>
        /// These attenuation and auto-attenuation members are protected rather than private, so
        /// derived measurement types can reach them directly.
        /// </summary>
        protected IRelativeAmplitudeParameter m_MechAtten;
        protected IBooleanParameter m_ElecAttenOnOff;
        protected IRelativeAmplitudeParameter m_ElecAtten;
        protected IBooleanParameter m_ElecAttBypass;
        protected IEnumParameter m_PreAdjustAtten;
        protected IEnumParameter m_OptAttenMinClip;
        protected IRelativeAmplitudeParameter m_TotalAttenuation;
        protected IBooleanParameter m_ElecAttenAvailable;
        private AutoAttenuator m_AutoAtten;

        private IMacSyncEngine m_CommonIqAcq;
        protected AutoAttenuator m_AutoAttenMop;
         #region Auto Atten parameters
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio;
        protected IBooleanParameter m_EnforceAutoAtten;
        protected AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;

        #endregion

        protected IDoubleParameter m_AutoCalcElecAtten;
        protected IDoubleParameter m_AutoCalcMechAtten;


        // External gain
        IRelativeAmplitudeParameter m_extGainPreamp;
        IEnumParameter m_extGainValueSelection;
        IFrequencyParameter m_PreselAdjust;

        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNum;
        private IDoubleParameter m_apertureForGD;
        #region Result variables
        /// <summary>
        /// Amplitude vector as calculated from waveform sample data
        /// </summary>
        private SAListParameterArray<float> m_ResultsVectors;

        private SAListParameterArray<float> m_InvalidResults;

        /// <summary>
        /// IQ Raw Data Vector
        /// </summary>
        private SAListParameter<float> m_IqRawDataVector;

        /// <summary>
        /// Measured ISI data parameter vector. 
        /// </summary>
        private SAListParameter<float> m_MeasuredVector;

        /// <summary>
        /// Reference ISI data parameter vector.
        /// </summary>
        private SAListParameter<float> m_ReferenceVector;

        /// <summary>
        /// Like the other result list parameters, this and the FEC and L1 vectors below get a
        /// single NaN value in ReCreateSAListValue during PrepareResources.
        /// </summary>
        private SAListParameter<float> m_SpecialRefVector;

        private SAListParameter<float> m_DataTypeVector;
        private SAListParameter<float> m_MeasFECDataVector;
        private SAListParameter<float> m_RefFECDataVector;
        private SAListParameter<float> m_FECDataLenVector;

        private SAListParameter<float> m_MeasL1DataVector;
        private SAListParameter<float> m_RefL1DataVector;

        /// <summary>
        /// Array of EVM data, one value per sub carrier
        /// </summary>
        private SAListParameter<float> m_EVMVector;

        /// <summary>
        /// Array of MER data, one value per sub carrier
        /// </summary>
        private SAListParameter<float> m_MERVector;

        private SAListParameter<float> m_AmpvsCarVector;
        private SAListParameter<float> m_PhasevsCarVector;
        private SAListParameter<float> m_GDvsCarVector;

        private SAListParameter<float> m_AmpvsTimeVector;

        private SAListParameter<float> m_AmpvsCar2Vector;
        private SAListParameter<float> m_PhasevsCar2Vector;
        private SAListParameter<float> m_GDvsCar2Vector;

        private SAListParameter<float> m_AmpvsTime2Vector;

        /// <summary>
        /// The only result list here holding doubles; ReCreateSAListValue seeds it with Double.NaN
        /// while the float lists get Single.NaN.
        /// </summary>
        private SAListParameter<double> m_MERXTimeVector;
        private SAListParameter<float> m_MERvsTimeVector;

        /// <summary>
        /// Array of EVM data for all PLPs, one value per QAM point
        /// </summary>
        private SAListParameter<float> m_DataEVMVector;
        private SAListParameter<float> m_DataMERVector;
        private SAListParameter<float> m_DataMagEVector;
        private SAListParameter<float> m_DataPEVector;
        private SAListParameter<float> m_DataPeakEVMVector;
        private SAListParameter<float> m_DataPeakMERVector;
        private SAListParameter<float> m_DataPeakMagEVector;
        private SAListParameter<float> m_DataPeakPEVector;

        /// <summary>
        /// Accumulated counterparts of the per-data MER vectors, each backed by a 256-entry segment
        /// reserved in PrepareResources.
        /// </summary>
        private SAListParameter<float> m_DataMERVector_Accumulated;
        private SAListParameter<float> m_DataPeakMERVector_Accumulated;
        private SAListParameter<float> m_MERCountVector_Accumulated;

        private SAListParameter<float> m_PreviousCFRVector;
        private SAListParameter<float> m_CurrentCFRVector;
        private SAListParameter<float> m_PreviousCFR2Vector;
        private SAListParameter<float> m_CurrentCFR2Vector;

        private IBooleanParameter m_NormalizeState;

        private IBooleanParameter m_RefTraceExistFlag;

        #endregion //Result variables

        #region L1 Pre Values
        /// <summary>
        /// Set to an empty array in PrepareResources and to null in ReleaseResources, so any code
        /// that can run after release must allow for null.
        /// </summary>
        private float[] m_L1PreBitsRemote;
        #endregion //L1 Pre Values

        #region L1 Post Values
        private float[] m_L1PostBitsRemote;
        #endregion //L1 Post Values

        #region Original L1 Data Values
        private SAListParameter<float> m_L1PreOriginalBitsRemote;
        private SAListParameter<float> m_L1PostOriginalBitsRemote;
        #endregion //Original L1 Data Values

        private MarkerDataHandler m_markerDataHandler;
        
        /// <summary>
        /// Being a float[] field, this is set to null by the reflection loop in ReleaseResources.
        /// </summary>
        private float[] readFetchScalarArray ;

        private double TriggerDelayAvg_tmp;
        private double PowerAvg_tmp;
        private double EVMAvg_tmp;
        private double MagErrAvg_tmp;
        private double PhaseErrAvg_tmp;
        private double FreqErrAvg_tmp;
        private double QEAvg_tmp;
        private double AIAvg_tmp;
        private double AIdBAvg_tmp;
        private double TimingSkew_tmp;
        private double ClockErr_tmp;
        private double DataMERAvg_tmp;
        private double L1PreMERAvg_tmp;
        private double L1PostMERAvg_tmp;
        private double P2PilotMERAvg_tmp;
        private double CPMERAvg_tmp;
        private double SPMERAvg_tmp;
        private double FCPMERAvg_tmp;
        private double DataEVMAvg_tmp;
        private double L1PreEVMAvg_tmp;
        private double L1PostEVMAvg_tmp;
        private double P2PilotEVMAvg_tmp;
        private double CPEVMAvg_tmp;
        private double SPEVMAvg_tmp;
        private double FCPEVMAvg_tmp;
        private int i;

        /// <summary>
		/// Gets the measurement's lock object.
		/// </summary>
		public object SyncRoot
		{
			get { return m_lock; }
		}

		public bool SyncFrameFlag
		{
			get { return m_syncFrameFlag; }
			set { m_syncFrameFlag = value; }
		}

        /// <summary>
        /// Plain access to m_L1ResultsInvalid, which starts false.
        /// </summary>
        public bool L1ResultsInvalid
        {
            get { return m_L1ResultsInvalid; }
            set { m_L1ResultsInvalid = value; }
        }

        /// <summary>
        /// Exposes m_resetClockRate, which starts true until a caller clears it.
        /// </summary>
        public bool ResetClockRateFlag
        {
            get { return m_resetClockRate; }
            set { m_resetClockRate = value; }
        }

        /// <summary>
        /// Gets the marker data handler.
        /// </summary>
        /// <value>The marker data handler.</value>
        public MarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Local property to check if yoko/auto atten is equiped or not
        /// </summary>
        public bool IsAutoAttenEquipped
        {
            get { return m_IsAutoAtten; }
        }

        public bool SetPeriodfromBebop
        {
            get { return m_setPeriodfromBebop; }
            set { m_setPeriodfromBebop = value; }
        }
        #region Radio Base Functions

		/// <summary>
		/// Prepare for measurement, called internaling right after measurement initialization
		/// </summary>
		public override void PrepareResources()
		{
			// Allow Acquisition Options like input secure mode accomodate this Measurement's needs
			base.PrepareResources();
            // Tell Acquisition to 
            //indicate that this measurement is Liphy IQ based.
            if (m_macMeas != null)
            {
                // Only enabled when the MAC request object exists; ReleaseResources disables it
                // under the same null guard.
                m_macMeas.Enabled = true;
            }

            // Raw data size predefined: 
            Int32 SizeMax = 4000000;

            // Raw data size predefined, update in MAC before allocate
            base.AllocSegment(m_IqRawData, 2 * SizeMax);
            // The raw IQ segment is reserved for 2 * SizeMax = 8,000,000 floats, but its length is
            // reset to zero so it holds no samples until it is filled.
            m_IqRawData.Resize(0);

            // Allocate memory for results arrays
            base.AllocSegment(m_MeasuredV, 458752);
            // Measured and reference segments get the same capacity; each is emptied right after
            // allocation, as are all segments below.
            m_MeasuredV.Resize(0);
            base.AllocSegment(m_ReferenceV, 458752);
            m_ReferenceV.Resize(0);
            // Reserves 37 * 4 = 148 entries for the special reference data.
            base.AllocSegment(m_SpecialRefV, 37 * 4);
            m_SpecialRefV.Resize(0);
            base.AllocSegment(m_DataTypeV, 229376);
            m_DataTypeV.Resize(0);
            // Measured and reference FEC data share one capacity; the FEC length segment below
            // gets only 256 entries.
            base.AllocSegment(m_MeasFECDataV, 2621440);
            m_MeasFECDataV.Resize(0);
            base.AllocSegment(m_RefFECDataV, 2621440);
            m_RefFECDataV.Resize(0);
            base.AllocSegment(m_FECDataLenV, 256);
            m_FECDataLenV.Resize(0);
            base.AllocSegment(m_MeasL1DataV, 10280);
            m_MeasL1DataV.Resize(0);
            base.AllocSegment(m_RefL1DataV, 10280);
            m_RefL1DataV.Resize(0);
            // Per-carrier arrays use MAX_CARRIER_NUM_USED (27841) entries, while the time-domain
            // amplitude arrays further down use MAX_CARRIER_NUM (32768).
            base.AllocSegment(m_EVMvsCarr, MAX_CARRIER_NUM_USED);
            m_EVMvsCarr.Resize(0);
            base.AllocSegment(m_MERvsCarr, MAX_CARRIER_NUM_USED);
            m_MERvsCarr.Resize(0);
            base.AllocSegment(m_AmpvsFreqV, MAX_CARRIER_NUM_USED);
            m_AmpvsFreqV.Resize(0);
            base.AllocSegment(m_PhasevsFreqV, MAX_CARRIER_NUM_USED);
            m_PhasevsFreqV.Resize(0);
            base.AllocSegment(m_GDvsFreqV, MAX_CARRIER_NUM_USED);
            m_GDvsFreqV.Resize(0);
            base.AllocSegment(m_AmpvsTimeV, MAX_CARRIER_NUM);
            m_AmpvsTimeV.Resize(0);
            base.AllocSegment(m_AmpvsFreq2V, MAX_CARRIER_NUM_USED);
            m_AmpvsFreq2V.Resize(0);
            base.AllocSegment(m_PhasevsFreq2V, MAX_CARRIER_NUM_USED);
            m_PhasevsFreq2V.Resize(0);
            base.AllocSegment(m_GDvsFreq2V, MAX_CARRIER_NUM_USED);
            m_GDvsFreq2V.Resize(0);
            base.AllocSegment(m_AmpvsTime2V, MAX_CARRIER_NUM);
            m_AmpvsTime2V.Resize(0);
            // The MER-versus-time values and their time axis both get MERvsTIME_MAX_NUM (10000)
            // entries.
            base.AllocSegment(m_MERvsTimeV, MERvsTIME_MAX_NUM);
            m_MERvsTimeV.Resize(0);
            base.AllocSegment(m_MERXTimeArray, MERvsTIME_MAX_NUM);
            m_MERXTimeArray.Resize(0);
            // Per-data EVM, MER, magnitude error and phase error segments, average and peak, are
            // each limited to 256 entries.
            base.AllocSegment(m_DataEVMV, 256);
            m_DataEVMV.Resize(0);
            base.AllocSegment(m_DataMERV, 256);
            m_DataMERV.Resize(0);
            base.AllocSegment(m_DataMagEV, 256);
            m_DataMagEV.Resize(0);
            base.AllocSegment(m_DataPEV, 256);
            m_DataPEV.Resize(0);
            base.AllocSegment(m_DataPeakEVMV, 256);
            m_DataPeakEVMV.Resize(0);
            base.AllocSegment(m_DataPeakMERV, 256);
            m_DataPeakMERV.Resize(0);
            base.AllocSegment(m_DataPeakMagEV, 256);
            m_DataPeakMagEV.Resize(0);
            base.AllocSegment(m_DataPeakPEV, 256);
            m_DataPeakPEV.Resize(0);

            base.AllocSegment(m_DataMERV_Accumulated, 256);
            m_DataMERV_Accumulated.Resize(0);
            base.AllocSegment(m_DataPeakMERV_Accumulated, 256);
            m_DataPeakMERV_Accumulated.Resize(0);   
            base.AllocSegment(m_MERCountV_Accumulated, 256);
            m_MERCountV_Accumulated.Resize(0);

            // Current and previous CFR traces, for both the first and the second set, are sized
            // per carrier like the other carrier-indexed results.
            base.AllocSegment(m_CurrentCFRTrace, MAX_CARRIER_NUM_USED);
            m_CurrentCFRTrace.Resize(0);
            base.AllocSegment(m_PreviousCFRTrace, MAX_CARRIER_NUM_USED);
            m_PreviousCFRTrace.Resize(0);   
            base.AllocSegment(m_CurrentCFR2Trace, MAX_CARRIER_NUM_USED);
            m_CurrentCFR2Trace.Resize(0);
            base.AllocSegment(m_PreviousCFR2Trace, MAX_CARRIER_NUM_USED);
            m_PreviousCFR2Trace.Resize(0);

            // Empty arrays rather than null, so code reading the L1 bits after preparation sees a
            // zero length instead of a null reference.
            m_L1PreBitsRemote = new float[0];
            m_L1PostBitsRemote = new float[0];

            // The _Avg segments use exactly the same capacities as their per-measurement
            // counterparts reserved above.
            base.AllocSegment(m_EVMvsCarr_Avg, MAX_CARRIER_NUM_USED);
            m_EVMvsCarr_Avg.Resize(0);
            base.AllocSegment(m_MERvsCarr_Avg, MAX_CARRIER_NUM_USED);
            m_MERvsCarr_Avg.Resize(0);
            base.AllocSegment(m_AmpvsFreqV_Avg, MAX_CARRIER_NUM_USED);
            m_AmpvsFreqV_Avg.Resize(0);
            base.AllocSegment(m_PhasevsFreqV_Avg, MAX_CARRIER_NUM_USED);
            m_PhasevsFreqV_Avg.Resize(0);
            base.AllocSegment(m_GDvsFreqV_Avg, MAX_CARRIER_NUM_USED);
            m_GDvsFreqV_Avg.Resize(0);
            base.AllocSegment(m_AmpvsTimeV_Avg, MAX_CARRIER_NUM);
            m_AmpvsTimeV_Avg.Resize(0);
            base.AllocSegment(m_AmpvsFreq2V_Avg, MAX_CARRIER_NUM_USED);
            m_AmpvsFreq2V_Avg.Resize(0);
            base.AllocSegment(m_PhasevsFreq2V_Avg, MAX_CARRIER_NUM_USED);
            m_PhasevsFreq2V_Avg.Resize(0);
            base.AllocSegment(m_GDvsFreq2V_Avg, MAX_CARRIER_NUM_USED);
            m_GDvsFreq2V_Avg.Resize(0);
            base.AllocSegment(m_AmpvsTime2V_Avg, MAX_CARRIER_NUM);
            m_AmpvsTime2V_Avg.Resize(0);
            base.AllocSegment(m_DataEVMV_Avg, 256);
            m_DataEVMV_Avg.Resize(0);
            base.AllocSegment(m_DataMERV_Avg, 256);
            m_DataMERV_Avg.Resize(0);
            base.AllocSegment(m_DataMagEV_Avg, 256);
            m_DataMagEV_Avg.Resize(0);
            base.AllocSegment(m_DataPEV_Avg, 256);
            m_DataPEV_Avg.Resize(0);

            // Runs after all segments are reserved, so every result list parameter starts as a
            // single NaN rather than keeping a value from an earlier load.
            ReCreateSAListValue();

            BindTriggerLevelsToScalePerDiv();

            // Saves the range-auto state into a shadow that ReleaseResources restores with
            // RestoreRangeAutoFromShadow, so the two calls must stay paired.
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);
            _triggerParamEvents.PrepareResources();
		}

		/// <summary>
        /// This method gets called after the measurement has unloaded.
        /// Unhook any measurement specific resources here.
		/// </summary>
		public override void ReleaseResources()
		{
            // Clear License invalid message
            m_messageService.ClearAdvisoryMsg("No license for DVB-T2Lite");

            // These two fields are float[] and would also be nulled by the reflection loop below;
            // setting them here makes the release explicit.
            m_L1PreBitsRemote = null;
            m_L1PostBitsRemote = null;

            // This tells the Acquisition that we no longer need this data.
            if (m_macMeas != null)
            {
                m_macMeas.Enabled = false;
            }

            #region Move here from PrepareResources() to release resources

            // Without DeclaredOnly, GetFields on the runtime type returns that type's instance
            // fields plus inherited public and protected ones, but not private fields declared in
            // base classes.
            FieldInfo[] FieldInfoArray = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (FieldInfo fieldinfo in FieldInfoArray)
            {
                // IsSubclassOf is true for any concrete array type such as float[] or FieldInfo[];
                // it is false for a field declared as System.Array itself and for list-parameter
                // or segment fields.
                if (fieldinfo.FieldType.IsSubclassOf(typeof(Array)))
                {
                    // Drops the reference held by each matching field; PrepareResources recreates
                    // m_L1PreBitsRemote and m_L1PostBitsRemote as empty arrays on the next load.
                    fieldinfo.SetValue(this, null);
                }
            }

            #endregion

            // Like the call above, this dereference is guarded, so the restore call and
            // base.ReleaseResources below still run when m_macMeas was never set.
            if (m_macMeas != null)
            {
                m_macMeas.Enabled = false;
            }
            // Restores the range-auto state saved by SaveRangeAutoShadow in PrepareResources,
            // before the base class releases its own resources.
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
            
			// The base release comes last, so the steps above still have the base class's
			// resources available.
			base.ReleaseResources();
        }

        /// <summary>
        /// Gives each result list parameter a fresh one-element list holding NaN, so a read before
        /// any result is stored returns NaN instead of an earlier value.
        /// </summary>
        void ReCreateSAListValue()
        {
            // Allocate memory for results arrays
            m_MeasuredVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_ReferenceVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_SpecialRefVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataTypeVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_MeasFECDataVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_RefFECDataVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_FECDataLenVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_MeasL1DataVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_RefL1DataVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_EVMVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_MERVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_AmpvsCarVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_PhasevsCarVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_GDvsCarVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_AmpvsTimeVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_AmpvsCar2Vector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_PhasevsCar2Vector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_GDvsCar2Vector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_AmpvsTime2Vector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_MERXTimeVector.Value = new SAListValue<double>(new double[] { Double.NaN });
            m_MERvsTimeVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataEVMVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataMERVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataMagEVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataPEVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataPeakEVMVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataPeakMERVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataPeakMagEVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataPeakPEVector.Value = new SAListValue<float>(new float[] { Single.NaN });

            // The accumulated MER lists are reset here as well, so accumulation starts from a NaN
            // placeholder on each prepare.
            m_DataMERVector_Accumulated.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_DataPeakMERVector_Accumulated.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_MERCountVector_Accumulated.Value = new SAListValue<float>(new float[] { Single.NaN });


            // The previous and current CFR lists for both sets are reset together, so neither
            // previous trace survives into a new load.
            m_PreviousCFRVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_CurrentCFRVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_PreviousCFR2Vector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_CurrentCFR2Vector.Value = new SAListValue<float>(new float[] { Single.NaN });
        }

        #endregion //Radio Base Functions
    }
}
