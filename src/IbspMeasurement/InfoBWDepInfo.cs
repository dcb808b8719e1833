/*
 * Builds the dependency rules that surround the information bandwidth. When the filter shape or
 * the IF path changes, InfoBWDepInfo swaps the step, RPG and entry providers between a Gaussian
 * table, a Flattop table and a generic PPD sequence. PreAdcFilterBwDepInfo derives the pre-ADC
 * filter width from the info bandwidth and the shape. RestartDepInfo sits below a long list of
 * superiors: whenever any of them adjusts, it sets DirtyMarker and aborts and restarts the
 * measurement. The rest of the file keeps the view enum and the view number in step with each
 * other, and derives the RF-envelope X-axis reference and per-division values from DisplayTime
 * while auto scaling is on.
 */
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.IbspMeasurement
{
    using System;
    using System.Collections;
    using BriroDor.Application;
    using BriroDor.Hooks;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.Physics;
    using BriroDor.Types;
    using BriroDor.Utils;

    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    using Common;
    using global::Common.DR;

    /// <summary>
    /// This class resolves dependencing between "Info BW" and "Resolution Bandwidth Shape".
    /// Different step and step factor should be assigned to Info BW, when the filter type is switched between Gaussian and Flattop.
    /// </summary>
    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        public InfoBWTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape"), data)
        {
        }
    }

    public class InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Changes to the filter shape, the signal input port, the BBIQ input or the IF path
        /// selection all trigger Adjust on the info bandwidth.
        /// </summary>
        static private Type[] m_superiors = new Type[]
        {
            typeof(InfoBWTypeDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(BbiqSignalInputDepInfo),
            typeof(IFPathSelectionDepInfo),
        };

        private IEnumParameter m_IFBwType;
        private IFrequencyParameter m_IFBW;
        /// <summary>
        /// Caches the largest info bandwidth the active IF database allows; it is recomputed after
        /// every clamp in Adjust.
        /// </summary>
        private double m_MaxIFBW;
        /// <summary>
        /// The two table-based providers are built once, in the constructor, from PDB tables. They
        /// are then reused, so the Equals checks in SwitchStepRpgProviderForFiterType compare
        /// against the same instances.
        /// </summary>
        private ExplicitSequenceProvider m_GausStepProvider;
        private ExplicitSequenceProvider m_FlattopStepProvider;
        private ActiveIFDatabase m_ActiveIFDB;
        /// <summary>
        /// Set to true by app_Presetting and back to false by app_Presetted, so it is true only
        /// between those two events.
        /// </summary>
        protected bool m_IsPresettingFlag;

        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, m_superiors)
        {
            m_IFBwType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);

            // avoid hard coded FIR Pattern
            var fbw_flat = (double[])m_ActiveIFDB.PDB["RbwFlattopTable"];
            var fbw_flattop = InfoBwUtils.ExtendSequenceForBBIQ( fbw_flat, m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false );
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(fbw_flattop));

            var fbw_gaus = (double[])m_ActiveIFDB.PDB["RbwSetTenPercent"];
            var fbw_gaussian = InfoBwUtils.ExtendSequenceForBBIQ( fbw_gaus, m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false );
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(fbw_gaussian));
        }

        /// <summary>
        /// On the first change, only the providers are reselected; the max-value clamp that Adjust
        /// performs is skipped here.
        /// </summary>
        public override void FirstChange()
        {
            SelectiveIFBw();
        }

        /// <summary>
        /// It would not be appropriate that new restriction of Info BW caused by ADC-BWLimit change 
        /// is considered as a user defined value that has to be preserved. Therefore the value of 
        ///  Info BW is set equal to min( user defined, maximum possible value). This enables allows 
        /// to set back the Info BW to the original value, when the ADC BWLimit gets extended agian.
        /// </summary>
        public override void Adjust()
        {
            // The order matters: the parameter's maximum is clamped first, then the cached maximum
            // is refreshed, and only then are the providers switched, so the value rewrite in
            // SelectiveIFBw runs under the new limit.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_ActiveIFDB);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            SelectiveIFBw();
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        private void SelectiveIFBw()
        {
            // Get instigator name for callback.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string targetDependencyName = _dependencyResolver.Instigator.Name;
            SwitchStepRpgProviderForFiterType();
        }

        private void SwitchStepRpgProviderForFiterType()
        {
            double cuurentIFBW = 0;
            cuurentIFBW = m_IFBW.Value;

            // While the arbitrary sample rate is inactive, the shape picks a table provider.
            // Otherwise the generic six-per-decade sequence is used, whatever the shape.
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(_data))
            {
                if (m_IFBwType.Value == (int)ChannelFilterType.Gauss)
                {
                    // The Equals guard reassigns the three providers only when the shape has
                    // actually moved to the other table. A shape that is neither Gauss nor Flattop
                    // leaves the providers as they were.
                    if (!m_IFBW.StepProvider.Equals(m_GausStepProvider))
                    {
                        m_IFBW.StepProvider = m_GausStepProvider;
                        m_IFBW.RpgProvider = m_GausStepProvider;
                        m_IFBW.EntryQuantizer = m_GausStepProvider; //to restrict entry to defined line
                    }
                }
                else if (m_IFBwType.Value == (int)ChannelFilterType.Flattop)
                {
                    if (!m_IFBW.StepProvider.Equals(m_FlattopStepProvider))
                    {
                        m_IFBW.StepProvider = m_FlattopStepProvider;
                        m_IFBW.RpgProvider = m_FlattopStepProvider;
                        m_IFBW.EntryQuantizer = m_FlattopStepProvider; //to restrict entry to defined line
                    }
                }
                // case to assign correct Info BW
                m_IFBW.Value = cuurentIFBW - 1.0;
                m_IFBW.Value = cuurentIFBW;
            }
            else
            {
                // A fresh provider is fetched from StepFactory for the comparison. The step
                // provider uses SixPPD, while the RPG uses the finer Rpg24PPD. The entry quantizer
                // is cleared, so entry is no longer held to the table values.
                if (!m_IFBW.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
                {
                    m_IFBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    m_IFBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                    m_IFBW.EntryQuantizer = null;
                }
            }
        }
    }

    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff"), data)
        { }
    }

    /// <summary>
    /// Derives the pre-ADC filter width from the info bandwidth, its shape and the on/off switch,
    /// all three of which are listed as superiors.
    /// </summary>
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        static private Type[] m_superiors = new Type[]
        {
            typeof(InfoBWDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(PreAdcFilterOnOffDepInfo),
        };

        private IFrequencyParameter m_IFBW;
        private IEnumParameter m_IFBWType;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;
        private Hashtable m_Platform;

        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff");
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void Adjust()
        {
            // When the filter is off, the width is fixed at 1e7 regardless of the info bandwidth.
            if (!m_PreAdcFilterBwOnOff.Value)
            {
                m_PreAdcFilterBw.Value = 1e7;
            }
            else
            {
                // The shape is read here as PhysicsEnums.RBWType, whereas InfoBWDepInfo compares
                // the same parameter with ChannelFilterType.
                if ((PhysicsEnums.RBWType)m_IFBWType.Value == PhysicsEnums.RBWType.GAUSS)
                {
                    // A Gaussian shape gets 2.5 times the info bandwidth, for example 4e6 gives
                    // 1e7. Every other shape gets 1.25 times, so 4e6 gives 5e6.
                    m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
                }
                else
                {
                    m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
                }
            }
        }
    }

    /// <summary>
    /// Has no parameter of its own, since it derives from DependencyInfo and passes only the
    /// superiors. Its sole job is to restart the measurement when any listed entry adjusts.
    /// </summary>
    internal class RestartDepInfo : DependencyInfo
    {
        static private Type[] superiors = new Type[]
        {
            typeof(RefOscDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(InputCouplingDepInfo),
            typeof(SignalInputDepInfo),
            typeof(ExtGainPreampDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(InternalPreampBandDepInfo),
            typeof(InfoBWDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(PreAdcFilterBwDepInfo),
            typeof(PreAdcFilterOnOffDepInfo),
            typeof(IfGainAutoManDepInfo),
            typeof(IfGainStateDepInfo),
            typeof(BTCenterFrequencyDepInfo),
            typeof(AcquisitionTimeDepInfo),
            typeof(InfoBwDepInfo),
            typeof(SpanDepInfo),
            typeof(SweepPointsDepInfo),
            typeof(SweepPointsAutoDepInfo),
            typeof(TriggerRestartDepInfo),
            typeof(AverageStateDepInfo),
            typeof(AverageNumberDepInfo),
            typeof(DecimationRateDepInfo),
            typeof(FarLimitDepInfo),
            typeof(NearLimitDepInfo),
            typeof(RelativeLimitDepInfo),
            typeof(BTChannelNumberDepInfo),
            typeof(TimeGuardDelayDepInfo),
            typeof(TxFrequencyDepInfo),
            typeof(MaskPositionAutoDepInfo),
            typeof(MaskPositionTypeDepInfo),
            typeof(PreSelectDepInfo),
            typeof(RbwFilterShapeDepInfo),
            typeof(DetectTypeDepInfo),
            typeof(FftOverlapDepInfo),
            typeof(DetectorRestartDepInfo),
            typeof(DetectorAutoRestartDepInfo),
            typeof(TraceTypeDepInfo),
            typeof(SweepTimeRestartDepInfo),
            typeof(GateStateDepInfo),
            typeof(GateViewDepInfo),
            typeof(GateViewSweepTimeDepInfo),
            typeof(GateDelayDepInfo),
            typeof(GateLengthDepInfo),
            typeof(GateSourceDepInfo),
            typeof(GateControlDepInfo),
            typeof(GatePolarityDepInfo),
            typeof(GateLevelDepInfo),
            typeof(GateHoldoffDepInfo),
            typeof(GateHoldoffAutoDepInfo),
            typeof(GateDelayCompensationDepInfo),
            typeof(PeriodicTimerSyncHoldoffDepInfo),
            typeof(PeriodicTimerSyncHoldoffStateDepInfo),
            typeof(MeasMethodDepInfo),
            typeof(VbwRestartDepInfo),
            typeof(RbwRestartDepInfo),
            typeof(SweepTimeDepInfo),
            typeof(SweepNumDepInfo),
            typeof(BTGeographyDepInfo),
            typeof(BTLMHDepInfo),
            typeof(SyncStepDepInfo),
            typeof(External1TriggerZeroSpanDelayCompDepInfo),
            typeof(External2TriggerZeroSpanDelayCompDepInfo),
            typeof(RFBurstTriggerZeroSpanDelayCompDepInfo)
        };

        private IMeasurement m_theMeas;
        private IDataDictionary m_data;

        public RestartDepInfo(IMeasurement meas, IDataDictionary dd)
            : base(superiors)
        {
            m_theMeas = meas;
            m_data = dd;
        }

        /// <summary>
        /// Running Adjust after the base call means the first change also marks the data dirty and
        /// restarts the measurement.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            this.Adjust();
        }

        public override void Adjust()
        {
            base.Adjust();
            // DirtyMarker is set before AbortAndRestart, so it already reads true when the restart
            // begins. The cast uses `as`, so a missing or differently typed entry gives null here.
            IBooleanParameter dirtyMarker = m_data["DirtyMarker"] as IBooleanParameter;
            dirtyMarker.Value = true;
            m_theMeas.AbortAndRestart();
        }
    }

    #region InstigatorUpdaters
    /// <summary>
    /// ViewEnumDepInfo and ViewNumDepInfo name each other as superiors, so a change to either one
    /// writes the other.
    /// </summary>
    public class ViewEnumDepInfo : DataObjDepInfo
    {
        // View Number 파라미터와 ViewSwitch.Enum의 인덱스와 일치시키기 위한 Dependency Class 입니다.
        // 둘 중에 하나가 바귀면 연동 시키도록 하게 해둡니다.
        private IIntParameter m_ViewSwitchNum;
        private IEnumParameter m_ViewSwitch;
        public ViewEnumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum )
            : base(viewSwitch, typeof(ViewNumDepInfo))
        {
            m_ViewSwitchNum = viewSwitchNum;
            m_ViewSwitch = viewSwitch;
        }
        public override void Adjust()
        {
            // Finds the member whose Order equals the view number and selects it. If no member
            // matches, the enum value is left unchanged.
            EnumMemberInfo[] info = (EnumMemberInfo[])m_ViewSwitch.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo i in info)
            {
                if (i.Order == m_ViewSwitchNum.Value)
                {
                    m_ViewSwitch.Value = i.EnumValue;
                    break;
                }
            }
        }
    }

    public class ViewNumDepInfo : DataObjDepInfo
    {
        // View Number 파라미터와 ViewSwitch.Enum의 인덱스와 일치시키기 위한 Dependency Class 입니다.
        // 둘 중에 하나가 바귀면 연동 시키도록 하게 해둡니다.
        private IIntParameter m_ViewSwitchNum;
        private IEnumParameter m_ViewSwitch;
        public ViewNumDepInfo(IIntParameter viewSwitchNum, IEnumParameter viewSwitch)
            : base(viewSwitchNum, typeof(ViewEnumDepInfo))
        {
            m_ViewSwitchNum = viewSwitchNum;
            m_ViewSwitch = viewSwitch;
        }

        public override void Adjust()
        {
            // Finds the member that holds the current enum value and copies its Order into the
            // number, for example a member with Order 2 sets the number to 2.
            EnumMemberInfo[] info = (EnumMemberInfo[])m_ViewSwitch.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo i in info)
            {
                if (i.EnumValue.Equals(m_ViewSwitch.Value))
                {
                    m_ViewSwitchNum.Value = i.Order;
                    break;
                }
            }
        }
    }
    #endregion

    #region RfEnv X-Scale Dependency class
    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        static private Type[] m_superiors = new Type[]
        {
            typeof(XScaleRefPosRfEnvDepInfo),
            typeof(XAutoScalingRfEnvDepInfo),
            typeof(DisplayTimeDepInfo)
        };

        private readonly IDoubleParameter m_xScaleRefLevel;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_ActualAcqTime;

        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data) :
            base(data.SafeGet<IDoubleParameter>("XReferenceValue"), data, m_superiors)
        {
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>("XReferenceValue");
            m_xScaleRefPos = data.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_ActualAcqTime = data.SafeGet<ITimeParameter>("DisplayTime");
        }

        /// <summary>
        /// With no instigator, the reference value is left unchanged.
        /// </summary>
        public override void Adjust()
        {
            // Get instigator name for callback.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string targetDependencyName = _dependencyResolver.Instigator.Name;

            // If XScale Mode is Auto set the XScale Left/Right/Center.
            if (m_xAutoScaling.Value)
            {
                double leftPos = 0.0;
                double centerRef = m_ActualAcqTime.Value * 0.5;
                double rightRef = m_ActualAcqTime.Value;
                int xRefPos = (int)m_xScaleRefPos.Value;
                double ref_x = 0;

                // The position picks a point on the span from 0 to DisplayTime. For example, with
                // DisplayTime 0.01, Center gives 0.005, Right gives 0.01, and Left or any unlisted
                // position gives 0.
                switch ((BluetoothEnums.XRefPosition)m_xScaleRefPos.Value)
                {
                    case BluetoothEnums.XRefPosition.Center:
                        ref_x = centerRef;
                        break;
                    case BluetoothEnums.XRefPosition.Right:
                        ref_x = rightRef;
                        break;
                    case BluetoothEnums.XRefPosition.Left:
                    default:
                        ref_x = leftPos;
                        break;
                }

                m_xScaleRefLevel.Value = ref_x;
            }
        }
    }
        #endregion
    #region RfEnv X-Scale Dependency class
    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        static private Type[] m_superiors = new Type[]
        {
            typeof(XAutoScalingRfEnvDepInfo),
            typeof(DisplayTimeDepInfo)
        };

        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_ActualAcqTime;

        public XScaleDivRfEnvDepInfo(IDataDictionary  data) :
                base(data.SafeGet<IDoubleParameter>("XScalePerDivision"), data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>("XScalePerDivision");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_ActualAcqTime = data.SafeGet<ITimeParameter>("DisplayTime");
        }

        public override void Adjust()
        {
            // If XScale Mode is Auto set the XScale Left/Right/Center.
            if (m_xAutoScaling.Value)
            {
                double leftPos = 0.0;
                double rightRef = m_ActualAcqTime.Value;
                // Spreads the span from 0 to DisplayTime across 10 divisions, for example 0.01
                // gives 0.001 per division. With auto scaling off, the value is kept.
                m_xScaleDiv.Value = (rightRef - leftPos) / 10.0;
            }
        }
    }
    #endregion
    public class XScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("XRefPosition_RfEnv"), data)
        { }
    }

    #region RfEnv X-Scale Dependency class
    public class XAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// XScaleDivRfEnvDepInfo and XScaleRefLevelRfEnvDepInfo also list this type as a superior,
        /// so the auto flag and the scale values depend on each other.
        /// </summary>
        static private Type[] m_superiors = new Type[]
        {
            typeof(XScaleDivRfEnvDepInfo),
            typeof(XScaleRefLevelRfEnvDepInfo),
            typeof(DisplayTimeDepInfo)
        };

        private IBooleanParameter m_XAutoScaleRfEnv;
        private ITimeParameter m_ActualAcqTime;

        public XAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv"), data, m_superiors)
        {
            m_XAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_ActualAcqTime = (ITimeParameter)_data["DisplayTime"];
        }

        public override void Adjust()
        {
            base.Adjust();

            // Get instigator name for callback.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string targetDependencyName = _dependencyResolver.Instigator.Name;

            // If XScale Left/Right/Center or Div is changed auto scaling mode is O.F.F.
            if (targetDependencyName == typeof(XScaleRefLevelRfEnvDepInfo).Name ||
                targetDependencyName == typeof(XScaleDivRfEnvDepInfo).Name)
            {
                m_XAutoScaleRfEnv.Value = false;
            }

            // If acquisition time is changed, Scaling mode is O.N.
            if (targetDependencyName == typeof(AcquisitionTimeDepInfo).Name)
            {
                m_XAutoScaleRfEnv.Value = true;
            }

        }
    }
    #endregion
    /// <summary>
    /// Passes only the parameter to the base, without the dictionary, so that the X-scale entries
    /// can list DisplayTime as a superior.
    /// </summary>
    public class DisplayTimeDepInfo : DataObjDepInfo
    {
        public DisplayTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("DisplayTime"))
        {
        }

    }
}
