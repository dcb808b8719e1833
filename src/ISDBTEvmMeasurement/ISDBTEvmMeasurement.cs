/*
 * Holds the state and lifecycle of an ISDB-T modulation accuracy measurement, registered with SCPI
 * name EVM and shown as Mod Accuracy. The constructor gets services and sets the averaging limits.
 * It then builds data objects, parameter references, handlers, read/fetch support, results and
 * serializers in a fixed order. PrepareResources and ReleaseResources form a pair. The first
 * enables the MAC, reserves every result buffer and saves the BBIQ range-auto shadow; the second
 * disables the MAC, clears the array fields and restores that shadow. Dispose detaches the MAC
 * completion handler before disposing the MAC and the shared IQ acquisition engine.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Physics;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MeasurementOperation;
using System.Reflection;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InternalSource;
using System.Diagnostics;
using Agilent.Common.MemoryManager;
using Signal = Keysight.SA.Data.ExpressionSignal;


namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {

        #region private variables etc.

        #region Public Constants

        /// <summary>
        /// Returns m_lock, which is created with the instance, so callers that lock on SyncRoot
        /// share one monitor with any code that locks m_lock directly.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock as object; }
        }

        public const int MAX_FFT_NUM = 2048;
        #endregion

        #region Private constants

        private const int IQ_SHORTARRAY_MAX = 84986;
        private const int IQ_8K_50SYMBOL_CARRIER_NUM = 561700;
        private const int IQ_8K_50SYMBOL_INFO_NUM = 62400;
        /// <summary>
        /// Sizes every per-carrier trace buffer in PrepareResources. Times 100 it also sizes the
        /// all-reference and measured vector buffers: 14257 × 100 = 1425700.
        /// </summary>
        public const int MAX_CARRIER_NUM_Tmm = 14257;
        /// <summary>
        /// Times 100 gives the 1267200-element size of both the data reference and data measured
        /// buffers (12672 × 100).
        /// </summary>
        public const int MAX_DATA_NUM_Tmm = 12672;
        /// <summary>
        /// Sizes both channel impulse response buffers, the single-acquisition one and the averaged
        /// one.
        /// </summary>
        public const int MAX_FFT_SIZE_Tmm = 16384;
        #endregion
        #region Private variables

        private System.Collections.Hashtable m_platformDB;
        private IDataDictionary m_data;

        private bool m_AcqCompleted;

        //########################
        //          MAC
        //########################

        //ISDB-Tmm MAC executable
        private ISDBTEvmMac m_macMeas;

        private SetupAssistant m_setupAssistant;

        private BriroDor.InstInterfaces.IMessageService m_messageService;

        // to store result in xml format.
        private ISDBTEvmMeasResultSerializer m_xsb;

        private ISDBTmmConfigSerializer m_TmmConfigSerializer;

        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        /// <summary>
        /// Per-layer, per-segment and per-super-segment buffers come in threes for each of MER,
        /// MagE and PE: an NAvg variant, a plain one and a Pk one. PrepareResources gives all 27 of
        /// them a capacity of 33.
        /// </summary>
        private ArraySegmentEx<float> m_MERvsLayerNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsLayer = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkMERvsLayer = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagEvsLayerNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagEvsLayer = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkMagEvsLayer = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PEvsLayerNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PEvsLayer = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkPEvsLayer = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsSegmentNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsSegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkMERvsSegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagEvsSegmentNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagEvsSegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkMagEvsSegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PEvsSegmentNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PEvsSegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkPEvsSegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsSuperSegNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsSuperSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkMERvsSuperSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagEvsSuperSegNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MagEvsSuperSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkMagEvsSuperSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PEvsSuperSegNAvg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PEvsSuperSeg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PkPEvsSuperSeg = new ArraySegmentEx<float>();

        /// <summary>
        /// PrepareResources reserves 2 × 4000000 = 8000000 floats for this raw IQ buffer and the
        /// same amount for m_DataSegmentV.
        /// </summary>
        private ArraySegmentEx<float> m_IqRawData = new ArraySegmentEx<float>();
        /// <summary>
        /// Reserved at 2 × 834 = 1668 floats, far below the 1425700 of m_AllReferenceV.
        /// </summary>
        private ArraySegmentEx<float> m_ReferenceV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_AllReferenceV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MeasuredV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DataSegmentV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DataRefV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DataMeasV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_EVMvsCarrier = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsCarrier = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_AmpvsFreqV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhasevsFreqV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_GDvsFreqV = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ChannelImpulseResp = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ACBitsCombined = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ACBitsCarrier = new ArraySegmentEx<float>();
        /// <summary>
        /// Current and previous CFR traces, grouped under Trace Compare in PrepareResources. Both
        /// are sized to MAX_CARRIER_NUM_Tmm.
        /// </summary>
        private ArraySegmentEx<float> m_CurrentCFRTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PreviousCFRTrace = new ArraySegmentEx<float>();
        /// <summary>
        /// Each _Avg buffer gets the same capacity as its counterpart without the suffix, so an
        /// averaged trace can hold as many points as a single-acquisition one.
        /// </summary>
        private ArraySegmentEx<float> m_EVMvsCarrier_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_MERvsCarrier_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_AmpvsFreqV_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhasevsFreqV_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_GDvsFreqV_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ChannelImpulseResp_Avg = new ArraySegmentEx<float>();

        #region Meas Result Object
        private SAListParameterArray<float> m_ResultsVectors;
        private SAListParameterArray<float> m_InvalidResults;
        private SAListParameter<float> m_MERvsLayerV;
        private SAListParameter<float> m_PkMERvsLayerV;
        private SAListParameter<float> m_MagEvsLayerV;
        private SAListParameter<float> m_PkMagEvsLayerV;
        private SAListParameter<float> m_PEvsLayerV;
        private SAListParameter<float> m_PkPEvsLayerV;
        private SAListParameter<float> m_MERvsSegmentV;
        private SAListParameter<float> m_PkMERvsSegmentV;
        private SAListParameter<float> m_MagEvsSegmentV;
        private SAListParameter<float> m_PkMagEvsSegmentV;
        private SAListParameter<float> m_PEvsSegmentV;
        private SAListParameter<float> m_PkPEvsSegmentV;
        private SAListParameter<float> m_MERvsSuperSegmentV;
        private SAListParameter<float> m_PkMERvsSuperSegmentV;
        private SAListParameter<float> m_MagEvsSuperSegmentV;
        private SAListParameter<float> m_PkMagEvsSuperSegmentV;
        private SAListParameter<float> m_PEvsSuperSegmentV;
        private SAListParameter<float> m_PkPEvsSuperSegmentV;
        #endregion

        #region Meas Vectors

        private double m_AmpvsFreqMax;
        private int m_AmpvsFreqMaxPos;
        private double m_AmpvsFreqMin;
        private int m_AmpvsFreqMinPos;
        private double m_AmpvsFreqCF;
        #endregion


        #region Preselector
        private PreselectorParamEvents _preselectorEvents;
        #endregion

        #region TriggerParamsEvents
        private TriggerParamEvents _triggerParamEvents;
        #endregion Trigger


        #region diaglog

        /// <summary>
        /// Gets or sets the auto detect progress dialog.
        /// </summary>
        /// <value>The auto detect progress dialog.</value>
        public AutoDetectProgress AutoDetectProgressDialog
        {
            // Write-only property with no getter. The value is reachable only through the backing
            // field m_AutoDetectProgressDialog.
            set
            {
                this.m_AutoDetectProgressDialog = value;
            }
        }

        #endregion

        //recall when Preset
        private bool m_inRecalling;
        private AutoDetectProgress m_AutoDetectProgressDialog;
        #region EventParams
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        #endregion
        #region Center Capture Procedure

        //Center Frequency
        private IFrequencyParameter m_CenterFreq;

        //Center Frequency Step
        private IFrequencyParameter m_centerFreqStep;
        private IBooleanParameter m_centerFreqStepState;

        //Mechanical - Electrical Attenuator Value
        protected IRelativeAmplitudeParameter m_MechAtten;
        protected IBooleanParameter m_ElecAttenOnOff;
        protected IRelativeAmplitudeParameter m_ElecAtten;
        protected IBooleanParameter m_ElecAttBypass;

        protected IEnumParameter m_PreAdjustAtten;
        protected IEnumParameter m_OptAttenMinClip;
        protected IRelativeAmplitudeParameter m_TotalAttenuation;
        protected IBooleanParameter m_ElecAttenAvailable;
        protected AutoAttenuator m_AutoAttenMop;
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio;
        protected IBooleanParameter m_EnforceAutoAtten;
        protected AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower = default;

        protected IDoubleParameter m_AutoCalcElecAtten;
        protected IDoubleParameter m_AutoCalcMechAtten;
        /// <summary>
        /// Starts true. InitializeRefs sets it to false when either the peak-to-mean ratio
        /// parameter or the optimize-range parameter is not found. IsAutoAttenEquipped reports this
        /// value.
        /// </summary>
        private bool m_IsAutoAtten = true;

        //External Preamp Gain
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IEnumParameter m_extGainValueSelection;

        //PreselectorAdjust
        private IFrequencyParameter m_PreselAdjust;

        //External Reference Parameter
        protected IEnumParameter m_refOscSrc;
        protected IFrequencyParameter m_refFreq;

        //Data Source
        private IEnumParameter m_dataSource;

        //Acquisition Completion State
        private IBooleanParameter m_isCaptureBufferValid;

        #endregion

        #region Graph

        #region Measurement Result Displayed on Graph

        #region Vectors
        private IEnumParameter m_radioBW;
        private IIntParameter m_LASegCount;
        private IEnumParameter m_dispType;
        private IIntParameter m_superSegIndex;
        private IEnumParameter m_layerType;
        private IIntParameter m_segIndex;
        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNum;
        private IDoubleParameter m_apertureForGD;

        private IBooleanParameter m_NormalizeState;
        private IBooleanParameter m_RefTraceExistFlag;
        #endregion
        #endregion

        #region TMCC bits
        /// <summary>
        /// A plain float array, so ReleaseResources sets it to null. PrepareResources allocates it
        /// again with 204 entries, one more than the 203 of m_ACBitsCombined.
        /// </summary>
        private float[] m_TMCCbitsRemote;
        private SAListParameter<float> m_TMCCOriginalBitsRemote;
        #endregion

        #region AutoAttenuator
        private AutoAttenuator m_AutoAtten;
        #endregion

        #region MAC
        #region MAC voltage.
        private IMacSyncEngine m_CommonIqAcq;
        #endregion MAC voltage.
        #endregion MAC

        #region Marker

        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Gets the marker data handler.
        /// </summary>
        /// <value>The marker data handler.</value>
        public MarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }
        #endregion

        #region ADC Dither Detect
        private IBooleanParameter m_IfGainAutoMan;
        private IBooleanParameter m_IfGainOnOff;
        private IBooleanParameter m_adcDitherState;
        #endregion
        #endregion private variables
        #region const

        /// <summary>
        /// Gets a value indicating whether [auto atten equiped].
        /// </summary>
        /// <value><c>true</c> if [auto atten equiped]; otherwise, <c>false</c>.</value>
        public bool IsAutoAttenEquipped
        {
            get
            {
                // Reads true until InitializeRefs has run. The constructor calls InitializeRefs,
                // so after construction this reflects whether the auto-attenuation parameters were
                // found.
                return m_IsAutoAtten;
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Override of <see cref="MeasurementBase.PrepareResources"/> to add some Init procedure of this measurement.
        /// </summary>
        public override void PrepareResources()
        {
            // The base preparation runs before any local setup. ReleaseResources uses the reverse
            // order and calls its base last.
            base.PrepareResources();
            // m_macMeas can be null, for example after Dispose has cleared it, so enabling the MAC
            // is guarded.
            if ( m_macMeas != null )
            {
                m_macMeas.Enabled = true;
            }

            // Both sizes are doubled below. This gives 8000000 floats for the raw IQ and data
            // segment buffers and 1668 for the reference vector.
            int SIZE1 = 4000000;
            int SIZE2 = 834;
            // Each buffer is reserved at its largest size and then immediately resized to 0. Every
            // ArraySegmentEx buffer in this method follows the same pattern.
            AllocSegment(m_IqRawData, 2 * SIZE1);
            m_IqRawData.Resize(0);

            AllocSegment(m_ReferenceV, 2 * SIZE2);
            m_ReferenceV.Resize(0);

            // 1425700 is 100 × MAX_CARRIER_NUM_Tmm (14257). m_MeasuredV below is reserved at the
            // same size.
            AllocSegment(m_AllReferenceV, 1425700);
            m_AllReferenceV.Resize(0);

            // 1267200 is 100 × MAX_DATA_NUM_Tmm (12672). m_DataMeasV below is reserved at the same
            // size.
            AllocSegment(m_DataRefV, 1267200);
            m_DataRefV.Resize(0);

            AllocSegment(m_MeasuredV, 1425700);
            m_MeasuredV.Resize(0);

            AllocSegment(m_DataMeasV, 1267200);
            m_DataMeasV.Resize(0);

            AllocSegment(m_DataSegmentV, 2 * SIZE1);
            m_DataSegmentV.Resize(0);

            AllocSegment(m_EVMvsCarrier, MAX_CARRIER_NUM_Tmm);
            m_EVMvsCarrier.Resize(0);

            AllocSegment(m_MERvsCarrier, MAX_CARRIER_NUM_Tmm);
            m_MERvsCarrier.Resize(0);

            AllocSegment(m_AmpvsFreqV, MAX_CARRIER_NUM_Tmm);
            m_AmpvsFreqV.Resize(0);

            AllocSegment(m_PhasevsFreqV, MAX_CARRIER_NUM_Tmm);
            m_PhasevsFreqV.Resize(0);

            AllocSegment(m_GDvsFreqV, MAX_CARRIER_NUM_Tmm);
            m_GDvsFreqV.Resize(0);

            AllocSegment(m_ChannelImpulseResp, MAX_FFT_SIZE_Tmm);
            m_ChannelImpulseResp.Resize(0);

            // Reserves 203 combined AC bit values. The per-carrier buffer that follows is 8 times
            // that size: 8 × 203 = 1624.
            AllocSegment(m_ACBitsCombined, 203);
            m_ACBitsCombined.Resize(0);

            AllocSegment(m_ACBitsCarrier, 1624);
            m_ACBitsCarrier.Resize(0);

            // A new array is created on each prepare because ReleaseResources sets every array
            // field to null. Without this line the field would stay null after a release.
            m_TMCCbitsRemote = new float[204];

            //average data

            AllocSegment(m_EVMvsCarrier_Avg, MAX_CARRIER_NUM_Tmm);
            m_EVMvsCarrier_Avg.Resize(0);

            AllocSegment(m_MERvsCarrier_Avg, MAX_CARRIER_NUM_Tmm);
            m_MERvsCarrier_Avg.Resize(0);

            AllocSegment(m_AmpvsFreqV_Avg, MAX_CARRIER_NUM_Tmm);
            m_AmpvsFreqV_Avg.Resize(0);

            AllocSegment(m_PhasevsFreqV_Avg, MAX_CARRIER_NUM_Tmm);
            m_PhasevsFreqV_Avg.Resize(0);

            AllocSegment(m_GDvsFreqV_Avg, MAX_CARRIER_NUM_Tmm);
            m_GDvsFreqV_Avg.Resize(0);

            AllocSegment(m_ChannelImpulseResp_Avg, MAX_FFT_SIZE_Tmm);
            m_ChannelImpulseResp_Avg.Resize(0);

            //----Trace Compare ----

            AllocSegment(m_CurrentCFRTrace, MAX_CARRIER_NUM_Tmm);
            m_CurrentCFRTrace.Resize(0);

            AllocSegment(m_PreviousCFRTrace, MAX_CARRIER_NUM_Tmm);
            m_PreviousCFRTrace.Resize(0);





            // All 27 layer, segment and super-segment buffers below get the same capacity of 33.
            AllocSegment(m_MERvsLayerNAvg, 33);
            m_MERvsLayerNAvg.Resize(0);

            AllocSegment(m_MERvsLayer, 33);
            m_MERvsLayer.Resize(0);

            AllocSegment(m_PkMERvsLayer, 33);
            m_PkMERvsLayer.Resize(0);

            AllocSegment(m_MagEvsLayerNAvg, 33);
            m_MagEvsLayerNAvg.Resize(0);

            AllocSegment(m_MagEvsLayer, 33);
            m_MagEvsLayer.Resize(0);

            AllocSegment(m_PkMagEvsLayer, 33);
            m_PkMagEvsLayer.Resize(0);


            AllocSegment(m_PEvsLayerNAvg, 33);
            m_PEvsLayerNAvg.Resize(0);

            AllocSegment(m_PEvsLayer, 33);
            m_PEvsLayer.Resize(0);

            AllocSegment(m_PkPEvsLayer, 33);
            m_PkPEvsLayer.Resize(0);


            AllocSegment(m_MERvsSegmentNAvg, 33);
            m_MERvsSegmentNAvg.Resize(0);

            AllocSegment(m_MERvsSegment, 33);
            m_MERvsSegment.Resize(0);

            AllocSegment(m_PkMERvsSegment, 33);
            m_PkMERvsSegment.Resize(0);


            AllocSegment(m_MagEvsSegmentNAvg, 33);
            m_MagEvsSegmentNAvg.Resize(0);

            AllocSegment(m_MagEvsSegment, 33);
            m_MagEvsSegment.Resize(0);

            AllocSegment(m_PkMagEvsSegment, 33);
            m_PkMagEvsSegment.Resize(0);


            AllocSegment(m_PEvsSegmentNAvg, 33);
            m_PEvsSegmentNAvg.Resize(0);

            AllocSegment(m_PEvsSegment, 33);
            m_PEvsSegment.Resize(0);

            AllocSegment(m_PkPEvsSegment, 33);
            m_PkPEvsSegment.Resize(0);



            AllocSegment(m_MERvsSuperSegNAvg, 33);
            m_MERvsSuperSegNAvg.Resize(0);

            AllocSegment(m_MERvsSuperSeg, 33);
            m_MERvsSuperSeg.Resize(0);

            AllocSegment(m_PkMERvsSuperSeg, 33);
            m_PkMERvsSuperSeg.Resize(0);


            AllocSegment(m_MagEvsSuperSegNAvg, 33);
            m_MagEvsSuperSegNAvg.Resize(0);

            AllocSegment(m_MagEvsSuperSeg, 33);
            m_MagEvsSuperSeg.Resize(0);

            AllocSegment(m_PkMagEvsSuperSeg, 33);
            m_PkMagEvsSuperSeg.Resize(0);


            AllocSegment(m_PEvsSuperSegNAvg, 33);
            m_PEvsSuperSegNAvg.Resize(0);

            AllocSegment(m_PEvsSuperSeg, 33);
            m_PEvsSuperSeg.Resize(0);

            AllocSegment(m_PkPEvsSuperSeg, 33);
            m_PkPEvsSuperSeg.Resize(0);

            // Runs after all buffers are reserved. Trigger-level step providers are bound to the
            // display scale per division first. Then the BBIQ range-auto setting is saved to a
            // shadow that ReleaseResources restores.
            BindTriggerLevelsToScalePerDiv();
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);

            // The trigger event helper is prepared last, after the buffers and the scale bindings.
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Override of <see cref="MeasurementBase.ReleaseResources"/> to add some release procedure of this measurement.
        /// </summary>
        public override void ReleaseResources()
        {
            // The MAC is disabled before any array field is cleared.
            if ( m_macMeas != null )
            {
                m_macMeas.Enabled = false;
            }

            // Reflection on the runtime type returns its public and non-public instance fields.
            // Private fields declared in base classes are not included in that set.
            FieldInfo[] fields = this.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
            foreach ( FieldInfo f in fields )
            {
                // IsSubclassOf(typeof(Array)) is true for every array type such as float[]. So
                // m_TMCCbitsRemote, readFetchScalarArray and the float[] _tmp fields become null.
                // ArraySegmentEx buffers are not arrays and are skipped.
                if ( f.FieldType.IsSubclassOf( typeof( Array ) ) )
                {
                    f.SetValue( this, null );
                }
            }

            // Undoes the SaveRangeAutoShadow call made in PrepareResources, and does so before the
            // base release runs.
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
            base.ReleaseResources();
        }



        #region Refer
        /// <summary>
        /// Prepares the refs.
        /// </summary>
        private void InitializeRefs()
        {
            // SafeGet can return null, as the checks below expect. A missing peak-to-mean ratio or
            // optimize-range parameter turns auto attenuation off, while a missing pre-adjust
            // parameter does not.
            m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            if (m_PeakToMeanRatio == null || m_OptAttenMinClip == null)
            {
                m_IsAutoAtten = false;
            }
            // These references are not null-checked here, so later users of them must handle a
            // missing parameter.
            m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");
            m_isCaptureBufferValid = DataDictionary.SafeGet<IBooleanParameter>("IsCaptureBufferValid");

            GetReferenceOfExtGains();
        }


        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// Initializes this measurement.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Sets the same text that the constructor assigns to DisplayName.
            _viewAdapter.InitializeDisplayTitle( "Mod Accuracy" );
        }

        protected void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Mag Trigger Level", "YScalePerDivisionMag", true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag", true);
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ISDBTEvmMeasurement"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="measConfig">The meas config.</param>
        public ISDBTEvmMeasurement( string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig )
            : base( name, parent, measConfig )
        {
            ScpiName = "EVM";
            DisplayName = "Mod Accuracy";

            HelpContext = 40300;

            // Initialize runs before InitializeComponent and before any service lookup, which also
            // sets the display title early.
            Initialize();

            IPhysicsRequestFactories factories = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            InitializeComponent();

            // Averaging is configured after InitializeComponent. The count ranges from 1 to 10000
            // with a default of 10, an RPG step of 1 and a StepProvider step of 10.
            this._averageNumber.MaxValue = 10000;
            this._averageNumber.MinValue = 1;
            this._averageNumber.DefaultValue = 10;
            this._averageNumber.RpgProvider = new ConstantStepProvider( 1);
            this._averageNumber.StepProvider = new ConstantStepProvider( 10);

            // The counter's ceiling copies the average number's maximum of 10000. The maximum must
            // therefore be set before this line for the copy to match.
            this._averageCounter.MaxValue = this._averageNumber.MaxValue;

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // m_JustDidAcq is typed as object, so this stores a boxed false.
            m_JustDidAcq = false;

            GetAppDatabase();

            // The build steps run in this fixed order. InitializeRefs comes after
            // CreateDataObjects, so its dictionary lookups happen only after the data objects have
            // been created.
            ConnectWithScpiAndSaveRecall();
            CreateDataObjects();
            InitializeRefs();
            InitializeDataObjectHandlers();
            InitDependencyResolver();
            _dirtyMarker.Value = true;
            CreateMeasReadFetch();
            ConstructMeasResult();
            CreateChanTableSerializer();
            CreateSerializerForCaptureBuffer();
            CreateSerializerForTmmDemodSettings();
        }

        #endregion

        #region Disposes
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( m_macMeas != null )       // Error check for ISDB-Tmm MAC
                {
                    // The completion handler is detached before Dispose, so the disposed MAC no
                    // longer holds a delegate to OnMacCompleted.
                    m_macMeas.Completed -= new EventHandler( OnMacCompleted );
                    m_macMeas.Dispose();
                }
                if ( m_CommonIqAcq != null )
                {
                    m_CommonIqAcq.Dispose();
                }
            }

            // Both references are cleared even when disposing is false. After that, the null
            // guards in PrepareResources and ReleaseResources skip the MAC.
            m_macMeas = null;
            m_CommonIqAcq = null;

            base.Dispose( disposing );
        }

        #endregion

        /// <summary>
        /// Created together with the instance and handed out through SyncRoot.
        /// </summary>
        private object m_lock = new object();

        #endregion
        #endregion



        /// <summary>
        /// Typed as object, so it holds a boxed bool. The constructor sets it to false a second
        /// time.
        /// </summary>
        object m_JustDidAcq = false;

        /// <summary>
        /// An array field, so ReleaseResources sets it to null together with the float[] _tmp
        /// fields below.
        /// </summary>
        float[] readFetchScalarArray;

        /// <summary>
        /// Scalar working values declared in pairs, each with an Avg counterpart. Because they are
        /// doubles, the array clearing in ReleaseResources leaves them untouched.
        /// </summary>
        double MERvsData_tmp; double MERvsDataAvg_tmp;
        double MERvsPilot_tmp; double MERvsPilotAvg_tmp;
        double MERvsTMCC_tmp; double MERvsTMCCAvg_tmp;
        double MERvsAC1_tmp; double MERvsAC1Avg_tmp;
        double MERvsAC2_tmp; double MERvsAC2Avg_tmp;

        /// <summary>
        /// Super-segment, segment and layer working arrays. ReleaseResources sets all of them to
        /// null, so each must be assigned again before use after a release.
        /// </summary>
        float[] MERvsSuperSeg_tmp; float[] MERvsSuperSegAvg_tmp;
        float[] MagEvsSuperSegAvg_tmp;
        float[] PEvsSuperSegAvg_tmp;

        float[] MERvsSegment_tmp; float[] MERvsSegmentAvg_tmp;
        float[] MagEvsSegmentAvg_tmp;
        float[] PEvsSegmentAvg_tmp;

        float[] MERvsLayer_tmp; float[] MERvsLayerAvg_tmp;
        float[] MagEvsLayerAvg_tmp;
        float[] PEvsLayerAvg_tmp;

        double AIDB_tmp; double AIdBAvg_tmp;

        double EVMAvg_tmp; double FreqErrAvg_tmp; double ClockErrAvg_tmp; double MagErrAvg_tmp; double PhaseErrAvg_tmp; double DataMagEAvg_tmp; double DataPhaseEAvg_tmp; double QEAvg_tmp;

        /// <summary>
        /// i is an instance field rather than a local, so every method that uses it shares the same
        /// value.
        /// </summary>
        double powerSum;
        double powerSumAvg; int i;
    }
}
