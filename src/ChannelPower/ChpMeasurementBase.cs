/*
 * Builds the settings, SCPI bindings, save/recall rules, dependency rules and event handlers that
 * measurements producing channel power, PSD, occupied bandwidth, total power, frequency error and
 * x-dB bandwidth results have in common. Radio-standard presets, MAC wiring and read/fetch data
 * are left to subclasses. The constructor fixes the MeasMode and caches two RBW noise-bandwidth
 * tables from the platform database. Initialize then runs the state factories, the
 * ConnectWithScpiAndSaveRecall* builders, base initialization, mode binding, Y-unit mapping and
 * finally event subscriptions in a fixed order, and InitDependencyResolver registers coupling
 * rules over the fields those steps assigned. Many branches depend on MeasMode, and many parameter
 * events end in AbortAndRestart.
 */
namespace BriroDor.Measurements.ChannelPower
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Serialize;
    using BriroDor.SmiTools;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.SAPhysics;
    using Agilent.TMFramework.InstrumentIO;
    using Agilent.Vsa.Trace.Interop;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using Xsa.Measurement.Core;

    /// <summary>
    /// Subclasses must implement ConstructRelationWithMac and may override the virtual builders,
    /// preset hooks and the CenterFrequency and Span lookups. Initialize calls the virtual builders
    /// itself, so an override runs at that builder's fixed position in the sequence.
    /// </summary>
    public abstract class ChpMeasurementBase : MeasurementBase
    {
        public const double SPAN_MIN_VALUE = 100.0;
        /// <summary>
        /// GetNbwRatioFromTable returns this whenever a swept-mode RBW has no exact key in the
        /// selected table. For example, an RBW the table lacks gives 1.06.
        /// </summary>
        public const double NoiseBW_Factor_Default = 1.06;
        /// <summary>
        /// Noise-bandwidth ratio for an FFT sweep with any RBW shape other than flattop.
        /// </summary>
        public const double FFT_NormFactor_Guassian = 1.0559;
        /// <summary>
        /// Noise-bandwidth ratio for an FFT sweep with a flattop RBW shape.
        /// </summary>
        public const double FFT_NormFactor_Flattop = 1.013;
        /// <summary>
        /// Marker count of the marker factory, the marker handler and the peak-search SCPI header.
        /// </summary>
        public const int TOTAL_MARKER_NUM = 12;
        /// <summary>
        /// The constructor reads this from the DataDictionary entry PlatformDatabase. Its two RBW
        /// noise-bandwidth tables are pulled out once and cached in the two fields below.
        /// </summary>
        protected Hashtable m_platformDB;
        /// <summary>
        /// Maps an RBW value, stored as a key, to the noise-bandwidth ratio used for non-flattop
        /// shapes in swept acquisition. A lookup succeeds only on an exact key match.
        /// </summary>
        protected Hashtable m_gaussianNoiseBwTable;
        /// <summary>
        /// Same shape as the Gaussian table, but GetNoiseBwRatio uses it when the RBW shape is
        /// Flattop and the acquisition is swept.
        /// </summary>
        protected Hashtable m_flattopNoiseBwTable;
        protected IEnumParameter<BriroDor.Types.RadioDevice> m_radioDevice;
        /// <summary>
        /// Created by a field initializer, so it exists before the base constructor and the
        /// constructor body run. Nearly every mode-dependent branch in this class reads its Value
        /// cast to MeasMode.
        /// </summary>
        protected IEnumParameter m_measMode = new EnumParameter<MeasMode>(true);
        /// <summary>
        /// BindModeSetupDataObjectsForEachMode chooses this per mode and leaves it null for modes
        /// without a radio-standard parameter. OnPresetted and the handler wiring both check it for
        /// null before use.
        /// </summary>
        protected IEnumParameter m_radioStandard;
        /// <summary>
        /// Set only in WiMAXOFDMA mode, like the WiBro profile below. It is null in every other
        /// mode, and then no handlers are attached to it.
        /// </summary>
        protected IEnumParameter m_presetProfileWimaxOfdmaIeee802_16e2005;
        protected IEnumParameter m_presetProfileWimaxOfdmaWibro;
        protected IEnumParameter m_rfSignalInput;
        protected IEnumParameter m_inputCoupling;
        protected IRelativeAmplitudeParameter m_extGainPreamp;
        protected IRelativeAmplitudeParameter m_extGainMS;
        protected IRelativeAmplitudeParameter m_extGainBTS;
        protected IEnumParameter m_extGainValueSelection;
        protected IEnumParameter m_refOscSrc;
        protected IFrequencyParameter m_refFreq;
        protected ParamGroupDiagAcq m_DiagAcqParamGroup;
        protected AutoResetEvent m_MacResetEvent = new AutoResetEvent(false);
        protected bool m_isRestarted;
        /// <summary>
        /// A private per-instance lock object, exposed through SyncRoot and distinct from
        /// m_stateLock.
        /// </summary>
        protected object m_lockValue = new object();
        /// <summary>
        /// Holds the process-wide DataObject.SyncRoot. InitDependencyResolver assigns the same
        /// object to DependencyResolver.StateLock, so locking StateLock uses the same object the
        /// resolver holds.
        /// </summary>
        protected object m_stateLock = DataObject.SyncRoot;
        protected IBooleanParameter m_passFailStatus;
        protected IBooleanParameter m_isDataReady;
        /// <summary>
        /// The result parameters from here through m_xDBBandwidthResult allow NaN and default to
        /// it, so they read NaN until a result is written. See ConnectWithScpiAndSaveRecall for
        /// their formats.
        /// </summary>
        protected IAmplitudeParameter m_chpResult;
        protected IAmplitudeParameter m_psdResult;
        protected IFrequencyParameter m_obwResult;
        protected IAmplitudeParameter m_totalPowerResult;
        protected IFrequencyParameter m_freqErrorResult;
        protected IFrequencyParameter m_xDBBandwidthResult;
        /// <summary>
        /// Defaults to -999.0 rather than NaN, with a % suffix and two decimals.
        /// </summary>
        protected IDoubleParameter m_centerOfOBWRange;
        protected IBooleanParameter m_CenterFreqStepAutoMan;
        protected ImmediateAction m_FullSpan;
        protected ImmediateAction m_LastSpan;
        protected IAmplitudeUnitParameter m_YAmplitudeUnit;
        protected IAmplitudeParameter m_YRefValue;
        protected IRelativeAmplitudeParameter m_YScalePerDiv;
        protected IBooleanParameter m_InternalPreampOnOff;
        protected IEnumParameter m_InternalPreampBand;
        protected IEnumParameter m_YRefPosition;
        protected IBooleanParameter m_AutoScalingOnOff;
        /// <summary>
        /// Hidden flag keyed m_needScaleChage. Together with m_tempYRefVal and m_tempYScaleDiv it
        /// is handed to AutoScaleRequireValueChangeDepInfo.
        /// </summary>
        protected IBooleanParameter m_needScaleChage;
        protected IDoubleParameter m_tempYRefVal;
        protected IDoubleParameter m_tempYScaleDiv;
        protected IFrequencyParameter m_preselAdjust;
        protected IRelativeAmplitudeParameter m_MechAtten;
        protected IBooleanParameter m_ElecAttenOnOff;
        protected IRelativeAmplitudeParameter m_ElecAtten;
        protected IBooleanParameter m_ElecAttBypass;
        protected IEnumParameter m_PreAdjustAtten;
        protected IEnumParameter m_OptAttenMinClip;
        protected IRelativeAmplitudeParameter m_TotalAttenuation;
        protected IBooleanParameter m_ElecAttenAvailable;
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio;
        protected IBooleanParameter m_EnforceAutoAtten;
        protected AutoAttenuator m_AutoAttenMop;
        protected IDoubleParameter m_AutoCalcElecAtten;
        protected IDoubleParameter m_AutoCalcMechAtten;
        protected AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;
        protected bool m_IsAutoAtten;
        protected IDoubleParameter m_FeGain;
        protected IEnumParameter m_FeGainMode;
        protected AutoFeGain m_AutoFeGainMop;
        protected AutoFeGain.AutoRangeResults m_AutoRangeResults;
        protected IBooleanParameter m_MPAdapterPreamp;
        protected AutoPowerRanging m_AutoPowerRangingMop;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;
        protected IEnumParameter m_DetectorType;
        protected IBooleanParameter m_DetectorTypeAutoMan;
        protected IEnumParameter m_TraceType;
        protected IFrequencyParameter m_ResBW;
        protected IBooleanParameter m_ResBWAutoMan;
        protected IFrequencyParameter m_videoBw;
        protected IBooleanParameter m_videoBwAutoMan;
        protected IEnumParameter m_IFFilterType;
        protected IBooleanParameter m_IfGainOnOff;
        protected IBooleanParameter m_IfGainAutoMan;
        protected ITimeParameter m_SweepTime;
        protected IBooleanParameter m_SweepTimeAutoMan;
        protected IEnumParameter m_SweepTimeRule;
        protected ImmediateAction m_Pause;
        protected IIntParameter m_SweepPoints;
        protected IEnumParameter m_SweepTypeUI;
        /// <summary>
        /// CreateMarkerDataHandler creates this during ConnectWithScpiAndSaveRecallMarker, which
        /// also registers it as the ICommonMarkerDataHandler. The peak-search and all-off actions
        /// call directly into it.
        /// </summary>
        protected ChpMarkerDataHandler m_markerHandler;
        protected ImmediateAction m_MarkerAllOff;
        protected ImmediateAction m_MarkerPeakSearch;
        /// <summary>
        /// Maps group name to DataGroup, filled by AddGroupsToTable through reflection. Initialize
        /// passes each entry to DataCollector.Collect. When two groups share a Name, only the last
        /// one stored remains.
        /// </summary>
        private Hashtable m_paramGroups = new Hashtable();
        protected IFrequencyParameter m_IntegBW;
        protected IBooleanParameter m_RRCFilterOnOff;
        protected IFrequencyParameter m_RRCFilterBW;
        protected IDoubleParameter m_RRCFilterAlpha;
        protected IBooleanParameter m_BarGraphOnOff;
        protected IEnumParameter<PowerSpectralDensityUnit> m_PsdUnit;
        protected IBooleanParameter m_PowerLimitState;
        protected IAmplitudeParameter m_PowerLimit;
        protected IBooleanParameter m_PSDLimitState;
        protected IDoubleParameter m_PSDLimit;
        protected IBooleanParameter m_PSDLimitFail;
        protected IBooleanParameter m_PowerLimitFail;
        protected IBooleanParameter m_MaxHoldOnOff;
        protected IDoubleParameter m_OBWPercentPwr;
        protected IRelativeAmplitudeParameter m_xDB;
        protected IFrequencyParameter m_OBWLimit;
        protected IBooleanParameter m_activatePassFail;
        protected IBooleanParameter m_blackPassFail;
        /// <summary>
        /// Created in InitDependencyResolver rather than in the ConnectWithScpi builders, with
        /// default 0x6a. It is then handed to ChpRbwDepInfo together with span, RBW and RBW auto.
        /// </summary>
        protected IIntParameter m_SpanRbwRatio;
        /// <summary>
        /// Also created in InitDependencyResolver, with default 10.0, and handed to VbwDepInfo
        /// alongside the RBW and VBW auto parameters.
        /// </summary>
        protected IDoubleParameter m_VbwRbwRatio;
        /// <summary>
        /// CreateStateFactories creates this and the trigger event helper below. The ESC helper is
        /// created only in SAMS mode, so it stays null in other modes.
        /// </summary>
        protected PreselectorParamEvents _preselectorEvents;
        protected TriggerParamEvents _triggerParamEvents;
        protected EscMeasLocalParamEvents _escMeasLocalParamEvents;

        /// <summary>
        /// The body runs in this order: InitializeComponent strips SCPI and save/recall from the
        /// averaging parameters, the mode parameter gets its key, restart type and SAMS default and
        /// is then overwritten with measMode, and last the two noise-bandwidth tables are fetched.
        /// </summary>
        protected ChpMeasurementBase(string name, IApplication parent, IMeasConfig measConfig, MeasMode measMode) : base(name, parent, measConfig)
        {
            // Runs before anything else, so the averaging and set-point parameters start with no
            // SCPI nodes and Ignored save/recall. ConnectWithScpiAndSaveRecall later binds SCPI
            // nodes to the averaging parameters again.
            this.InitializeComponent();
            ((ISetting) this.m_measMode).Key = "MeasMode";
            ((ISetting) this.m_measMode).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_measMode).DefaultValue = MeasMode.SAMS;
            ((IDataObject) this.m_measMode).Value = ((IDataObject) this.m_measMode).DefaultValue;
            ((IDataObject) this.m_measMode).Value = measMode;
            // This is a cast of a dictionary lookup. If PlatformDatabase is missing, this gives
            // null and the next line throws. Both table keys must also be present, because
            // GetNbwRatioFromTable calls Contains on whichever table it receives.
            this.m_platformDB = (Hashtable) base.DataDictionary["PlatformDatabase"];
            this.m_gaussianNoiseBwTable = (Hashtable) this.m_platformDB["RbwGaussianNoiseBwFactor"];
            this.m_flattopNoiseBwTable = (Hashtable) this.m_platformDB["RbwFlattopNoiseBwRatio"];
        }

        /// <summary>
        /// Empty hook that BindModeSetupDataObjectsForEachMode attaches to the radio-standard and
        /// WiMAX preset-profile parameters. Subclasses override it to react when those parameters
        /// change or are touched.
        /// </summary>
        public virtual void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Abstract, so every concrete subclass must implement it. Nothing in this class calls it.
        /// </summary>
        public abstract void ConstructRelationWithMac(string appName);
        /// <summary>
        /// Registers the gate state, source, delay, optional length and holdoff dependency infos.
        /// InitDependencyResolver calls this right after SweepTimeDepInfo is registered and before
        /// the remaining gate infos are added.
        /// </summary>
        protected virtual void AddGateHoldOffDependencyInfo()
        {
            // The holdoff info receives its superiors as type-name strings built with
            // typeof(...).Name. Renaming any of these types therefore updates the strings along
            // with it.
            string[] gateHoldoffSuperiors = new string[] { 
                typeof(SpanDepInfo).Name, typeof(CenterFreqDepInfo).Name, typeof(SweepPointsDepInfo).Name, typeof(SweepTimeDepInfo).Name, typeof(DetectorDepInfo).Name, typeof(VbwDepInfo).Name, typeof(ChpIfFilterTypeDepInfo).Name, typeof(RbwDepInfo).Name, typeof(GateMethodDepInfo).Name, typeof(GateControlDepInfo).Name, 
                typeof(GateDelayDepInfo).Name, typeof(GateLengthDepInfo).Name, typeof(GateHoldoffAutoDepInfo).Name, typeof(PhaseNoiseOptDepInfo).Name
             };
            this._dependencyResolver.Add(new GateStateDepInfo(base.DataDictionary));
            this._dependencyResolver.Add(new GateSourceDepInfo(base.DataDictionary));
            this._dependencyResolver.Add(new GateDelayDepInfo(base.DataDictionary));
            // Only CDMA1XEVDO mode skips the gate-length info; every other mode registers it.
            if (((MeasMode) this.m_measMode.Value) != MeasMode.CDMA1XEVDO)
            {
                this._dependencyResolver.Add(new GateLengthDepInfo(base.DataDictionary));
            }
            this._dependencyResolver.Add(new GateHoldoffDepInfo(base.DataDictionary, gateHoldoffSuperiors));
        }

        /// <summary>
        /// Scans the runtime type's non-public instance fields by reflection. Per Type.GetFields,
        /// that set includes fields declared on the runtime type plus inherited protected or
        /// internal fields, but not private fields of base classes. Only strict DataGroup
        /// subclasses qualify, because IsSubclassOf is false for DataGroup itself. Each matching
        /// field must already be assigned, since its Name is read. The table only has an effect if
        /// this runs before Initialize's collection loop.
        /// </summary>
        protected void AddGroupsToTable()
        {
            Type measType = base.GetType();
            FieldInfo[] fields = measType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            Type dataGroupType = typeof(DataGroup);
            foreach (FieldInfo field in fields)
            {
                Type fieldType = field.FieldType;
                if (fieldType.IsSubclassOf(dataGroupType))
                {
                    DataGroup group = (DataGroup) field.GetValue(this);
                    // Keyed by group name. If two fields hold groups with the same Name, only the
                    // one found later survives.
                    this.m_paramGroups[group.Name] = group;
                }
            }
        }

        /// <summary>
        /// Registers IsBandZeroDepInfo and IsHyraxBandDepInfo on the current Span parameter; the
        /// second also lists RFInputPortDepInfo among its superiors. InitDependencyResolver calls
        /// this just before it adds CenterFreqDepInfo.
        /// </summary>
        protected virtual void AddPreselectorDepInfo()
        {
            base.DependencyResolver.Add(new IsBandZeroDepInfo(base.DataDictionary, this.Span, new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo) }));
            base.DependencyResolver.Add(new IsHyraxBandDepInfo(base.DataDictionary, this.Span, new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(RFInputPortDepInfo) }));
        }

        /// <summary>
        /// Delegates trigger dependency registration to TriggerDepFactory with the flags true,
        /// false, true, true. Subclasses override this to change which trigger infos are added.
        /// </summary>
        protected virtual void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(this._dependencyResolver, base.DataDictionary, true, false, true, true);
        }

        /// <summary>
        /// Picks the radio-standard parameter from the DataDictionary by mode, plus the two
        /// preset-profile parameters in WiMAX, then hooks RadioStandard_ValueChanged to them. For
        /// example, in WLAN mode m_radioStandard becomes WLANRadioStd, both profile fields are
        /// null, and only that one parameter is hooked for ValueChanged and DataTouched. Modes not
        /// listed leave all three fields null and attach nothing.
        /// </summary>
        protected virtual void BindModeSetupDataObjectsForEachMode()
        {
            switch (((MeasMode) this.m_measMode.Value))
            {
                case MeasMode.SAMS:
                    // SAMS mode also hooks the ExtMixBand parameter on both change and touch, so a
                    // band selection can preset the span through
                    // ChpMeasurementBase_ExtMixBandValueChanged.
                    this.m_radioStandard = base.DataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.RadioStandard);
                    this.m_presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    this.m_presetProfileWimaxOfdmaWibro = null;
                    ((IDataObject) base.DataDictionary.SafeGet<IEnumParameter>("ExtMixBand")).ValueChanged += new EventHandler(this.ChpMeasurementBase_ExtMixBandValueChanged);
                    ((IDataObject) base.DataDictionary.SafeGet<IEnumParameter>("ExtMixBand")).DataTouched += new EventHandler(this.ChpMeasurementBase_ExtMixBandValueChanged);
                    break;

                case MeasMode.WiMAXOFDMA:
                    this.m_radioStandard = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaRadioStd");
                    this.m_presetProfileWimaxOfdmaIeee802_16e2005 = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefY05");
                    this.m_presetProfileWimaxOfdmaWibro = base.DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefWiBro");
                    break;

                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    // Both LTE-Advanced modes and NR5G share the single
                    // ModeLTEPresetToStandardState parameter as their radio standard.
                    this.m_radioStandard = base.DataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
                    this.m_presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    this.m_presetProfileWimaxOfdmaWibro = null;
                    break;

                case MeasMode.WLAN:
                    this.m_radioStandard = base.DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
                    this.m_presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    this.m_presetProfileWimaxOfdmaWibro = null;
                    break;

                default:
                    this.m_radioStandard = null;
                    this.m_presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    this.m_presetProfileWimaxOfdmaWibro = null;
                    break;
            }
            EventHandler radioStandardHandler = new EventHandler(this.RadioStandard_ValueChanged);
            if (this.m_radioStandard != null)
            {
                ((IDataObject) this.m_radioStandard).ValueChanged += radioStandardHandler;
                // In WiMAXOFDMA the radio standard is hooked for ValueChanged only. The two WiMAX
                // profile parameters below carry both ValueChanged and DataTouched.
                if (((MeasMode) this.m_measMode.Value) != MeasMode.WiMAXOFDMA)
                {
                    ((IDataObject) this.m_radioStandard).DataTouched += radioStandardHandler;
                }
            }
            if (this.m_presetProfileWimaxOfdmaIeee802_16e2005 != null)
            {
                ((IDataObject) this.m_presetProfileWimaxOfdmaIeee802_16e2005).ValueChanged += radioStandardHandler;
                ((IDataObject) this.m_presetProfileWimaxOfdmaIeee802_16e2005).DataTouched += radioStandardHandler;
            }
            if (this.m_presetProfileWimaxOfdmaWibro != null)
            {
                ((IDataObject) this.m_presetProfileWimaxOfdmaWibro).ValueChanged += radioStandardHandler;
                ((IDataObject) this.m_presetProfileWimaxOfdmaWibro).DataTouched += radioStandardHandler;
            }
        }

        /// <summary>
        /// Presets the Span parameter when the external-mixer band changes or is touched, but only
        /// when no state recall is in progress and Input Port is ExternalMixerIf. During a recall
        /// the recalled span is kept.
        /// </summary>
        private void ChpMeasurementBase_ExtMixBandValueChanged(object sender, EventArgs e)
        {
            IEnumParameter sourcePort = DataDictionary.SafeGet<IEnumParameter>("Input Port");
            if (!this.ParentApplication.IsStateRecalling && ((SignalInput) sourcePort.Value).Equals(SignalInput.ExternalMixerIf))
            {
                IFrequencyParameter spanPara = DataDictionary.SafeGet<IFrequencyParameter>("Span");
                ((ISetting) spanPara).Preset();
            }
        }

        /// <summary>
        /// Creates the result and limit parameters and sets their keys, defaults, formats and
        /// save/recall types, then binds the averaging SCPI nodes. Results use SaveRecallType.UI;
        /// limits and filter settings use AbortAndRestart. The averaging settings apply to whatever
        /// objects _averageMode, _averageState, _averageNumber and _averageCounter hold at this
        /// moment. Initialize reassigns those fields from the DataDictionary right after the
        /// builders run.
        /// </summary>
        protected virtual void ConnectWithScpiAndSaveRecall()
        {
            this.m_passFailStatus = new BooleanParameter();
            ((ISetting) this.m_passFailStatus).Key = "PassFailStatus";
            ((ISetting) this.m_passFailStatus).SaveRecallType = SaveRecallType.UI;
            ((IDataObject) this.m_passFailStatus).DefaultValue = false;
            ((IDataObject) this.m_passFailStatus).Value = ((IDataObject) this.m_passFailStatus).DefaultValue;
            this.m_isDataReady = new BooleanParameter();
            ((ISetting) this.m_isDataReady).Key = "ResultDataReady";
            ((ISetting) this.m_isDataReady).SaveRecallType = SaveRecallType.UI;
            ((IDataObject) this.m_isDataReady).DefaultValue = false;
            ((IDataObject) this.m_isDataReady).Value = ((IDataObject) this.m_isDataReady).DefaultValue;
            // Channel power result with two fixed decimals and a dBm suffix. Its NaN default keeps
            // it at NaN until a result is written.
            this.m_chpResult = new AmplitudeParameter();
            ((ISetting) this.m_chpResult).Key = "ChannelPowerResult";
            ((ISetting) this.m_chpResult).SaveRecallType = SaveRecallType.UI;
            ((IFloatingPointParameter<double>) this.m_chpResult).Accuracy = AccuracyFactory.Fixed(2);
            ((IDataObject) this.m_chpResult).FormatString = "{0:A4}dBm";
            ((IFloatingPointParameter<double>) this.m_chpResult).NanAllowed = true;
            ((IDataObject) this.m_chpResult).DefaultValue = double.NaN;
            ((IFloatingPointParameter<double>) this.m_chpResult).NanAllowed = true;
            ((IDataObject) this.m_chpResult).Value = ((IDataObject) this.m_chpResult).DefaultValue;
            this.m_psdResult = new AmplitudeParameter();
            ((ISetting) this.m_psdResult).Key = "PowerSpecralDensityResult";
            ((ISetting) this.m_psdResult).SaveRecallType = SaveRecallType.UI;
            ((IDataObject) this.m_psdResult).FormatString = "{0:A4}dBm";
            ((IFloatingPointParameter<double>) this.m_psdResult).NanAllowed = true;
            ((IDataObject) this.m_psdResult).DefaultValue = double.NaN;
            ((IDataObject) this.m_psdResult).Value = ((IDataObject) this.m_psdResult).DefaultValue;
            // The OBW and frequency-error results get CouplingFormatString5Digits on change, which
            // switches the format at 1000 Hz. The x-dB bandwidth result below uses the four-digit
            // handler instead.
            this.m_obwResult = new FrequencyParameter();
            ((ISetting) this.m_obwResult).Key = "OccupiedBWResult";
            ((ISetting) this.m_obwResult).SaveRecallType = SaveRecallType.UI;
            ((IFloatingPointParameter<double>) this.m_obwResult).NanAllowed = true;
            ((IDataObject) this.m_obwResult).DefaultValue = double.NaN;
            ((IDataObject) this.m_obwResult).Value = ((IDataObject) this.m_obwResult).DefaultValue;
            ((IFloatingPointParameter<double>) this.m_obwResult).Accuracy = AccuracyFactory.Fixed(0);
            ((IDataObject) this.m_obwResult).FormatString = "{0:A4}Hz";
            ((IDataObject) this.m_obwResult).ValueChanged += new EventHandler(this.CouplingFormatString5Digits);
            this.m_totalPowerResult = new AmplitudeParameter();
            ((ISetting) this.m_totalPowerResult).Key = "TotalPowerResult";
            ((ISetting) this.m_totalPowerResult).SaveRecallType = SaveRecallType.UI;
            ((IFloatingPointParameter<double>) this.m_totalPowerResult).NanAllowed = true;
            ((IDataObject) this.m_totalPowerResult).DefaultValue = double.NaN;
            // Total power gets its own amplitude-unit object fixed at dBm. MappingYAxisUnitParam
            // later rebinds the channel power and PSD results to the shared Y-axis unit, but not
            // this one.
            this.m_totalPowerResult.AmplitudeUnit = new AmplitudeUnitParameter(null);
            this.m_totalPowerResult.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            ((IDataObject) this.m_totalPowerResult).Value = ((IDataObject) this.m_totalPowerResult).DefaultValue;
            ((IFloatingPointParameter<double>) this.m_totalPowerResult).Accuracy = AccuracyFactory.Fixed(2);
            ((IDataObject) this.m_totalPowerResult).FormatString = "{0:A3}dBm";
            this.m_freqErrorResult = new FrequencyParameter();
            ((ISetting) this.m_freqErrorResult).Key = "TransmitFrequencyErrorResult";
            ((ISetting) this.m_freqErrorResult).SaveRecallType = SaveRecallType.UI;
            ((IFloatingPointParameter<double>) this.m_freqErrorResult).NanAllowed = true;
            ((IDataObject) this.m_freqErrorResult).DefaultValue = double.NaN;
            ((IDataObject) this.m_freqErrorResult).Value = ((IDataObject) this.m_freqErrorResult).DefaultValue;
            ((IFloatingPointParameter<double>) this.m_freqErrorResult).Accuracy = AccuracyFactory.Fixed(0);
            ((IDataObject) this.m_freqErrorResult).FormatString = "{0:A4}Hz";
            ((IDataObject) this.m_freqErrorResult).ValueChanged += new EventHandler(this.CouplingFormatString5Digits);
            this.m_xDBBandwidthResult = new FrequencyParameter();
            ((ISetting) this.m_xDBBandwidthResult).Key = "XdbBandwidthResult";
            ((ISetting) this.m_xDBBandwidthResult).SaveRecallType = SaveRecallType.UI;
            ((IFloatingPointParameter<double>) this.m_xDBBandwidthResult).NanAllowed = true;
            ((IDataObject) this.m_xDBBandwidthResult).DefaultValue = double.NaN;
            ((IDataObject) this.m_xDBBandwidthResult).Value = ((IDataObject) this.m_xDBBandwidthResult).DefaultValue;
            ((IFloatingPointParameter<double>) this.m_xDBBandwidthResult).Accuracy = AccuracyFactory.Fixed(0);
            ((IDataObject) this.m_xDBBandwidthResult).FormatString = "{0:A4}Hz";
            ((IDataObject) this.m_xDBBandwidthResult).ValueChanged += new EventHandler(this.CouplingFormatString4Digits);
            // Uses -999.0 as its default instead of NaN.
            this.m_centerOfOBWRange = new DoubleParameter();
            ((ISetting) this.m_centerOfOBWRange).Key = "CenterOfOBWRange";
            ((ISetting) this.m_centerOfOBWRange).SaveRecallType = SaveRecallType.UI;
            ((IFloatingPointParameter<double>) this.m_centerOfOBWRange).NanAllowed = true;
            ((IDataObject) this.m_centerOfOBWRange).DefaultValue = -999.0;
            ((IDataObject) this.m_centerOfOBWRange).Value = ((IDataObject) this.m_centerOfOBWRange).DefaultValue;
            ((INumericParameter) this.m_centerOfOBWRange).FormattedValueSuffix = "%";
            ((IDataObject) this.m_centerOfOBWRange).FormatString = "{0:F2}";
            // Integration bandwidth defaults to 5 MHz; the RRC filter bandwidth and alpha below
            // default to 3.84 MHz and 0.22. For these settings only DefaultValue is assigned here,
            // not Value.
            this.m_IntegBW = new FrequencyParameter();
            ((ISetting) this.m_IntegBW).Key = "Integ BW";
            ((ISetting) this.m_IntegBW).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_IntegBW).DefaultValue = 5000000.0;
            this.m_RRCFilterOnOff = new BooleanParameter();
            ((ISetting) this.m_RRCFilterOnOff).Key = "RRC Filter State";
            ((ISetting) this.m_RRCFilterOnOff).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_RRCFilterOnOff).DefaultValue = false;
            this.m_RRCFilterBW = new FrequencyParameter();
            ((ISetting) this.m_RRCFilterBW).Key = "RRC Filter BW";
            ((ISetting) this.m_RRCFilterBW).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_RRCFilterBW).DefaultValue = 3840000.0;
            this.m_RRCFilterAlpha = new DoubleParameter();
            ((ISetting) this.m_RRCFilterAlpha).Key = "RRC Filter Alpha";
            ((ISetting) this.m_RRCFilterAlpha).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_RRCFilterAlpha).DefaultValue = 0.22;
            this.m_BarGraphOnOff = new BooleanParameter();
            ((ISetting) this.m_BarGraphOnOff).Key = "BarGraphOnOff";
            ((ISetting) this.m_BarGraphOnOff).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_BarGraphOnOff).DefaultValue = false;
            this.m_PsdUnit = new EnumParameter<PowerSpectralDensityUnit>(true);
            ((ISetting) this.m_PsdUnit).Key = "PSD Unit";
            ((ISetting) this.m_PsdUnit).SaveRecallType = SaveRecallType.AbortAndRestart;
            // Power limit 16.0 and PSD limit 4.0 have their state flags defaulting to false. Limit
            // State, paired with the 5 MHz OBW Limit, defaults to true.
            this.m_PowerLimit = new AmplitudeParameter();
            ((ISetting) this.m_PowerLimit).Key = "Power Limit";
            ((ISetting) this.m_PowerLimit).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_PowerLimit).DefaultValue = 16.0;
            this.m_PowerLimitState = new BooleanParameter();
            ((ISetting) this.m_PowerLimitState).Key = "Power Limit State";
            ((ISetting) this.m_PowerLimitState).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_PowerLimitState).DefaultValue = false;
            this.m_PSDLimit = new DoubleParameter();
            ((ISetting) this.m_PSDLimit).Key = "PSD Limit";
            ((ISetting) this.m_PSDLimit).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_PSDLimit).DefaultValue = 4.0;
            this.m_PSDLimitState = new BooleanParameter();
            ((ISetting) this.m_PSDLimitState).Key = "PSD Limit State";
            ((ISetting) this.m_PSDLimitState).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_PSDLimitState).DefaultValue = false;
            this.m_MaxHoldOnOff = new BooleanParameter();
            ((ISetting) this.m_MaxHoldOnOff).Key = "Max Hold";
            ((ISetting) this.m_MaxHoldOnOff).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_MaxHoldOnOff).DefaultValue = false;
            this.m_OBWPercentPwr = new DoubleParameter();
            ((ISetting) this.m_OBWPercentPwr).Key = "OBW Percent Pwr";
            ((ISetting) this.m_OBWPercentPwr).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_OBWPercentPwr).DefaultValue = 99.0;
            this.m_xDB = new RelativeAmplitudeParameter();
            ((ISetting) this.m_xDB).Key = "x DB";
            ((ISetting) this.m_xDB).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_xDB).DefaultValue = -26.0;
            this.m_OBWLimit = new FrequencyParameter();
            ((ISetting) this.m_OBWLimit).Key = "Limit";
            ((ISetting) this.m_OBWLimit).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_OBWLimit).DefaultValue = 5000000.0;
            this.m_activatePassFail = new BooleanParameter();
            ((ISetting) this.m_activatePassFail).Key = "Limit State";
            ((ISetting) this.m_activatePassFail).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this.m_activatePassFail).DefaultValue = true;
            ((IDataObject) this._averageMode).DefaultValue = ExpRepeatParameter.ExpRepeat.Continuous;
            ((IDataObject) this._averageMode).Value = ExpRepeatParameter.ExpRepeat.Continuous;
            ((ISetting) this._averageMode).SaveRecallType = SaveRecallType.Ignored;
            // The SCPI path splices in ScpiName, so each subclass gets its own node, such as
            // [:SENSe]:<ScpiName>:AVERage:TCONtrol, for both command and query. Averaging here
            // starts as Continuous and off; Initialize later sets AverageState to true.
            base.ScpiExtender.SetScpiCommand(this._averageMode, "[:SENSe]:" + this.ScpiName + ":AVERage:TCONtrol");
            base.ScpiExtender.SetScpiQuery(this._averageMode, "[:SENSe]:" + this.ScpiName + ":AVERage:TCONtrol");
            ((IDataObject) this._averageState).DefaultValue = false;
            ((IDataObject) this._averageState).Value = false;
            ((ISetting) this._averageState).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this._averageState, "[:SENSe]:" + this.ScpiName + ":AVERage[:STATe]");
            base.ScpiExtender.SetScpiQuery(this._averageState, "[:SENSe]:" + this.ScpiName + ":AVERage[:STATe]");
            ((IDataObject) this._averageNumber).DisplayName = "Avg/Hold Number";
            ((IDataObject) this._averageNumber).FormatString = "{0:G}";
            ((INumericParameter<int>) this._averageNumber).MaxValue = 0x2710;
            ((INumericParameter<int>) this._averageNumber).MinValue = 1;
            ((IDataObject) this._averageNumber).DefaultValue = 10;
            ((IDataObject) this._averageNumber).Value = ((IDataObject) this._averageNumber).DefaultValue;
            ((ISetting) this._averageNumber).SaveRecallType = SaveRecallType.Ignored;
            // Average count runs from 1 through 0x2710 (10000) with default 10. The counter's
            // maximum is copied from this maximum right below, so the two stay equal.
            base.ScpiExtender.SetScpiCommand(this._averageNumber, "[:SENSe]:" + this.ScpiName + ":AVERage:COUNt");
            base.ScpiExtender.SetScpiQuery(this._averageNumber, "[:SENSe]:" + this.ScpiName + ":AVERage:COUNt");
            ((IDataObject) this._averageCounter).FormatString = "{0:A4}";
            ((INumericParameter<int>) this._averageCounter).MaxValue = ((INumericParameter<int>) this._averageNumber).MaxValue;
            ((IDataObject) this._averageCounter).DefaultValue = 0;
            ((IDataObject) this._averageCounter).Value = ((IDataObject) this._averageCounter).DefaultValue;
            ((ISetting) this._numSetPoints).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this._numSetPoints).DefaultValue = 0;
            ((ISetting) this._setPointCounter).SaveRecallType = SaveRecallType.AbortAndRestart;
            ((IDataObject) this._setPointCounter).DefaultValue = 0;
        }

        /// <summary>
        /// Creates the Y-axis display parameters (reference level, scale per division, reference
        /// position, auto scaling, internal preamp), plus the hidden flag and scratch values used
        /// by auto scaling. Most of these are Ignored for save/recall. Each Y-scale parameter is
        /// bound to two SCPI paths, one with VIEW1 and one without, so either spelling reaches the
        /// same object.
        /// </summary>
        protected virtual void ConnectWithScpiAndSaveRecallAmplitudeY()
        {
            this.m_YRefValue = new AmplitudeParameter();
            this.m_YScalePerDiv = new RelativeAmplitudeParameter();
            this.m_YRefPosition = new EnumParameter<YRefPosition>(false);
            this.m_InternalPreampOnOff = new BooleanParameter();
            this.m_InternalPreampBand = new EnumParameter<PreampBand>(true);
            this.m_AutoScalingOnOff = new BooleanParameter();
            // Hidden flag that allows reentrant calls. It is fed with the two scratch values below
            // into AutoScaleRequireValueChangeDepInfo.
            this.m_needScaleChage = new BooleanParameter();
            ((ISetting) this.m_needScaleChage).Key = "m_needScaleChage";
            ((ISetting) this.m_needScaleChage).SaveRecallType = SaveRecallType.Ignored;
            ((IDataObject) this.m_needScaleChage).DefaultValue = false;
            ((IDataObject) this.m_needScaleChage).Value = ((IDataObject) this.m_needScaleChage).DefaultValue;
            ((IDataObject) this.m_needScaleChage).AllowReentrantCalls = true;
            // Scratch reference level defaulting to -999.0; the scratch scale below defaults to
            // 0.0. Both are paired with the live values in AutoScaleRequireValueChangeDepInfo.
            this.m_tempYRefVal = new DoubleParameter();
            ((ISetting) this.m_tempYRefVal).Key = "m_tempYRefVal";
            ((IDataObject) this.m_tempYRefVal).DefaultValue = -999.0;
            ((IDataObject) this.m_tempYRefVal).Value = ((IDataObject) this.m_tempYRefVal).DefaultValue;
            ((ISetting) this.m_tempYRefVal).SaveRecallType = SaveRecallType.AbortAndRestart;
            this.m_tempYScaleDiv = new DoubleParameter();
            ((ISetting) this.m_tempYScaleDiv).Key = "m_tempYScaleDiv";
            ((IDataObject) this.m_tempYScaleDiv).DefaultValue = 0.0;
            ((IDataObject) this.m_tempYScaleDiv).Value = ((IDataObject) this.m_tempYScaleDiv).DefaultValue;
            ((ISetting) this.m_tempYScaleDiv).SaveRecallType = SaveRecallType.AbortAndRestart;
            // This unit object starts at dBm and serves as the reference level's unit.
            // MappingYAxisUnitParam replaces it with the shared Y Axis Unit parameter when one
            // exists.
            this.m_YAmplitudeUnit = new AmplitudeUnitParameter(null);
            ((ISetting) this.m_YAmplitudeUnit).Key = "YAmplitudeUnit";
            ((IDataObject) this.m_YAmplitudeUnit).DefaultValue = AntennaAmplitudeUnit.dBm;
            ((IDataObject) this.m_YAmplitudeUnit).Value = ((IDataObject) this.m_YAmplitudeUnit).DefaultValue;
            ((ISetting) this.m_YRefValue).Key = "YRefValue";
            ((IDataObject) this.m_YRefValue).DisplayNameGetMethod = () => BriroDor.Application.ResourceCatalog.SoftpanelResources.RefValue;
            ((IDataObject) this.m_YRefValue).FormatString = "{0:A5}dBm";
            // The reference level ranges from -250 to 250, steps by 10 on the keyboard and by 1 on
            // the knob, and shows two decimals.
            this.m_YRefValue.AmplitudeUnit = this.m_YAmplitudeUnit;
            ((INumericParameter<double>) this.m_YRefValue).MaxValue = 250.0;
            ((INumericParameter<double>) this.m_YRefValue).MinValue = -250.0;
            ((IDataObject) this.m_YRefValue).DefaultValue = 10.0;
            ((IDataObject) this.m_YRefValue).Value = 10.0;
            ((INumericParameter) this.m_YRefValue).StepProvider = new ConstantStepProvider(10.0);
            ((INumericParameter) this.m_YRefValue).RpgProvider = new ConstantStepProvider(1.0);
            ((IFloatingPointParameter<double>) this.m_YRefValue).Accuracy = AccuracyFactory.Fixed(2);
            ((ISetting) this.m_YRefValue).SaveRecallType = SaveRecallType.Ignored;
            base.SetScpiCommandAndQuery(this.m_YRefValue, ":DISPlay:" + this.ScpiName + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
            base.SetScpiCommandAndQuery(this.m_YRefValue, ":DISPlay:" + this.ScpiName + ":WINDow:TRACe:Y[:SCALe]:RLEVel");
            ((ISetting) this.m_YScalePerDiv).Key = "YScalePerDiv";
            ((IDataObject) this.m_YScalePerDiv).DisplayNameGetMethod = () => BriroDor.Application.ResourceCatalog.SoftpanelResources.ScalePerDiv;
            ((IDataObject) this.m_YScalePerDiv).FormatString = "{0:A5}dB";
            ((INumericParameter<double>) this.m_YScalePerDiv).MaxValue = 20.0;
            ((INumericParameter<double>) this.m_YScalePerDiv).MinValue = 0.1;
            ((IDataObject) this.m_YScalePerDiv).DefaultValue = 10.0;
            ((IDataObject) this.m_YScalePerDiv).Value = 10.0;
            ((INumericParameter) this.m_YScalePerDiv).StepProvider = new ThreePPDStepProvider();
            ((INumericParameter) this.m_YScalePerDiv).RpgProvider = new ConstantStepProvider(1.0);
            ((IFloatingPointParameter<double>) this.m_YScalePerDiv).Accuracy = AccuracyFactory.Fixed(1);
            ((ISetting) this.m_YScalePerDiv).SaveRecallType = SaveRecallType.Ignored;
            // Scale per division runs from 0.1 to 20 with a three-per-decade step provider and one
            // decimal.
            base.SetScpiCommandAndQuery(this.m_YScalePerDiv, ":DISPlay:" + this.ScpiName + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            base.SetScpiCommandAndQuery(this.m_YScalePerDiv, ":DISPlay:" + this.ScpiName + ":WINDow:TRACe:Y[:SCALe]:PDIVision");
            ((ISetting) this.m_InternalPreampOnOff).Key = "Internal Preamp";
            this.m_InternalPreampOnOff.FormattedValue = "Off";
            ((ISetting) this.m_InternalPreampOnOff).SaveRecallType = SaveRecallType.Ignored;
            ((IDataObject) this.m_InternalPreampOnOff).DefaultValue = false;
            ((IScpiFactoryObject) this.m_InternalPreampOnOff).DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ERROR_FUNCTION_UNAVAIL);
            ((IDataObject) this.m_InternalPreampOnOff).Value = ((IDataObject) this.m_InternalPreampOnOff).DefaultValue;
            // The preamp state and band get SCPI nodes only when IoUtils reports an internal
            // preamp. Otherwise the parameters still exist, but without an SCPI binding.
            if (IoUtils.InternalPreampAvailable)
            {
                base.ScpiExtender.SetScpiCommand(this.m_InternalPreampOnOff, ScpiStrings.SensPowRfGainStat);
                base.ScpiExtender.SetScpiQuery(this.m_InternalPreampOnOff, ScpiStrings.SensPowRfGainStat);
            }
            ((ISetting) this.m_InternalPreampBand).Key = "Internal Preamp Band";
            ((IDataObject) this.m_InternalPreampBand).DefaultValue = PreampBand.B0_3_6;
            ((IDataObject) this.m_InternalPreampBand).Value = ((IDataObject) this.m_InternalPreampBand).DefaultValue;
            ((ISetting) this.m_InternalPreampBand).SaveRecallType = SaveRecallType.Ignored;
            if (IoUtils.InternalPreampAvailable)
            {
                base.ScpiExtender.SetScpiCommand(this.m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
                base.ScpiExtender.SetScpiQuery(this.m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
            ((ISetting) this.m_YRefPosition).Key = "YRefPosition";
            ((IDataObject) this.m_YRefPosition).DisplayName = "Reference Position";
            // Members are registered with indices 0, 1 and 2 for Top, Center and Bottom.
            this.m_YRefPosition.Members.Add(EnumUtils.CreateEnumMemberInfo(YRefPosition.Top, 0, true));
            this.m_YRefPosition.Members.Add(EnumUtils.CreateEnumMemberInfo(YRefPosition.Center, 1, true));
            this.m_YRefPosition.Members.Add(EnumUtils.CreateEnumMemberInfo(YRefPosition.Bottom, 2, true));
            ((IDataObject) this.m_YRefPosition).DefaultValue = YRefPosition.Top;
            ((IDataObject) this.m_YRefPosition).Value = YRefPosition.Top;
            ((ISetting) this.m_YRefPosition).SaveRecallType = SaveRecallType.Ignored;
            base.SetScpiCommandAndQuery(this.m_YRefPosition, ":DISPlay:" + this.ScpiName + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            base.SetScpiCommandAndQuery(this.m_YRefPosition, ":DISPlay:" + this.ScpiName + ":WINDow:TRACe:Y[:SCALe]:RPOSition");
            ((ISetting) this.m_AutoScalingOnOff).Key = "AutoScalingOnOff";
            this.m_AutoScalingOnOff.FormattedValue = "On";
            ((ISetting) this.m_AutoScalingOnOff).SaveRecallType = SaveRecallType.Ignored;
            base.SetScpiCommandAndQuery(this.m_AutoScalingOnOff, ":DISPlay:" + this.ScpiName + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
            base.SetScpiCommandAndQuery(this.m_AutoScalingOnOff, ":DISPlay:" + this.ScpiName + ":WINDow:TRACe:Y[:SCALe]:COUPle");
            ((IDataObject) this.m_AutoScalingOnOff).DefaultValue = true;
            ((IDataObject) this.m_AutoScalingOnOff).Value = true;
        }

        protected virtual void ConnectWithScpiAndSaveRecallBW()
        {
        }

        /// <summary>
        /// Creates the full-span and previous-span actions and binds each to an immediate SCPI
        /// command under [:SENSe]:&lt;ScpiName&gt;:FREQuency:SPAN. Receiving the command runs
        /// FullSpan_CommandReceived or LastSpan_CommandReceived.
        /// </summary>
        protected virtual void ConnectWithScpiAndSaveRecallFreqAndSpan()
        {
            this.m_FullSpan = new ImmediateAction();
            this.m_LastSpan = new ImmediateAction();
            this.m_FullSpan.IsArray = false;
            this.m_FullSpan.CallbackDelegate = new Action(this.FullSpan_CommandReceived);
            base.ScpiExtender.SetImmediateActionCommand(this.m_FullSpan, "[:SENSe]:" + this.ScpiName + ":FREQuency:SPAN:FULL");
            this.m_LastSpan.IsArray = false;
            this.m_LastSpan.CallbackDelegate = new Action(this.LastSpan_CommandReceived);
            base.ScpiExtender.SetImmediateActionCommand(this.m_LastSpan, "[:SENSe]:" + this.ScpiName + ":FREQuency:SPAN:PREVious");
        }

        /// <summary>
        /// Inside its own StateFactoryManager, creates the marker handler through the virtual
        /// CreateMarkerDataHandler and registers it as ICommonMarkerDataHandler. It then adds a
        /// state factory for TOTAL_MARKER_NUM markers and gives every marker X value knob and step
        /// providers built from Span and m_SweepPoints, which CreateStateFactories assigned earlier
        /// in Initialize. Last, it registers the peak-search and all-off actions.
        /// </summary>
        protected virtual void ConnectWithScpiAndSaveRecallMarker()
        {
            using (StateFactoryManager stateFactoryMgr = new StateFactoryManager(base.DataDictionary, base.ScpiExtender))
            {
                this.CreateMarkerDataHandler();
                base.InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), this.MarkerHandler);
                stateFactoryMgr.Add(new CommonMarkerStateFactory(this.ScpiName, TOTAL_MARKER_NUM, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedFrequencyParameterArray), MarkerTrace.Default, this.m_markerHandler, base.DataDictionary), true);
                IFrequencyParameterArray markerXValue = base.DataDictionary.SafeGet<IFrequencyParameterArray>("MarkerXValue");
                foreach (IFrequencyParameter param in markerXValue)
                {
                    // Knob steps depend on span and sweep points and keyboard steps on span alone,
                    // so marker X moves scale with the span.
                    param.RpgProvider = new MarkerDepInfos.MarkerXRpgProvider(this.Span, this.m_SweepPoints);
                    param.StepProvider = new MarkerDepInfos.MarkerXStepProvider(this.Span);
                }
                this.m_MarkerPeakSearch = new ImmediateAction();
                // IsArray makes this an indexed action: the header is built as MARKer<12> from
                // TOTAL_MARKER_NUM, and the callback matches PeakSearchDelegate, which takes the
                // marker number.
                this.m_MarkerPeakSearch.IsArray = true;
                this.m_MarkerPeakSearch.CallbackDelegate = new PeakSearchDelegate(this.m_markerHandler.PeakSearch);
                string markerPeakSearchCommand = ":CALCulate:" + this.ScpiName + ":MARKer<" + TOTAL_MARKER_NUM.ToString() + ">:MAXimum";
                base.ScpiExtender.SetImmediateActionCommand(this.m_MarkerPeakSearch, markerPeakSearchCommand);
                base.DataDictionary.Add("PeakSearchAction", this.m_MarkerPeakSearch);
                this.m_MarkerAllOff = new ImmediateAction();
                this.m_MarkerAllOff.CallbackDelegate = new Action(this.m_markerHandler.MarkerAllOff);
                // The same local string is reused for the all-off header, MARKer<>:AOFF. This
                // action is not an array, and its callback takes no argument.
                markerPeakSearchCommand = ":CALCulate:" + this.ScpiName + ":MARKer<>:AOFF";
                base.ScpiExtender.SetImmediateActionCommand(this.m_MarkerAllOff, markerPeakSearchCommand);
                base.DataDictionary.Add("AllOffAction", this.m_MarkerAllOff);
            }
        }

        /// <summary>
        /// Creates the IF gain auto and state parameters, both off and Ignored for save/recall.
        /// Their SCPI nodes are attached only when IoUtils.IFGainIsAvailable is true.
        /// </summary>
        protected virtual void ConnectWithScpiAndSaveRecallMeasSetup()
        {
            this.m_IfGainAutoMan = new BooleanParameter();
            this.m_IfGainOnOff = new BooleanParameter();
            ((ISetting) this.m_IfGainAutoMan).Key = "IFGainAuto";
            this.m_IfGainAutoMan.FormattedValue = "Off";
            ((IDataObject) this.m_IfGainAutoMan).DefaultValue = false;
            ((IDataObject) this.m_IfGainAutoMan).Value = false;
            ((ISetting) this.m_IfGainAutoMan).SaveRecallType = SaveRecallType.Ignored;
            if (IoUtils.IFGainIsAvailable)
            {
                base.ScpiExtender.SetScpiCommand(this.m_IfGainAutoMan, "[:SENSe]:" + this.ScpiName + ":IF:GAIN:AUTO[:STATe]");
                base.ScpiExtender.SetScpiQuery(this.m_IfGainAutoMan, "[:SENSe]:" + this.ScpiName + ":IF:GAIN:AUTO[:STATe]");
            }
            ((ISetting) this.m_IfGainOnOff).Key = "IFGain";
            this.m_IfGainOnOff.FormattedValue = "Off";
            ((ISetting) this.m_IfGainOnOff).SaveRecallType = SaveRecallType.Ignored;
            if (IoUtils.IFGainIsAvailable)
            {
                base.ScpiExtender.SetScpiCommand(this.m_IfGainOnOff, "[:SENSe]:" + this.ScpiName + ":IF:GAIN[:STATe]");
                base.ScpiExtender.SetScpiQuery(this.m_IfGainOnOff, "[:SENSe]:" + this.ScpiName + ":IF:GAIN[:STATe]");
            }
            ((IDataObject) this.m_IfGainOnOff).DefaultValue = false;
            ((IDataObject) this.m_IfGainOnOff).Value = false;
        }

        /// <summary>
        /// Creates the sweep time rule, defaulting to Normal and Ignored for save/recall, bound to
        /// [:SENSe]:&lt;ScpiName&gt;:SWEep:TIME:AUTO:RULes. It also creates the non-array Pause
        /// action.
        /// </summary>
        protected virtual void ConnectWithScpiAndSaveRecallSweepControl()
        {
            this.m_SweepTimeRule = new EnumParameter<SweepTimeRule>(true);
            this.m_Pause = new ImmediateAction();
            ((ISetting) this.m_SweepTimeRule).Key = "Auto Sweep Time Rules";
            ((IDataObject) this.m_SweepTimeRule).DefaultValue = SweepTimeRule.Normal;
            ((IDataObject) this.m_SweepTimeRule).Value = ((IDataObject) this.m_SweepTimeRule).DefaultValue;
            ((ISetting) this.m_SweepTimeRule).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this.m_SweepTimeRule, "[:SENSe]:" + this.ScpiName + ":SWEep:TIME:AUTO:RULes");
            base.ScpiExtender.SetScpiQuery(this.m_SweepTimeRule, "[:SENSe]:" + this.ScpiName + ":SWEep:TIME:AUTO:RULes");
            this.m_Pause.IsArray = false;
        }

        /// <summary>
        /// Virtual factory so a subclass can supply its own handler. An override must assign
        /// m_markerHandler, because the marker builder passes it straight to the state factory and
        /// to both action callbacks.
        /// </summary>
        protected virtual void CreateMarkerDataHandler()
        {
            this.m_markerHandler = new ChpMarkerDataHandler(TOTAL_MARKER_NUM, base.DataDictionary);
        }

        /// <summary>
        /// Adds state factories to the manager and reads parameters from the DataDictionary, so
        /// each lookup must come after the factory that adds it. For example,
        /// InitializeSweptCommonParams runs right after SweptCommonParamFactory is added and before
        /// its step providers are set. The middle section sets mode-specific trigger timing; later
        /// parts add the attenuation, front-end gain, preselector, microwave path, detector and
        /// trace-type factories.
        /// </summary>
        protected virtual void CreateStateFactories(StateFactoryManager factoryManager)
        {
            SweptCommonParamFactory sweepCommonFactory = new SweptCommonParamFactory(base.DataDictionary, this.ScpiName);
            factoryManager.Add(sweepCommonFactory, true);
            this.InitializeSweptCommonParams();
            sweepCommonFactory.SetStepRpgProviders(base.DataDictionary);
            // The last argument is true only in SAMS mode.
            factoryManager.Add(new FreqAndSpanStateFactory(base.DataDictionary, base.ParentApplication, this.ScpiName, this.m_measMode, ((MeasMode) this.m_measMode.Value).Equals(MeasMode.SAMS)));
            this.m_CenterFreqStepAutoMan = base.DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            this.CreateTriggerParams(factoryManager);
            // Looked up once with an as-cast and used by the WiMAX and default branches; the
            // CDMA1XEVDO branch does not touch it.
            ITimeParameter legacyHoldoffPara = this._dataDictionary["GateFrameSyncHoldoff"] as ITimeParameter;
            // In WiMAXOFDMA, the periodic timer syncs to the frame-sync source with a 0.005 s
            // period, and frame-sync holdoff is turned on at 0.001 s. Each setting gets both
            // DefaultValue and Value.
            if (((MeasMode) this.m_measMode.Value) == MeasMode.WiMAXOFDMA)
            {
                IEnumParameter periodTriggerSyncSource = (IEnumParameter) DDUtil.NullCheck(this._dataDictionary, "Periodic Timer Sync Source");
                periodTriggerSyncSource.DefaultValue = PeriodTrigSyncSource.FrameSyncSource;
                periodTriggerSyncSource.Value = PeriodTrigSyncSource.FrameSyncSource;
                ITimeParameter periodTrigerPeriodPara = (ITimeParameter) DDUtil.NullCheck(this._dataDictionary, "Periodic Timer Period");
                periodTrigerPeriodPara.DefaultValue = 0.005;
                periodTrigerPeriodPara.Value = 0.005;
                IBooleanParameter holdoffOnOffPara = this._dataDictionary["GateFrameSyncHoldoffState"] as IBooleanParameter;
                holdoffOnOffPara.DefaultValue = true;
                holdoffOnOffPara.Value = true;
                legacyHoldoffPara.DefaultValue = 0.001;
                legacyHoldoffPara.Value = 0.001;
            }
            else if (((MeasMode) this.m_measMode.Value) == MeasMode.CDMA1XEVDO)
            {
                // In CDMA1XEVDO, the periodic timer period is 0.02666... s (about 26.67 ms) and
                // the timer syncs to the timing marker.
                ITimeParameter periodTrigerPeriodPara = (ITimeParameter) DDUtil.NullCheck(this._dataDictionary, "Periodic Timer Period");
                periodTrigerPeriodPara.DefaultValue = 0.02666666666666667;
                periodTrigerPeriodPara.Value = 0.02666666666666667;
                IEnumParameter periodTriggerSyncSource = this._dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                periodTriggerSyncSource.DefaultValue = PeriodTrigSyncSource.TimingMarker;
                periodTriggerSyncSource.Value = PeriodTrigSyncSource.TimingMarker;
            }
            else
            {
                // Every other mode sets only the legacy holdoff, to 0.004 s.
                legacyHoldoffPara.DefaultValue = 0.004;
                legacyHoldoffPara.Value = 0.004;
            }
            factoryManager.Add(new AttenParamFactory(base.DataDictionary));
            factoryManager.Add(new FeGainStateFactory(base.DataDictionary));
            ((IBooleanParameter) base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto")).DefaultValue = false;
            ((IBooleanParameter) base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto")).Value = false;
            // UseMechAttenAuto is forced off for every mode just above. SAMS then also gets the
            // attenuation defaults from SetDefaultValuesForSAMS.
            if ((this.m_measMode != null) && (((MeasMode) this.m_measMode.Value) == MeasMode.SAMS))
            {
                AttenParamFactory.SetDefaultValuesForSAMS(base.DataDictionary);
            }
            // These references are read after the attenuation and front-end gain factories are
            // added above. SafeGet is used for each one.
            this.m_MechAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            this.m_AutoCalcMechAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            this.m_ElecAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            this.m_AutoCalcElecAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            this.m_ElecAttenOnOff = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            this.m_ElecAttBypass = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            this.m_ElecAttenAvailable = base.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            this.m_TotalAttenuation = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            this.m_EnforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            this.m_FeGain = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            this.m_FeGainMode = base.DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            this.m_MPAdapterPreamp = base.DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
            factoryManager.Add(new PreselectorParamStateFactory(base.DataDictionary));
            this.m_preselAdjust = base.DataDictionary["Preselector Adjust"] as IFrequencyParameter;
            this._preselectorEvents = new PreselectorParamEvents(base.DataDictionary, this.EventsManager);
            // WLAN gets MicrowavePathStateFactory with the flags false, true, true; other modes
            // use its default constructor.
            if (((MeasMode) this.m_measMode.Value) == MeasMode.WLAN)
            {
                factoryManager.Add(new MicrowavePathStateFactory(base.DataDictionary, false, true, true));
            }
            else
            {
                factoryManager.Add(new MicrowavePathStateFactory(base.DataDictionary));
            }
            if (((MeasMode) this.m_measMode.Value) == MeasMode.SAMS)
            {
                factoryManager.Add(new EscMeasLocalParamFactory(this, this._dataDictionary));
                this._escMeasLocalParamEvents = new EscMeasLocalParamEvents(this, base.DataDictionary, this.EventsManager);
            }
            factoryManager.Add(new DetectorParamFactory(this.ScpiName));
            factoryManager.Add(new BriroDor.Measurements.TraceTypeSOAppsStateFactory(base.DataDictionary, this.ScpiName));
            // The detector is set to Average as both default and value, after DetectorParamFactory
            // has been added.
            this.m_DetectorType = base.DataDictionary["Detector"] as IEnumParameter;
            ((IDataObject) this.m_DetectorType).DefaultValue = Detector.Average;
            ((IDataObject) this.m_DetectorType).Value = Detector.Average;
            this.m_DetectorTypeAutoMan = base.DataDictionary["Detector Auto"] as IBooleanParameter;
            this.m_TraceType = base.DataDictionary["Trace Type"] as IEnumParameter;
            // Asserts that a Trace Type entry was found after the trace-type factory was added.
            AssertUtil.DebugAssert("", this.m_TraceType != null, "", "", null);
            if (((MeasMode) this.m_measMode.Value) == MeasMode.SAMS)
            {
                // SAMS also adds a shared amplitude factory keyed to YScalePerDiv.
                factoryManager.Add(new SharedAmplitudeStateFactory(base.DataDictionary, null, null, null, null, "YScalePerDiv"));
            }
        }

        /// <summary>
        /// Adds the trigger factory, taking BBIQ support from MeasConfig, then creates the trigger
        /// event helper. Virtual so subclasses can supply different trigger parameters.
        /// </summary>
        protected virtual void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(true, base.DataDictionary, this.ScpiName, base.MeasConfig.SupportBBIQ), true);
            this._triggerParamEvents = new TriggerParamEvents(base.DataDictionary, this.EventsManager);
        }

        /// <summary>
        /// Initialize uses this when the dictionary has no Optimize Mechanical Atten Range entry.
        /// It builds an enum parameter under that key with OPTIMIZE_MIN_CLIP as both default and
        /// value.
        /// </summary>
        private IEnumParameter CreatePowRagneOptCommand()
        {
            IEnumParameter powRagneOptCommandPara = new EnumParameter<PowRfRangeOptCommandType>(true);
            ((IDataObject) powRagneOptCommandPara).DefaultValue = PowRfRangeOptCommandType.OPTIMIZE_MIN_CLIP;
            ((ISetting) powRagneOptCommandPara).Key = "Optimize Mechanical Atten Range";
            ((IDataObject) powRagneOptCommandPara).Value = ((IDataObject) powRagneOptCommandPara).DefaultValue;
            ((ISetting) powRagneOptCommandPara).SaveRecallType = SaveRecallType.AbortAndRestart;
            return powRagneOptCommandPara;
        }

        /// <summary>
        /// Shows the {0:D} format below 1000 and {0:A4} at or above it. The test uses the signed
        /// value, so any negative value also gets {0:D}. For example, 800 gives {0:D}Hz and 2.5e6
        /// gives {0:A4}Hz.
        /// </summary>
        private void CouplingFormatString4Digits(object sender, EventArgs e)
        {
            IFrequencyParameter parameter = sender as IFrequencyParameter;
            AssertUtil.DebugAssert("", parameter != null, "", "", null);
            if (parameter.Value < 1000.0)
            {
                ((IDataObject) parameter).FormatString = "{0:D}Hz";
            }
            else
            {
                ((IDataObject) parameter).FormatString = "{0:A4}Hz";
            }
        }

        /// <summary>
        /// Like the four-digit version, but it tests the magnitude and uses A5. For example, -500
        /// and 500 both give {0:D}Hz, while -1500 gives {0:A5}Hz.
        /// </summary>
        private void CouplingFormatString5Digits(object sender, EventArgs e)
        {
            IFrequencyParameter parameter = sender as IFrequencyParameter;
            AssertUtil.DebugAssert("", parameter != null, "", "", null);
            if (Math.Abs(parameter.Value) < 1000.0)
            {
                ((IDataObject) parameter).FormatString = "{0:D}Hz";
            }
            else
            {
                ((IDataObject) parameter).FormatString = "{0:A5}Hz";
            }
        }

        /// <summary>
        /// Converts each element as 10^(x/10): 30 gives 1000, 0 gives 1 and -10 gives 0.1, so dBm
        /// input yields milliwatts. If the arrays differ in length, only the shorter count is
        /// converted and the rest of output is left as it was.
        /// </summary>
        protected void ConvertDbmToWatt(double[] input, double[] output)
        {
            int len = input.Length;
            if (len != output.Length)
            {
                len = System.Math.Min(input.Length, output.Length);
            }
            for (int i = 0; i < len; i++)
            {
                output[i] = System.Math.Pow(10.0, input[i] / 10.0);
            }
        }

        /// <summary>
        /// Inverse of ConvertDbmToWatt: 1000 gives 30 and 1 gives 0. Per Math.Log10, 0 gives
        /// negative infinity and a negative input gives NaN. The same shorter-length rule applies.
        /// </summary>
        protected void ConvertWattToDBm(double[] input, double[] output)
        {
            int len = input.Length;
            if (len != output.Length)
            {
                len = System.Math.Min(input.Length, output.Length);
            }
            for (int i = 0; i < len; i++)
            {
                output[i] = 10.0 * System.Math.Log10(input[i]);
            }
        }

        /// <summary>
        /// Any update of the diagnostic acquisition data restarts the measurement.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            this.AbortAndRestart();
        }

        /// <summary>
        /// An EventHandler-shaped wrapper, so AbortAndRestart can be subscribed to many parameter
        /// events in Initialize.
        /// </summary>
        protected void DoAbortAndRestart(object sender, EventArgs e)
        {
            this.AbortAndRestart();
        }

        /// <summary>
        /// Restarts only when the BTS gain is the one currently selected. A change to a gain that
        /// is not selected leaves the running measurement alone.
        /// </summary>
        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if (((ExtGain) this.m_extGainValueSelection.Value) == ExtGain.ExternalBts)
            {
                this.AbortAndRestart();
            }
        }

        /// <summary>
        /// Restarts only while ExternalMs is the selected external gain.
        /// </summary>
        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if (((ExtGain) this.m_extGainValueSelection.Value) == ExtGain.ExternalMs)
            {
                this.AbortAndRestart();
            }
        }

        /// <summary>
        /// Restarts only while InternalPreamp is the selected external gain.
        /// </summary>
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            if (((ExtGain) this.m_extGainValueSelection.Value) == ExtGain.InternalPreamp)
            {
                this.AbortAndRestart();
            }
        }

        /// <summary>
        /// Sets the span to the smaller of Span.MaxValue and twice the center frequency, which
        /// keeps the lower edge (center minus half span) at or above zero. For example, center 1
        /// GHz with max 26.5 GHz gives a 2 GHz span, while center 20 GHz gives 26.5 GHz.
        /// </summary>
        protected void FullSpan_CommandReceived()
        {
            if (this.Span.MaxValue > (this.CenterFrequency.Value * 2.0))
            {
                this.Span.Value = this.CenterFrequency.Value * 2.0;
            }
            else
            {
                this.Span.Value = this.Span.MaxValue;
            }
        }

        /// <summary>
        /// Looks up the four external-gain entries with as-casts, so any entry that is missing or
        /// of another type stays null. InitializeExtGainEvents checks each one for null.
        /// </summary>
        protected void GetReferenceOfExtGains()
        {
            this.m_extGainPreamp = base.DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            this.m_extGainMS = base.DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            this.m_extGainBTS = base.DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            this.m_extGainValueSelection = base.DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
        }

        /// <summary>
        /// FFT acquisition uses a fixed ratio by shape, 1.013 for flattop and 1.0559 otherwise, and
        /// ignores rbw. Swept acquisition looks rbw up in the flattop or Gaussian table. For
        /// example, swept, Gaussian, rbw 240000.0 gives the Gaussian table's entry for that exact
        /// key, or 1.06 if there is none.
        /// </summary>
        protected double GetNoiseBwRatio(FilterType rbwShape, double rbw, AcquisitionTech sweepType)
        {
            double retData;
            if (sweepType == AcquisitionTech.Fft)
            {
                if (rbwShape == FilterType.Flattop)
                {
                    retData = FFT_NormFactor_Flattop;
                }
                else
                {
                    retData = FFT_NormFactor_Guassian;
                }
            }
            else if (rbwShape == FilterType.Flattop)
            {
                retData = this.GetNbwRatioFromTable(this.m_flattopNoiseBwTable, rbw);
            }
            else
            {
                retData = this.GetNbwRatioFromTable(this.m_gaussianNoiseBwTable, rbw);
            }
            return retData;
        }

        /// <summary>
        /// Hashtable lookup on a boxed double, so only a stored key equal to rbw as a double
        /// matches. A nearby value, or a key stored as another numeric type, misses and yields
        /// NoiseBW_Factor_Default.
        /// </summary>
        private double GetNbwRatioFromTable(Hashtable noiseBwTable, double rbw)
        {
            if (noiseBwTable.Contains(rbw))
            {
                return (double) noiseBwTable[rbw];
            }
            return NoiseBW_Factor_Default;
        }

        /// <summary>
        /// xMagnifier is always 1.0 and isComplex always false. The result starts true for indices
        /// 1 and 2 and false otherwise; READ then clears index 1, and FETCh clears indices 0 and 1.
        /// So READ and FETCh return true only for index 2, and any other command type returns true
        /// for 1 and 2.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            xMagnifier = 1.0;
            isComplex = false;
            bool hasPow;
            if ((index > 0) && (index < 3))
            {
                hasPow = true;
            }
            else
            {
                hasPow = false;
            }
            if ((commandType == CalcDataCommandType.READ) && (index == 1))
            {
                hasPow = false;
            }
            if (commandType == CalcDataCommandType.FETCh)
            {
                if ((index == 0) || (index == 1))
                {
                    hasPow = false;
                }
            }
            return hasPow;
        }

        /// <summary>
        /// The order here matters. State factories come first and assign most of the swept,
        /// attenuation and detector fields, followed by the ConnectWithScpi builders, the
        /// dictionary references, base.Initialize, mode binding, Y-unit mapping, group collection
        /// and default overrides. Subscriptions come last, so the default assignments just before
        /// them do not trigger AbortAndRestart.
        /// </summary>
        protected override void Initialize()
        {
            // The diagnostic acquisition group is created and bound to SCPI before any factory
            // runs.
            this.m_DiagAcqParamGroup = new ParamGroupDiagAcq(this.ScpiName);
            this.m_DiagAcqParamGroup.ConnectScpi(base.ScpiExtender);
            // Factories are added inside a using block, so the manager is disposed once
            // CreateStateFactories returns, before the builders below read those parameters.
            using (StateFactoryManager factoryManager = new StateFactoryManager(base.DataDictionary, base.ScpiExtender))
            {
                this.CreateStateFactories(factoryManager);
            }
            this.ConnectWithScpiAndSaveRecall();
            this.ConnectWithScpiAndSaveRecallAmplitudeY();
            this.ConnectWithScpiAndSaveRecallFreqAndSpan();
            this.ConnectWithScpiAndSaveRecallMarker();
            this.ConnectWithScpiAndSaveRecallMeasSetup();
            this.ConnectWithScpiAndSaveRecallSweepControl();
            // These replace the averaging references with the dictionary entries. The SCPI and
            // default settings made in ConnectWithScpiAndSaveRecall went to the objects these
            // fields held before this point.
            this._averageMode = base.DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            this._averageState = base.DataDictionary.SafeGet<IBooleanParameter>("Average State");
            this._averageNumber = base.DataDictionary.SafeGet<IIntParameter>("Average Number");
            this._averageCounter = base.DataDictionary.SafeGet<IIntParameter>("Average Counter");
            // If there is no Radio Device entry, a local enum parameter with the type's default
            // value and Ignored save/recall takes its place, so the ValueChanged subscription
            // later on has a target.
            this.m_radioDevice = base.DataDictionary["Radio Device"] as IEnumParameter<BriroDor.Types.RadioDevice>;
            if (this.m_radioDevice == null)
            {
                this.m_radioDevice = new EnumParameter<BriroDor.Types.RadioDevice>(true);
                ((ISetting) this.m_radioDevice).Key = "Radio Device";
                ((IParameter<BriroDor.Types.RadioDevice>) this.m_radioDevice).DefaultValue = default(BriroDor.Types.RadioDevice);
                ((IParameter<BriroDor.Types.RadioDevice>) this.m_radioDevice).Value = ((IParameter<BriroDor.Types.RadioDevice>) this.m_radioDevice).DefaultValue;
                ((ISetting) this.m_radioDevice).SaveRecallType = SaveRecallType.Ignored;
            }
            this.GetReferenceOfExtGains();
            this.m_refOscSrc = base.DataDictionary["Reference Oscillator"] as IEnumParameter;
            this.m_refFreq = base.DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            this.m_rfSignalInput = base.DataDictionary["RF Signal Input"] as IEnumParameter;
            this.m_inputCoupling = base.DataDictionary["Input Coupling"] as IEnumParameter;
            // ConnectWithScpiAndSaveRecallMarker normally creates the handler above. The null
            // check covers an override of CreateMarkerDataHandler that leaves it unset.
            if (this.m_markerHandler != null)
            {
                this.m_markerHandler.Initialize();
            }
            // Base initialization runs after this class's parameters are built. Mode binding and
            // Y-unit mapping follow it and look parameters up by key.
            base.Initialize();
            this.BindModeSetupDataObjectsForEachMode();
            this.MappingYAxisUnitParam();
            this.m_PeakToMeanRatio = base.DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            this.m_OptAttenMinClip = base.DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            // Falls back to a locally built parameter when the dictionary lacks this key. Touching
            // it later forces auto attenuation and a restart.
            if (this.m_OptAttenMinClip == null)
            {
                this.m_OptAttenMinClip = this.CreatePowRagneOptCommand();
            }
            this.m_PreAdjustAtten = base.DataDictionary["Pre-Adjust Atten"] as IEnumParameter;
            // The fallback pre-adjust parameter is created with default construction and no key.
            if (this.m_PreAdjustAtten == null)
            {
                this.m_PreAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true);
            }
            // Collects every group gathered by AddGroupsToTable; an empty table collects nothing.
            foreach (string groupName in this.m_paramGroups.Keys)
            {
                DataCollector.Collect(this.m_paramGroups[groupName], this, false, base.ScpiExtender);
            }
            // Diagnostic acquisition starts with the default signal input and location type and
            // the Hardware simulation type.
            this.m_DiagAcqParamGroup.SignalInput = default(Types.SignalInput);
            this.m_DiagAcqParamGroup.SimulationType = BriroDor.MAC.PhysicsEnums.SimulationType.Hardware;
            this.m_DiagAcqParamGroup.PhysicsSourceLocationType = default(BriroDor.MAC.PhysicsEnums.LocationType);
            ((IDataObject) base.AverageState).DefaultValue = true;
            ((IDataObject) base.AverageState).Value = true;
            ((IDataObject) this.m_SweepTimeAutoMan).DefaultValue = true;
            ((IDataObject) this.m_SweepTimeAutoMan).Value = true;
            ((IDataObject) this.m_YRefPosition).DefaultValue = YRefPosition.Top;
            ((IDataObject) this.m_YRefPosition).Value = YRefPosition.Top;
            ((IDataObject) this.m_YRefValue).DefaultValue = 10.0;
            ((IDataObject) this.m_YRefValue).Value = ((IDataObject) this.m_YRefValue).DefaultValue;
            ((IDataObject) this.m_AutoScalingOnOff).Value = true;
            ((IDataObject) this.m_radioDevice).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            this.m_DiagAcqParamGroup.UpdateDiagAcqData += new EventHandler(this.DiagDataAcqParamGroup_UpdateDiagAcqData);
            ((IDataObject) this._averageMode).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this._averageNumber).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this._averageState).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this.m_TraceType).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this.m_OptAttenMinClip).DataTouched += new EventHandler(this.OptAttenMinClip_DataTouched);
            // RestartAttenParameterValueChanged is a static event on AttenParamFactory, so this
            // handler is attached to the type, not to a per-measurement object.
            AttenParamFactory.RestartAttenParameterValueChanged += new EventHandler(this.DoAbortAndRestart);
            AttenParamFactory.InitializeEvents(this);
            ((IDataObject) this.m_preselAdjust).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this.m_rfSignalInput).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this.m_inputCoupling).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this.m_refOscSrc).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            ((IDataObject) this.m_refFreq).ValueChanged += new EventHandler(this.DoAbortAndRestart);
            // External-gain handlers are attached only for the gain parameters
            // GetReferenceOfExtGains found. SubscribeToChangeEvents then hooks the center
            // frequency and span.
            this.InitializeExtGainEvents();
            this.SubscribeToChangeEvents();
        }

        /// <summary>
        /// Called from the constructor before anything else. It marks the six averaging and
        /// set-point parameters Ignored for save/recall and sets their SCPI command and query to
        /// null. ConnectWithScpiAndSaveRecall later gives the four averaging parameters SCPI nodes
        /// again and moves the set-point pair to AbortAndRestart.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISetting) this._averageMode).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this._averageMode, (string) null);
            base.ScpiExtender.SetScpiQuery(this._averageMode, (string) null);
            ((ISetting) this._averageState).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this._averageState, (string) null);
            base.ScpiExtender.SetScpiQuery(this._averageState, (string) null);
            ((ISetting) this._averageNumber).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this._averageNumber, (string) null);
            base.ScpiExtender.SetScpiQuery(this._averageNumber, (string) null);
            ((ISetting) this._averageCounter).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this._averageCounter, (string) null);
            base.ScpiExtender.SetScpiQuery(this._averageCounter, (string) null);
            ((ISetting) this._numSetPoints).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this._numSetPoints, (string) null);
            base.ScpiExtender.SetScpiQuery(this._numSetPoints, (string) null);
            ((ISetting) this._setPointCounter).SaveRecallType = SaveRecallType.Ignored;
            base.ScpiExtender.SetScpiCommand(this._setPointCounter, (string) null);
            base.ScpiExtender.SetScpiQuery(this._setPointCounter, (string) null);
        }

        /// <summary>
        /// Subscribes nothing unless ExternalGainValueSelection exists, because every handler reads
        /// it. Each gain parameter is hooked only if it was found.
        /// </summary>
        protected void InitializeExtGainEvents()
        {
            if ((this.m_extGainValueSelection != null))
            {
                if ((this.m_extGainPreamp != null))
                {
                    this.m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreamp_ValueChanged);
                }
                if ((this.m_extGainMS != null))
                {
                    this.m_extGainMS.ValueChanged += new EventHandler(ExtGainMs_ValueChanged);
                }
                if ((this.m_extGainBTS != null))
                {
                    this.m_extGainBTS.ValueChanged += new EventHandler(ExtGainBts_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Reads the swept parameters and sets their defaults: RBW 240 kHz manual, Gaussian shape,
        /// VBW 2.4 MHz auto, sweep time 0.001 s auto, 1001 points. It must run after
        /// SweptCommonParamFactory is added, as CreateStateFactories does. The direct casts and the
        /// following Value writes throw if an entry is missing or of another type.
        /// </summary>
        protected virtual void InitializeSweptCommonParams()
        {
            this.m_ResBW = (IFrequencyParameter) base.DataDictionary["Resolution Band Width"];
            ((IDataObject) this.m_ResBW).DefaultValue = 240000.0;
            ((IDataObject) this.m_ResBW).Value = ((IDataObject) this.m_ResBW).DefaultValue;
            this.m_ResBWAutoMan = (IBooleanParameter) base.DataDictionary["Resolution Bandwidth Auto"];
            ((IDataObject) this.m_ResBWAutoMan).DefaultValue = false;
            ((IDataObject) this.m_ResBWAutoMan).Value = ((IDataObject) this.m_ResBWAutoMan).DefaultValue;
            this.m_IFFilterType = (IEnumParameter) base.DataDictionary["Resolution Bandwidth Shape"];
            ((IDataObject) this.m_IFFilterType).DefaultValue = FilterType.Gaussian;
            ((IDataObject) this.m_IFFilterType).Value = ((IDataObject) this.m_IFFilterType).DefaultValue;
            this.m_videoBw = (IFrequencyParameter) base.DataDictionary["Video Bandwidth"];
            ((IDataObject) this.m_videoBw).DefaultValue = 2400000.0;
            ((IDataObject) this.m_videoBw).Value = ((IDataObject) this.m_videoBw).DefaultValue;
            this.m_videoBwAutoMan = (IBooleanParameter) base.DataDictionary["Video Bandwidth Auto"];
            ((IDataObject) this.m_videoBwAutoMan).DefaultValue = true;
            ((IDataObject) this.m_videoBwAutoMan).Value = ((IDataObject) this.m_videoBwAutoMan).DefaultValue;
            this.m_SweepTime = (ITimeParameter) base.DataDictionary["Sweep Time"];
            ((IDataObject) this.m_SweepTime).DefaultValue = 0.001;
            ((IDataObject) this.m_SweepTime).Value = ((IDataObject) this.m_SweepTime).DefaultValue;
            this.m_SweepTimeAutoMan = (IBooleanParameter) base.DataDictionary["Sweep Time Auto"];
            ((IDataObject) this.m_SweepTimeAutoMan).DefaultValue = true;
            ((IDataObject) this.m_SweepTimeAutoMan).Value = ((IDataObject) this.m_SweepTimeAutoMan).DefaultValue;
            this.m_SweepPoints = (IIntParameter) base.DataDictionary["Sweep Points"];
            ((IDataObject) this.m_SweepPoints).DefaultValue = 1001;
            ((IDataObject) this.m_SweepPoints).Value = ((IDataObject) this.m_SweepPoints).DefaultValue;
            this.m_SweepTypeUI = (IEnumParameter) base.DataDictionary["MeasSweepTypeUI"];
        }

        /// <summary>
        /// Registers coupling rules with the dependency resolver, passing many fields in at
        /// construction. It reads m_ResBW, m_SweepTimeRule, m_IfGainAutoMan, the Y-axis fields and
        /// others, so it must run after Initialize has assigned them. It also creates
        /// m_SpanRbwRatio and m_VbwRbwRatio. MeasMode decides which extra frequency and span rules
        /// are added.
        /// </summary>
        protected virtual void InitDependencyResolver()
        {
            base.DependencyResolver.Add(new PeriodicTimerSyncHoldoffDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new PeriodicTimerSyncHoldoffStateDepInfo(base.DataDictionary));
            this.AddTriggerDependencyInfo();
            base.DependencyResolver.Add(new RecallEventDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new SignalInputPortDepInfo(base.DataDictionary));
            // The span-to-RBW ratio defaults to 0x6a. The VBW-to-RBW ratio below defaults to 10.0,
            // and 10.0 times the 240 kHz default RBW equals the 2.4 MHz default VBW.
            this.m_SpanRbwRatio = new IntParameter();
            ((ISetting) this.m_SpanRbwRatio).Key = "Span Rbw Ratio";
            ((IDataObject) this.m_SpanRbwRatio).DefaultValue = 0x6a;
            ((IDataObject) this.m_SpanRbwRatio).Value = ((IDataObject) this.m_SpanRbwRatio).DefaultValue;
            ((ISetting) this.m_SpanRbwRatio).SaveRecallType = SaveRecallType.AbortAndRestart;
            this.m_VbwRbwRatio = new DoubleParameter();
            ((ISetting) this.m_VbwRbwRatio).Key = "Video Bandwidth Resolution Bandwidth Ratio";
            ((IDataObject) this.m_VbwRbwRatio).DefaultValue = 10.0;
            ((IDataObject) this.m_VbwRbwRatio).Value = ((IDataObject) this.m_VbwRbwRatio).DefaultValue;
            ((ISetting) this.m_VbwRbwRatio).SaveRecallType = SaveRecallType.AbortAndRestart;
            // Gives the resolver the shared DataObject.SyncRoot, the same object StateLock
            // returns.
            base.DependencyResolver.StateLock = DataObject.SyncRoot;
            base.DependencyResolver.TracingOff();
            // These Y scaling rules tie reference level, reference position and scale per division
            // to the auto-scaling switch and the scratch values.
            base.DependencyResolver.Add(new YAutoScalingDepInfo(this.m_AutoScalingOnOff, this.m_YRefValue, this.m_YRefPosition, this.m_YScalePerDiv));
            base.DependencyResolver.Add(new YScaleDivDepInfo(this.m_YScalePerDiv, this.m_AutoScalingOnOff));
            base.DependencyResolver.Add(new YScaleRefDepInfo(this.m_YRefValue, this.m_YRefPosition, this.m_YScalePerDiv, this.m_AutoScalingOnOff));
            base.DependencyResolver.Add(new YScaleRefPosDepInfo(this.m_YRefPosition));
            base.DependencyResolver.Add(new AutoScaleRequireValueChangeDepInfo(this.m_needScaleChage, this.m_YRefValue, this.m_tempYRefVal, this.m_YScalePerDiv, this.m_tempYScaleDiv, this.m_AutoScalingOnOff));
            // Reference level offset rules are added only when ReferenceLevelOffsetUI is present
            // in the dictionary.
            if (base.DataDictionary["ReferenceLevelOffsetUI"] != null)
            {
                base.DependencyResolver.Add(new RefLevelOffsetDepInfo(base.DataDictionary));
                base.DependencyResolver.Add(new RefLevelOffsetStateDepInfo(base.DataDictionary));
            }
            this.AddPreselectorDepInfo();
            base.DependencyResolver.Add(new CenterFreqDepInfo(base.DataDictionary));
            // Extra center-frequency restriction rules are added when IoUtils.IsIfioAsRfio is
            // true.
            if (IoUtils.IsIfioAsRfio)
            {
                CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(this._dependencyResolver, base.DataDictionary);
            }
            if (((MeasMode) this.m_measMode.Value) == MeasMode.SAMS)
            {
                base.DependencyResolver.Add(new CenterFrequencyUIDepInfo(base.DataDictionary, false));
                base.DependencyResolver.Add(new FrequencyOffsetDepInfo(base.DataDictionary));
                base.DependencyResolver.Add(new CurrentCFMinMaxDepInfo(base.DataDictionary));
                base.DependencyResolver.Add(new EXMCFMinMaxDepInfo(base.DataDictionary));
            }
            // SAMS and ZigBee get total-span rules and CF-step rules tied to RBW, and CDMA1XEVDO
            // delegates to its mode helper. Other modes add neither.
            switch (((MeasMode) this.m_measMode.Value))
            {
                case MeasMode.SAMS:
                case MeasMode.ZigBee:
                    base.DependencyResolver.Add(new TotalSpanDepInfo(this.Span));
                    base.DependencyResolver.Add(new CFStepDepInfo(base.DataDictionary, this.m_ResBW));
                    base.DependencyResolver.Add(new CFStepAutoDepInfo(base.DataDictionary));
                    break;

                case MeasMode.CDMA1XEVDO:
                    BriroDor.Application.CDMA1XEVDO.CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(base.DependencyResolver, base.DataDictionary, this, true);
                    break;
            }
            base.DependencyResolver.Add(new RefOscDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new ExtFreqRefDepInfo(base.DataDictionary));
            // The RBW rule depends on span, the span-to-RBW ratio, RBW auto and center frequency,
            // and is told whether stepped-buckets mode is supported.
            base.DependencyResolver.Add(new ChpRbwDepInfo(this.m_ResBW, this.Span, this.m_SpanRbwRatio, this.m_ResBWAutoMan, InputOutputUtility.IsSteppedBucketsModeSupported(base.DataDictionary), this.CenterFrequency));
            base.DependencyResolver.Add(new VbwDepInfo(this.m_videoBw, this.m_VbwRbwRatio, this.m_ResBW, this.m_videoBwAutoMan));
            base.DependencyResolver.Add(new RbwAutoDepInfo(this.m_ResBWAutoMan));
            base.DependencyResolver.Add(new VbwAutoDepInfo(this.m_videoBwAutoMan));
            base.DependencyResolver.Add(new BandLimitExtensionDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new ChpIfFilterTypeDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new DetectorAutoDepInfo(this.m_DetectorTypeAutoMan));
            base.DependencyResolver.Add(new DetectorSOAppsDepInfo(this.m_DetectorType, this.m_DetectorTypeAutoMan));
            base.DependencyResolver.Add(new TraceTypeSOAppsDepInfo(this.m_TraceType));
            base.DependencyResolver.Add(new SweepPointsDepInfo(this.m_SweepPoints));
            base.DependencyResolver.Add(new SweepTimeAutoDepInfo(this.m_SweepTimeAutoMan));
            base.DependencyResolver.Add(new SweepTimeAutoRuleDepInfo(this.m_SweepTimeRule));
            // The sweep time rule receives the parameters it reads, plus a Type array listing the
            // dependency infos it follows.
            base.DependencyResolver.Add(new SweepTimeDepInfo(this, this.m_SweepTime, this.m_SweepTimeAutoMan, this.CenterFrequency, this.Span, this.m_ResBW, this.m_IFFilterType, this.m_videoBw, this.m_SweepPoints, this.m_DetectorType, this.m_SweepTimeRule, base.DataDictionary.SafeGet<IBooleanParameter>("GateState"), base.DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"), base.DataDictionary.SafeGet<IEnumParameter>("GateControl"), base.DataDictionary["Phase Noise Opt"] as IIntParameter, new Type[] { typeof(RbwDepInfo), typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(VbwDepInfo), typeof(SweepPointsDepInfo), typeof(SweepTimeAutoDepInfo), typeof(DetectorDepInfo), typeof(SweepTimeAutoRuleDepInfo), typeof(GateStateDepInfo), typeof(CompensatedGateDelayDepInfo), typeof(GateControlDepInfo), typeof(PhaseNoiseOptDepInfo), typeof(ImageProtectStateDepInfo), typeof(ImageProtectDepInfo), typeof(IfDitheringStateDepInfo), typeof(ImageProtectionStateDepInfo) }, null, base.DataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI"), base.DataDictionary.SafeGet<IBooleanParameter>("ImageProtectState"), base.DataDictionary.SafeGet<IEnumParameter>("ImageProtect")));
            // Gate holdoff rules are added after SweepTimeDepInfo is registered; the remaining
            // gate infos follow below.
            this.AddGateHoldOffDependencyInfo();
            base.DependencyResolver.Add(new GateViewDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GateViewSweepTimeDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GateViewStartTimeDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new SOAppsGateControlDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GatePolarityDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GateLevelDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GateMethodDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GateMinFastDepInfo(base.DataDictionary, GateMinFastDepInfo.CommonSuperiors));
            base.DependencyResolver.Add(new GateHoldoffAutoDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GateDelayCompensationDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new GateReferenceDepInfo(base.DataDictionary, new Type[] { typeof(GateDelayDepInfo), typeof(GateLengthDepInfo), typeof(GateDelayCompensationDepInfo), typeof(RbwDepInfo), typeof(ChpIfFilterTypeDepInfo) }));
            base.DependencyResolver.Add(new CompensatedGateDelayDepInfo(base.DataDictionary, new Type[] { typeof(GateDelayDepInfo), typeof(GateLengthDepInfo), typeof(GateDelayCompensationDepInfo), typeof(RbwDepInfo), typeof(ChpIfFilterTypeDepInfo) }));
            base.DependencyResolver.Add(new CompensatedGateLengthDepInfo(this, new Type[] { typeof(GateStateDepInfo), typeof(GateDelayDepInfo), typeof(GateLengthDepInfo), typeof(GateDelayCompensationDepInfo), typeof(RbwDepInfo), typeof(ChpIfFilterTypeDepInfo) }));
            base.DependencyResolver.Add(new InternalPreampOnOffDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new InternalPreampBandDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new IfGainAutoManDepInfo(this.m_IfGainAutoMan));
            base.DependencyResolver.Add(new IfGainStateDepInfo(this.m_IfGainOnOff, this.m_IfGainAutoMan, this.m_TotalAttenuation, this.m_InternalPreampOnOff, this.CenterFrequency, this.Span));
            // Front-end gain rules and their restart rules are added only when the hardware
            // reports front-end gain.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(base.DataDictionary, base.DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(base.DataDictionary, base.DependencyResolver, this);
            }
            // Attenuation rules use the dictionary's Center Frequency, Span and Internal Preamp
            // together with their superior type lists. The pre-adjust and restart rules are added
            // after them.
            AttenParamFactory.AddAttenDepInfos(base.DataDictionary, base.DependencyResolver, base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"), base.DataDictionary.SafeGet<IFrequencyParameter>("Span"), base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"), new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) }, new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) }, null);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(base.DataDictionary, base.DependencyResolver, this.Span);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(base.DataDictionary, base.DependencyResolver, this, true);
        }

        /// <summary>
        /// Same clamp as FullSpan_CommandReceived, applied to Span.PreviousValue. For example, a
        /// previous span of 10 MHz at center 3 MHz becomes 6 MHz.
        /// </summary>
        protected void LastSpan_CommandReceived()
        {
            if (this.Span.PreviousValue > (this.CenterFrequency.Value * 2.0))
            {
                this.Span.Value = this.CenterFrequency.Value * 2.0;
            }
            else
            {
                this.Span.Value = this.Span.PreviousValue;
            }
        }
        /// <summary>
        /// When both Y Axis Unit and Impedance exist, the reference level, channel power result and
        /// PSD result all get that unit and impedance, so changing the Y unit changes all three
        /// together. Otherwise they keep their own units.
        /// </summary>
        protected virtual void MappingYAxisUnitParam()
        {
            IAmplitudeUnitParameter yAmpUnitPara = (IAmplitudeUnitParameter) base.DataDictionary["Y Axis Unit"];
            IImpedanceParameter impedancePara = (IImpedanceParameter) base.DataDictionary["Impedance"];
            if ((null != yAmpUnitPara) && (null != impedancePara))
            {
                IAmplitudeBaseParameter scalePara = base.DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                scalePara.AmplitudeUnit = yAmpUnitPara;
                scalePara.Impedance = impedancePara;
                scalePara = base.DataDictionary.SafeGet<IAmplitudeParameter>("ChannelPowerResult");
                scalePara.AmplitudeUnit = yAmpUnitPara;
                scalePara.Impedance = impedancePara;
                scalePara = base.DataDictionary.SafeGet<IAmplitudeParameter>("PowerSpecralDensityResult");
                scalePara.AmplitudeUnit = yAmpUnitPara;
                scalePara.Impedance = impedancePara;
            }
        }

        /// <summary>
        /// Empty hook that receives the list of restart triggers by type; the overload below
        /// receives it by name. Subclasses override these to modify the list.
        /// </summary>
        protected virtual void ModifyAbortAndRestartInstigators(List<Type> abortAndRestartInstigators)
        {
        }

        protected virtual void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
        {
        }

        /// <summary>
        /// After the base preset, returns early when the args are not SaveRecallTypeArgs or when
        /// their Type OR'd with UI equals AbortAndRestart. Otherwise it applies the radio-standard
        /// preset table for the current mode. Last, it disables Frequency Offset exactly when Input
        /// Port is ExternalMixerIf.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            SaveRecallTypeArgs saveRecallTypeArgs = e as SaveRecallTypeArgs;
            if ((saveRecallTypeArgs == null) || ((saveRecallTypeArgs.Type | SaveRecallType.UI) == SaveRecallType.AbortAndRestart))
            {
                return;
            }
            if (this.m_measMode != null)
            {
                MeasMode v = (MeasMode) this.m_measMode.Value;
                switch (v)
                {
                    case MeasMode.SAMS:
                    {
                        // SAMS with a selected standard applies that standard's preset table; the
                        // break skips the None branch below.
                        if ((this.m_radioStandard != null) && (((RadioStandard) this.m_radioStandard.Value) != RadioStandard.None))
                        {
                            this.SetRadioStdDependentPresetValues(this.GetRadioStdPresetTable());
                            break;
                        }
                        // With standard None, the sweep time dependency is adjusted directly and
                        // auto sweep time is turned on, provided that dependency is registered.
                        if (((this.m_radioStandard != null) && (((RadioStandard) this.m_radioStandard.Value) == RadioStandard.None)) && (this._dependencyResolver.GetDependencyInfo(typeof(SweepTimeDepInfo).Name) != null))
                        {
                            this._dependencyResolver.GetDependencyInfo(typeof(SweepTimeDepInfo).Name).Adjust();
                            this.m_SweepTimeAutoMan.Value = true;
                        }
                        break;
                    }
                    case MeasMode.WiMAXOFDMA:
                    case MeasMode.WLAN:
                    case MeasMode.FDDLTEADV:
                    case MeasMode.TDDLTEADV:
                    case MeasMode.NR5G:
                        // These modes always pass the preset table along, which is null unless a
                        // subclass overrides GetRadioStdPresetTable.
                        this.SetRadioStdDependentPresetValues(this.GetRadioStdPresetTable());
                        break;
                }
            }
            if (base.DataDictionary.Contains("Frequency Offset") && base.DataDictionary.Contains("Input Port"))
            {
                IFrequencyParameter freqOff = base.DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                IEnumParameter sourcePort = base.DataDictionary.SafeGet<IEnumParameter>("Input Port");
                freqOff.Enabled = !((SignalInput) sourcePort.Value).Equals(SignalInput.ExternalMixerIf);
            }
        }

        /// <summary>
        /// Forces auto attenuation on, then restarts with AbortAndRestart(true).
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            this.m_EnforceAutoAtten.Value = true;
            this.AbortAndRestart(true);
        }

        /// <summary>
        /// Signals MeasControlEv.Done rather than restarting. Its EventHandler shape lets it be
        /// subscribed to events.
        /// </summary>
        protected void RestartProcessResults(object sender, EventArgs e)
        {
            this.SignalMeasControlEv(MeasControlEv.Done);
        }

        /// <summary>
        /// The base version returns null. OnPresetted passes the value straight to
        /// SetRadioStdDependentPresetValues, whose base version does nothing with it.
        /// </summary>
        protected virtual Hashtable GetRadioStdPresetTable()
        {
            return null;
        }

        protected virtual void SetRadioStdDependentPresetValues(Hashtable radioStdHash)
        {
        }

        /// <summary>
        /// Hooks frequency change events for the dictionary's Center Frequency and Span, looked up
        /// with as-casts.
        /// </summary>
        protected virtual void SubscribeToChangeEvents()
        {
            base.SubscribeToFrequencyChangeEvents(this._dataDictionary["Center Frequency"] as IFrequencyParameter, this._dataDictionary["Span"] as IFrequencyParameter);
        }

        /// <summary>
        /// The base version returns null; subclasses supply read/fetch data per index.
        /// </summary>
        protected virtual ListValue UpdateMeasReadFetchData(int index)
        {
            return null;
        }

        /// <summary>
        /// Adds external-gain step and knob providers keyed to YScalePerDiv after the base system
        /// providers.
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            base.SetupExtGainStepRpgProviders("YScalePerDiv");
        }

        /// <summary>
        /// A per-instance lock object, separate from StateLock.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this.m_lockValue;
            }
        }

        /// <summary>
        /// Returns DataObject.SyncRoot, the object shared across instances and given to the
        /// dependency resolver.
        /// </summary>
        public object StateLock
        {
            get
            {
                return this.m_stateLock;
            }
        }

        /// <summary>
        /// Looked up in the DataDictionary on every access, so it reflects the current entry.
        /// Virtual so a subclass can point to another parameter.
        /// </summary>
        protected virtual IFrequencyParameter CenterFrequency
        {
            get
            {
                return base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
        }

        /// <summary>
        /// The same per-access lookup, here for the center frequency step size.
        /// </summary>
        protected virtual IFrequencyParameter CenterFreqStep
        {
            get
            {
                return base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            }
        }

        /// <summary>
        /// Null until ConnectWithScpiAndSaveRecallMarker calls CreateMarkerDataHandler.
        /// </summary>
        public ChpMarkerDataHandler MarkerHandler
        {
            get
            {
                return this.m_markerHandler;
            }
        }

        /// <summary>
        /// A per-access lookup of the Span entry, used by the span actions, the marker providers
        /// and the span-related dependency infos.
        /// </summary>
        protected virtual IFrequencyParameter Span
        {
            get
            {
                return base.DataDictionary.SafeGet<IFrequencyParameter>("Span");
            }
        }

        /// <summary>
        /// Signature of the peak-search action callback, which receives the marker number from the
        /// indexed MARKer header.
        /// </summary>
        protected delegate void PeakSearchDelegate(int markerNum);
    }
}
