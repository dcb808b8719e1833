using BriroDor.Physics;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;

using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application;

namespace BriroDor.Measurements.WlanPvT
{
    #region CF STepInfo

    /// <summary>
    /// collection of dependencies for CF step
    /// </summary>

    public class CFStepDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter m_CFStepAutoMan;
        private readonly IFrequencyParameter m_CFStep;

        /// <summary>
        /// collection of dependencies for CF step
        /// </summary>
        public CFStepDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency Step"), data, m_superiors)
        {
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");

        }

        /// <summary>
        /// function to define adjustment for trace CF step when CF step state is auto
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // In auto, the step is reset to its default whenever the state superior changes. In
            // manual, the user value is kept.
            if (m_CFStepAutoMan.Value)
            {
                m_CFStep.Value = m_CFStep.DefaultValue;
            }
        }
        private static readonly System.Type[] m_superiors = new System.Type[] { typeof(CFStepAutoManDepInfo) };
    }

    /// <summary>
    /// Defines the cf step superiors that would be used to change cf step state to manual when cf step is dependent
    /// </summary>
    public class CFStepAutoManDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter m_CFStepAutoMan;
        private readonly IFrequencyParameter m_CFStep;

        /// <summary>
        /// collection of CF Step superiors representing cf step auto/man state
        /// </summary>
        public CFStepAutoManDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Center Frequency Step State"), data, m_superiors)
        {
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }

        /// <summary>
        /// function to define adjustment for CF step state as manual 
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // Without an instigator the state is left unchanged, so presets and initial resolution
            // keep the auto state.
            if (_dependencyResolver.Instigator == null)
                return;

            string strInstigatorClassName = _dependencyResolver.Instigator.Name;
            // The state drops to manual only when the step itself was changed; other instigators
            // leave auto/manual alone.
            if (strInstigatorClassName == typeof(CFStepDepInfo).Name)
            {
                m_CFStepAutoMan.Value = false;
            }
        }

        /// <summary>
        /// The step and its auto/man state list each other as superiors, so a step edit turns auto
        /// off and turning auto on restores the default step.
        /// </summary>
        private static readonly System.Type[] m_superiors = new System.Type[] { typeof(CFStepDepInfo) };
    }

    #endregion CFStepInfo

    #region SampleRateInfo

    /// <summary>
    /// collection of sample rate superiors
    /// used to define dependencies for sample rates superiors.
    /// </summary>
    public class SampleRateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// collection of sample rate superiors
        /// </summary>
        public SampleRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("PVT_SampleRate"), data)
        {

        }
    }
    #endregion SampleRateInfo
    #region measTimeInfo

    /// <summary>
    /// collection of result capture time superiors
    /// used to define dependencies for result capture time.
    /// </summary>
    public class ResultCaptureTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// collection of resuly capture time superiors
        /// </summary>
        public ResultCaptureTimeDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PVT_CaptureTime", typeof(ITimeParameter)) as IParameter, data)
        {

        }
    }

    #endregion meassTimeInfo

    #region Fake Marker To Trace Array

    /// <summary>
    /// defines the marker trace Array dependency
    /// </summary>
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray m_MarkerTraceArray;
        private IIntParameterArray m_FakeMarkerTraceArray;
        /// <summary>
        ///  defines the marker trace Array dependency
        /// </summary>
        /// <param name="markerTrace">takes the marker trace as parameter</param>
        /// <param name="fakeMarkerTrace">takes the fake marker trace as parameter</param>
        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTrace, IIntParameterArray fakeMarkerTrace)
            : base(markerTrace, null, null)
        {
            m_MarkerTraceArray = markerTrace;
            m_FakeMarkerTraceArray = fakeMarkerTrace;
        }

        /// <summary>
        /// defines the First change index dependency for the fake marker trace
        /// </summary>
        /// <param name="indexThatChanged">index value before changing</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // The fake array holds the marker's trace enum value plus one at the same index; for
            // example, enum value 0 gives 1. Both arrays must have at least indexThatChanged + 1
            // elements.
            m_FakeMarkerTraceArray[indexThatChanged].Value = (int)m_MarkerTraceArray[indexThatChanged].Value + 1;
        }
    }

    #endregion Fake Marker To Trace Array

    #region PvT Configuration Superiors

    /// <summary>
    /// Dependencies for points in the trace (Acq points)
    /// </summary>
    public class AcqPointsDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Dependencies for points in the trace (Acq points)
        /// </summary>

        public AcqPointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("PVT_ActualAcqPoints"), data)
        {
        }
    }

    /// <summary>
    /// Dependencies for input coupling in the PvT configuration
    /// </summary>
    public class InputCouplingDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Dependencies for input coupling in the PvT configuration
        /// </summary>

        public InputCouplingDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Input Coupling"), data)
        {
        }
    }

    public class EnforceAutoAttenDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter m_EnforceAutoAtten;

        private readonly Application.MeasurementBase m_theMeasurement;
        public EnforceAutoAttenDepInfo(IDataDictionary data, Application.MeasurementBase aMeasurement)
            : base(DicUtil.SafeBind(data, "_EnforceAutoAtten", typeof(IBooleanParameter)) as IParameter)
        {
            m_EnforceAutoAtten = (IBooleanParameter)_externalObj;
            m_theMeasurement = aMeasurement;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // The restart happens only when auto attenuation is being enforced; a change while the
            // flag is false does nothing extra.
            if(m_EnforceAutoAtten.Value)
                m_theMeasurement.AbortAndRestart();
        }
    }

    #endregion

    #region PvT Restart Superiors

    /// <summary>
    /// collection of dependencies for Active Input Change/ gain restart measurement
    /// </summary>
    public class PvTRestartDepInfo : DependencyInfo
    {
        private bool m_IsPresettingFlag = false;

        private readonly Application.MeasurementBase m_theMeasurement;
        /// <summary>
        /// collection of dependencies for  Input Change restart measurement
        /// </summary>
        public PvTRestartDepInfo(Application.MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            // The handlers are attached to the parent application and never detached, so they stay
            // subscribed for as long as the application holds them.
            m_theMeasurement = aMeasurement;
            m_theMeasurement.ParentApplication.Presetting += new System.EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new System.EventHandler(app_Presetted);
        }

        /// <summary>
        /// restarts the measurement unless presetting or the sample rate changed
        /// </summary>
        public override void Adjust()
        {
            // The measurement is never restarted during an application preset, because the preset
            // changes many superiors at once; the flag is cleared by the Presetted event.
            if (m_IsPresettingFlag)
            {
                return;
            }

            // Adjust without an instigator is not caused by a superior change, so no restart is
            // done.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string strInstigatorClassName = _dependencyResolver.Instigator.Name;


            // A sample-rate change is excluded from restarting. SampleRateDepInfo is not in this
            // class's superior list, so this branch only matters if it becomes an instigator
            // through another path.
            if (strInstigatorClassName == typeof(SampleRateDepInfo).Name)
                return;

            m_theMeasurement.AbortAndRestart();


        }

        #region Methods - Event Handler

        protected void app_Presetting(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = false;
        }
        #endregion
        /// <summary>
        /// A change to any of these superiors aborts and restarts the measurement, unless a preset
        /// is running.
        /// </summary>
        private static readonly System.Type[] m_superiors = new System.Type[] { 
            typeof(CenterFrequencyDepInfo),
            typeof(AvgTypeDepInfo),         
            typeof(AvgStateDepInfo),         
            typeof(AvgNumberDepInfo),   
            typeof(AvgModeDepInfo),
            typeof(PointsInResultTraceDepInfo),
            typeof(NoiseFloorDepInfo),      
            typeof(TriggerRestartDepInfo),
            typeof(InputCouplingDepInfo),
            typeof(SignalInputDepInfo),
            typeof(RefOscDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(BurstSyncDepInfo),
            typeof(InfoBWDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(PreAdcFilterBwDepInfo),
            typeof(PreAdcFilterOnOffDepInfo),
            typeof(IfGainAutoManDepInfo),
            typeof(IfGainStateDepInfo),
            typeof(MicrowavePathControlDepInfo)

        };
    }

    public class BurstSyncDepInfo : DataObjDepInfo
    {
        public BurstSyncDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_BurstSync", typeof(IEnumParameter)) as IEnumParameter, data)
        {
        }
    }

    public class MaxRampUpDepInfo : DataObjDepInfo
    {
        public MaxRampUpDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_MaxRampUpTime", typeof(ITimeParameter)) as ITimeParameter, data)
        {
        }
    }

    public class MaxRampDownDepInfo : DataObjDepInfo
    {
        public MaxRampDownDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_MaxRampDownTime", typeof(ITimeParameter)) as ITimeParameter, data)
        {
        }
    }

    public class BurstSlopeThresholdDepInfo : DataObjDepInfo
    {
        public BurstSlopeThresholdDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("PvT_BurstSlopeThreshold"), data)
        {
        }
    }
    public class BurstSlopeDetectPeriodDepInfo : DataObjDepInfo
    {
        public BurstSlopeDetectPeriodDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PvT_BurstSlopeDetectPeriod"), data)
        {
        }
    }
    /// <summary>
    /// collection of result points superiors (Points in Result Trace)
    /// used to define dependencies for result points.
    /// </summary>
    public class PointsInResultTraceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// collection of result points superiors (Points in Result Trace)
        /// </summary>
        public PointsInResultTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("PvT_PointsInResultTrace"), data)
        {
        }
    }
    /// <summary>
    /// defines the noise floor dependencies 
    /// </summary>
    public class NoiseFloorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// collection of noise floor 
        /// </summary>
        public NoiseFloorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("PvT_NoiseFloor"), data)
        {
        }
    }

    #endregion

    #region TD SA Mode Dependency Declarations    
    public class TDMeasTimesDepInfo : DataObjDepInfo
    {
        public TDMeasTimesDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("PvT_SlotNum"), data, m_superiors)
        {
            m_SlotNum = data.SafeGet<IIntParameter>("PvT_SlotNum");
            m_triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
        }


        public override void Adjust()
        {
            // An external trigger limits the slot count to 1, and other trigger sources allow up
            // to 20. Lowering the maximum happens here, and any existing value above it is left to
            // the parameter.
            if (m_triggerSource.Value == TriggerSource.External1 || m_triggerSource.Value == TriggerSource.External2)
            {
                m_SlotNum.MaxValue = 1;
            }
            else
            {
                m_SlotNum.MaxValue = 20;
            }
        }
        private readonly IIntParameter m_SlotNum;

        private readonly IEnumParameter m_triggerSource;
        private static readonly System.Type[] m_superiors = new System.Type[] { typeof(TDTriggerSourceDepInfo) };
    }

    /// <summary>
    /// collection of sample rate superiors
    /// used to define dependencies for sample rates superiors.
    /// </summary>
    public class TDTriggerSourceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// collection of sample rate superiors
        /// </summary>
        public TDTriggerSourceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TriggerSource"), data, m_superiors)
        {
        }
        /// <summary>
        /// The trigger source has no superiors, so it is only a root for TDMeasTimesDepInfo.
        /// </summary>
        private static readonly System.Type[] m_superiors = new System.Type[0];
    }
    #endregion

    #region PvT Bandwidth IF Info and Type

    /// <summary>
    /// Declares the dependencies for IF Bandwidth Type
    /// </summary>
    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Declares the dependencies for IF Bandwidth Type
        /// </summary>
        public InfoBWTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("PVT_IFFilterType"), data)
        {
        }
    }

    /// <summary>
    /// collection of IF BW dependencies
    /// used to define dependencies for IF BW
    /// </summary>
    public class InfoBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_IFBwType;
        private IFrequencyParameter m_IFBW;
        private double m_MaxIFBW;
        private ExplicitSequenceProvider m_GausStepProvider;
        private ExplicitSequenceProvider m_FlattopStepProvider;
        private IEnumParameter m_radioStd;

        private ActiveIFDatabase m_ActiveIFDB;
        protected bool m_IsPresettingFlag = false;
        /// <summary>
        /// collection of IF BW superiors
        /// </summary>
        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PVT_InfoBw"), data, m_superiors)
        {
            m_IFBwType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");

            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // The maximum is read once at construction and then again on every Adjust, because the
            // active IF database can change with the input path.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);

            // Flattop
            double[] flattop = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwFlattopTable"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(flattop));

            // Gauss
            double[] gauss = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(gauss));



        }
        /// <summary>
        /// defines the first change of the instance for IF BW type
        /// </summary>
        public override void FirstChange()
        {
            SelectiveIFBw();
        }

        public override void Adjust()
        {
            // The upper limit is refreshed from the active IF database before the
            // standard-specific value is written, so that the write is checked against the current
            // limit.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_ActiveIFDB);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);

            // Each radio standard forces a fixed bandwidth; any manual bandwidth is overwritten
            // whenever a superior changes. Standards that are not listed fall back to 25 MHz.
            switch (m_radioStd.Value)
            {
                case BriroDor.Types.WLANRadioStandard.A:
                case BriroDor.Types.WLANRadioStandard.B:
                case BriroDor.Types.WLANRadioStandard.G:
                case BriroDor.Types.WLANRadioStandard.J:
                    m_IFBW.Value = 25000000;
                    break;
                case BriroDor.Types.WLANRadioStandard.P:
                    m_IFBW.Value = 5000000;
                    break;
                case BriroDor.Types.WLANRadioStandard.N:
                case BriroDor.Types.WLANRadioStandard.N40:
                case BriroDor.Types.WLANRadioStandard.VHTN40:
                    m_IFBW.Value = 40000000;
                    break;
                case BriroDor.Types.WLANRadioStandard.AC80:
                case BriroDor.Types.WLANRadioStandard.AX40:
                case BriroDor.Types.WLANRadioStandard.AX40DLUL:
                case BriroDor.Types.WLANRadioStandard.AX80:
                    m_IFBW.Value = 80000000;
                    break;
                case BriroDor.Types.WLANRadioStandard.AC160:
                case BriroDor.Types.WLANRadioStandard.AX160:
                    m_IFBW.Value = 160000000;
                    break;
                case BriroDor.Types.WLANRadioStandard.M:
                    m_IFBW.Value = 10000000;
                    break;
                default:
                    m_IFBW.Value = 25000000;
                    break;
            }

            // The step providers are switched after the value is set, so the written bandwidth is
            // re-quantized to the sequence for the current filter type.
            SelectiveIFBw();
        }

        #region Methods - Event Handler

        protected void app_Presetting(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, System.EventArgs e)
        {
            m_IsPresettingFlag = false;
        }
        #endregion
        /// <summary>
        /// responsible to switch between different IF Bw type
        /// </summary>
        private void SelectiveIFBw()
        {
            // Nothing is switched when there is no instigator, so the providers stay as they are
            // until a superior has actually changed.
            if (_dependencyResolver.Instigator == null)
                return;

            string strInstigatorClassName = _dependencyResolver.Instigator.Name;

            SwitchStepRpgProviderForFiterType();
        }
        /// <summary>
        /// change the step RPG provider on  IF Bw while Gaussian and Flattop filter
        /// </summary>
        /// 
        private void SwitchStepRpgProviderForFiterType()
        {
            // The bandwidth is captured before any provider swap so that the same value can be
            // written back afterwards.
            double infoBw = 0;
            infoBw = m_IFBW.Value;
            // The filter-type step tables apply only when an arbitrary sample rate is not active.
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(_data))
            {
                //if we're in gauss mode augment the step provider dynamically
                if (m_IFBwType.Value == BriroDor.Types.ChannelFilterType.Gaussian)
                {
                    // The providers are only swapped when they differ, so repeated adjustments do
                    // not reinstall the same objects.
                    if (!m_IFBW.StepProvider.Equals(m_GausStepProvider))
                    {
                        m_IFBW.StepProvider = m_GausStepProvider;
                        m_IFBW.RpgProvider = m_GausStepProvider;
                        m_IFBW.EntryQuantizer = m_GausStepProvider;
                    }
                }
                else if (m_IFBwType.Value == BriroDor.Types.ChannelFilterType.Flattop)
                {
                    if (!m_IFBW.StepProvider.Equals(m_FlattopStepProvider))
                    {
                        m_IFBW.StepProvider = m_FlattopStepProvider;
                        m_IFBW.RpgProvider = m_FlattopStepProvider;
                        m_IFBW.EntryQuantizer = m_FlattopStepProvider;
                    }
                }

                //hack to fake out the current step value to force it to recalc itself and 
                //get within the range of the new step provider
                m_IFBW.Value = infoBw - 1;
                m_IFBW.Value = infoBw;
            }
            else
            {

                // With an arbitrary sample rate active, the Gaussian and Flattop tables are
                // replaced by a six-per-decade step sequence, and a finer 24-per-decade sequence
                // is used for the knob.
                if (!m_IFBW.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
                {
                    m_IFBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    m_IFBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            // We do not need rounding step provider, since we may return either 120M or 122.88M for the request of 128M.
            // The range limitation for AiT and UI can be controlled in the AdjustMaxvalue static method.
            m_IFBW.EntryQuantizer = null;
                }
            }
        }
        private static readonly System.Type[] m_superiors = new System.Type[] { typeof(InfoBWTypeDepInfo),typeof(SignalInputPortDepInfo),
        typeof(BbiqSignalInputDepInfo),typeof(IFPathSelectionDepInfo),
            typeof(WlanModeSetupRadioStdDepInfo)};
    }

    #endregion

    #region PvT PreAdc State and Bandwidth

    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff"), data)
        {
        }
    }

    /// <summary>
    /// collection of PreAdc BW dependencies
    /// used to define dependencies for PreAdc BW
    /// </summary>
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_IFBW;
        private IEnumParameter m_IFBWType;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;
        private System.Collections.Hashtable m_Platform;

        /// <summary>
        /// collection of PreAdc BW superiors
        /// </summary>
        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff");
            m_Platform = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
        }

        public override void Adjust()
        {
            // When the pre-ADC filter is off, the bandwidth is parked at 10 MHz. When it is on, it
            // follows the IF bandwidth: for example, 40 MHz Gaussian gives 100 MHz, and 40 MHz of
            // any other type gives 50 MHz.
            if (!m_PreAdcFilterBwOnOff.Value)
            {
                m_PreAdcFilterBw.Value = 10e6;
            }
            else if (m_IFBWType.Value == BriroDor.MAC.PhysicsEnums.RBWType.Gaussian)
            {
                m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
            }
            else
            {
                m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
            }
        }
        private static readonly System.Type[] m_superiors = new System.Type[] { 
            typeof(InfoBWDepInfo), 
            typeof(InfoBWTypeDepInfo), 
            typeof(PreAdcFilterOnOffDepInfo) };
    }
    /// <summary>
    /// Defines the Dependencies on the Threshold Type
    /// </summary>
    public class ThresholdTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Defines the Dependencies on the Threshold Type
        /// </summary>
        public ThresholdTypeDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_ThresholdType", typeof(IEnumParameter)) as IParameter)
        {
        }
    }
    /// <summary>
    /// Defines the Dependencies on the current maximum power
    /// </summary>
    public class CurrentMaxPointDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Defines the Dependencies on the current maximum power
        /// </summary>
        public CurrentMaxPointDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PVT_CurrentMaxPwr", typeof(IAmplitudeParameter)) as IParameter)
        {
        }
    }
    /// <summary>
    /// Defines the Dependenceis on the Threshold Level
    /// </summary>
    public class ThresholdLvlDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Defines the Dependenceis on the Threshold Level
        /// </summary>
        public ThresholdLvlDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_ThresholdLevel", typeof(IDoubleParameter)) as IParameter)
        {
        }
    }

    /// <summary>
    /// Defines the Dependencies on the Absolute Amplitude Threshold Input Buffer
    /// </summary>
    public class AbsAmplitudeThresholdLvlInputBufferDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_ThresholdType;
        private IDoubleParameter m_ThresholdLvl;
        private IAmplitudeParameter m_AbsAmpThresholdInputBuffer;

        /// <summary>
        /// Defines the Dependencies on the Absolute Amplitude Threshold Input Buffer
        /// </summary>
        public AbsAmplitudeThresholdLvlInputBufferDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_AbsAmpThresholdInputBuffer", typeof(IAmplitudeParameter)) as IDataObject, data, m_superiors)
        {
            m_ThresholdType = DicUtil.SafeBind(_data, "PvT_ThresholdType", typeof(IEnumParameter)) as IEnumParameter;
            m_ThresholdLvl = DicUtil.SafeBind(_data, "PvT_ThresholdLevel", typeof(IDoubleParameter)) as IDoubleParameter;
            m_AbsAmpThresholdInputBuffer = (IAmplitudeParameter)_externalObj;
        }
        /// <summary>
        /// Defines the First Change Event for the dependencies.
        /// </summary>
        public override void FirstChange()
        {
            // The level is loaded from the absolute buffer only while the threshold type is
            // Absolute, so a relative level is never overwritten with a dBm value.
            if (m_ThresholdType.Value == AbsRelType.Absolute)
            {
                m_ThresholdLvl.Value = m_AbsAmpThresholdInputBuffer.Value;
            }
        }
        /// <summary>
        /// Defines the adjustment event for the dependency
        /// </summary>
        public override void Adjust()
        {
            // Any level change is copied into the buffer. The relative class does the same, so
            // both buffers receive the level regardless of type.
            m_AbsAmpThresholdInputBuffer.Value = m_ThresholdLvl.Value;
        }
        private static readonly System.Type[] m_superiors = new System.Type[] { typeof(ThresholdLvlDepInfo) };
    }
    /// <summary>
    /// Defines the Dependencies on the Relative Amplitude Threshold Input Buffer
    /// </summary>
    public class RelAmplitudeThresholdLvlInputBufferDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_ThresholdType;
        private IDoubleParameter m_ThresholdLvl;
        private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer;
        /// <summary>
        /// Defines the Dependencies on the Relative Amplitude Threshold Input Buffer
        /// </summary>
        public RelAmplitudeThresholdLvlInputBufferDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_RelAmpThresholdInputBuffer", typeof(IRelativeAmplitudeParameter)) as IDataObject, data, m_superiors)
        {
            m_ThresholdType = DicUtil.SafeBind(_data, "PvT_ThresholdType", typeof(IEnumParameter)) as IEnumParameter;
            m_ThresholdLvl = DicUtil.SafeBind(_data, "PvT_ThresholdLevel", typeof(IDoubleParameter)) as IDoubleParameter;
            m_RelAmpThresholdInputBuffer = (IRelativeAmplitudeParameter)_externalObj;
        }
        /// <summary>
        /// Defines the First Change Event for the dependencies.
        /// </summary>
        public override void FirstChange()
        {
            // The level is loaded from the relative buffer only while the threshold type is
            // Relative.
            if (m_ThresholdType.Value == AbsRelType.Relative)
            {
                m_ThresholdLvl.Value = m_RelAmpThresholdInputBuffer.Value;
            }
        }
        /// <summary>
        /// Defines the adjustment event for the dependency
        /// </summary>
        public override void Adjust()
        {
            m_RelAmpThresholdInputBuffer.Value = m_ThresholdLvl.Value;
        }
        private static readonly System.Type[] m_superiors = new System.Type[] { typeof(ThresholdLvlDepInfo) };
    }
    #endregion

    #region Trace Info
    /// <summary>
    /// the dependency that notifies trace dependents when a trace is inactive
    /// </summary>
    public class TraceBaseDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// ID of the trace
        /// </summary>
        protected int m_ID;

        /// <summary>
        /// ID variable for Measurment type
        /// </summary>
        public int ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        /// <summary>
        ///  the dependency that notifies trace dependents when a trace is inactive
        /// </summary>
        public TraceBaseDepInfo(SAListParameter<float> theTrace, IDataDictionary data)
            : base(theTrace, data)
        {
        }
    }
    /// <summary>
    ///  the dependency that notifies trace dependents of modifications to result trace
    /// </summary>
    public class RfEnvelopeTraceDepInfo : TraceBaseDepInfo
    {
        /// <summary>
        /// the trace dependents of modifications to result trace
        /// </summary>
        public RfEnvelopeTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace"), data)
        {
            // A negative ID marks this trace as the RF envelope result and keeps it apart from the
            // non-negative indices that normal traces use.
            m_ID = -10;
        }
    }
    #endregion
}
