/*
 * Dependency rules for an ACP measurement's settings. RestartDepInfo is given a long list of
 * setting rules as superiors, and its Adjust flags the current result dirty and then aborts and
 * restarts the measurement. ViewEnumDepInfo and ViewNumDepInfo keep a view enum and a view number
 * matched through each enum member's order. The RfEnv x-axis rules work out the reference value
 * and the scale per division from the display time, but only while auto scaling is on.
 * XAutoScalingRfEnvDepInfo turns auto scaling off when either x-axis value is set by hand, and
 * back on when the acquisition time changes.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Hooks;
using BriroDor.Instrument.Shared;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.AcpMeasurement;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.MAC;


namespace BriroDor.Measurements.AcpMeasurement
{
    //---------------------------------------------
    class RestartDepInfo : global::Common.DR.DependencyInfo
    {
        /// <summary>
        /// Measurement that every Adjust aborts and restarts; it is held for the life of the rule.
        /// </summary>
        private IMeasurement m_theMeas;
        /// <summary>
        /// Dictionary that Adjust searches for the dirty marker on every call; the entry is not
        /// cached here.
        /// </summary>
        private IDataDictionary m_data;

        //======================================
        private static Type[] superiors =
            {
                typeof(RefOscDepInfo),
        typeof(ExtFreqRefDepInfo),
        typeof(InputCouplingDepInfo),
        typeof(SignalInputDepInfo),
        typeof(ExtGainPreampDepInfo),
        typeof(InfoBWDepInfo),
  typeof(InfoBWTypeDepInfo),
        typeof(PreAdcFilterBwDepInfo),
        typeof(PreAdcFilterOnOffDepInfo),
        typeof(IfGainAutoManDepInfo),
        typeof(IfGainStateDepInfo),
        typeof(InternalPreampOnOffDepInfo),
        typeof(InternalPreampBandDepInfo),
        typeof(BTCenterFrequencyDepInfo),
        typeof(AcquisitionTimeDepInfo),
        typeof(InfoBwDepInfo),
        typeof(SpanDepInfo),
        typeof(SweepPointsDepInfo),
        typeof(SweepPointsAutoDepInfo),
        typeof(TriggerRestartDepInfo),
        typeof(AverageStateDepInfo),
        typeof(AverageNumberDepInfo),
        typeof(BTChannelNumberDepInfo),
        typeof(TxFrequencyDepInfo),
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
        typeof(BTGeographyDepInfo),
        typeof(BTLMHDepInfo),
        typeof(SweepNumDepInfo),
        typeof(External1TriggerZeroSpanDelayCompDepInfo),
        typeof(External2TriggerZeroSpanDelayCompDepInfo),
        typeof(RFBurstTriggerZeroSpanDelayCompDepInfo)
            };

        //-----------------------------------------------
        public RestartDepInfo(IMeasurement meas, IDataDictionary dd)
            : base(superiors)
        {
            // Both references are stored as passed; no null check is made, so a null here only
            // fails later, inside Adjust.
            m_theMeas = meas;
            m_data = dd;
        }

        //---------------------------------
        public override void FirstChange()
        {
            base.FirstChange();
            // The first change goes through the same dirty-mark and restart path as later ones.
            Adjust();
        }

        //---------------------------------
        public override void Adjust()
        {
            // Base handling runs first; the marker and the restart then always follow, whichever
            // superior set off the call.
            base.Adjust();
            // Precondition: the dictionary must hold a boolean parameter under this key, because
            // the result of the as-cast is used without a null check.
            IBooleanParameter dirtyopt = m_data["DirtyMarker"] as IBooleanParameter;
            // The dirty marker is set before the restart so the old result is already flagged when
            // the new sweep begins.
            dirtyopt.Value = true;
            // Every call restarts the measurement, so a burst of setting changes causes one
            // restart for each Adjust.
            m_theMeas.AbortAndRestart();
        }
    }
    //---------------------------------

    public class ViewEnumDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Number side of the pair, read by Adjust as the order to look up.
        /// </summary>
        private IIntParameter m_ViewSwitchNum = null;
        /// <summary>
        /// Enum side of the pair, written by Adjust when a member's order matches.
        /// </summary>
        private IEnumParameter m_ViewSwitch = null;

        /// <summary>
        /// The view enum and view number each depend on the other; each rule copies in one
        /// direction only, so the pair stays in step whichever side the user sets.
        /// </summary>
        public ViewEnumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum) :
            base(viewSwitch, typeof(ViewNumDepInfo))
        {
            // The enum parameter is also passed to the base as this rule's own object, with
            // ViewNumDepInfo as its only superior.
            this.m_ViewSwitchNum = viewSwitchNum;
            this.m_ViewSwitch = viewSwitch;
        }

        /// <summary>
        /// Number to enum: for example, a number of 2 selects the member whose Order is 2.
        /// </summary>
        public override void Adjust()
        {
            // Enumparameter init
            EnumMemberInfo[] em = m_ViewSwitch.Members.GetEnumMemberInfo();
            // Members are scanned in the order GetEnumMemberInfo returns them, and the break keeps
            // the first match.
            foreach (EnumMemberInfo info in em)
            {
                // Picks the member whose order equals the number; if none matches, the enum keeps
                // its current value.
                if (info.Order == m_ViewSwitchNum.Value)
                {
                    m_ViewSwitch.Value = info.EnumValue;
                    break;
                }
            }
        }
    }

    //---------------------------------
    public class ViewNumDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Number side, written by this rule's Adjust.
        /// </summary>
        private IIntParameter m_ViewSwitchNum = null;
        /// <summary>
        /// Enum side, read by this rule's Adjust to find the selected member.
        /// </summary>
        private IEnumParameter m_ViewSwitch = null;

        /// <summary>
        /// Mirrors ViewEnumDepInfo: the number parameter is the rule's own object and
        /// ViewEnumDepInfo is its superior.
        /// </summary>
        public ViewNumDepInfo(IIntParameter viewSwitchNum, IEnumParameter viewSwitch) :
            base(viewSwitchNum, typeof(ViewEnumDepInfo))
        {
            this.m_ViewSwitchNum = viewSwitchNum;
            this.m_ViewSwitch = viewSwitch;
        }

        /// <summary>
        /// Enum to number: Equals compares each member value with the current selection, and that
        /// member's Order is copied to the number.
        /// </summary>
        public override void Adjust()
        {
            // Enumparameter init
            EnumMemberInfo[] em = m_ViewSwitch.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo info in em)
            {
                // Reverse mapping: the number becomes the order of the selected member, left
                // unchanged when no member matches.
                if (info.EnumValue.Equals(m_ViewSwitch.Value))
                {
                    m_ViewSwitchNum.Value = info.Order;
                    break;
                }
            }
        }
    }

    //----------------------------------------------------------------------
    public class XScaleRefLevelRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Target of this rule; it is written only while auto scaling is on.
        /// </summary>
        private readonly IDoubleParameter m_xScaleRefLevel = null;
        /// <summary>
        /// Left, Center or Right selector that picks which point of the display time becomes the
        /// reference.
        /// </summary>
        private readonly IEnumParameter m_xScaleRefPos = null;
        private readonly IBooleanParameter m_xAutoScaling = null;
        /// <summary>
        /// Display time, the span that the reference is placed within.
        /// </summary>
        private readonly ITimeParameter m_ActualAcqTime = null;

        /// <summary>
        /// Changes to the reference position, auto scaling or display time reach this rule through
        /// these superiors.
        /// </summary>
        private static Type[] m_superiors = new Type[]
    {
        typeof(XScaleRefPosRfEnvDepInfo),
        typeof(XAutoScalingRfEnvDepInfo),
      typeof(DisplayTimeDepInfo)
    };

        //-----------------------------------------------------------------------
        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data) :
            base(data.SafeGet<IDoubleParameter>("XReferenceValue"), data, m_superiors)
        {
            // The same key is passed to the base, so this field and the rule's own object are one
            // parameter.
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>("XReferenceValue");
            m_xScaleRefPos = data.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_ActualAcqTime = data.SafeGet<ITimeParameter>("DisplayTime");
        }

        //-----------------------------------------------------------------------
        public override void Adjust()
        {
            // With no instigator, for example on a call that no parameter change started, the
            // reference keeps its value.
            if (_dependencyResolver.Instigator == null)
                return;

            String instName = _dependencyResolver.Instigator.Name;

            // Only auto scaling moves the reference; in manual mode the user's value is kept.
            if (m_xAutoScaling.Value == true)
            {
                double refLevelLeft = 0;
                // The reference sits at 0, half or all of the display time; for example a 10 ms
                // display gives 0, 5 ms or 10 ms.
                double refLevelCenter = m_ActualAcqTime.Value / 2;
                double refLevelRight = m_ActualAcqTime.Value;

                int a = (int)m_xScaleRefPos.Value;
                double refLevel = 0;
                // The enum value is cast to XRefPosition so that only the three named positions
                // pick a computed point.
                switch ((XRefPosition)m_xScaleRefPos.Value)
                {
                    case XRefPosition.Left: refLevel = refLevelLeft;
                        break;
                    case XRefPosition.Center: refLevel = refLevelCenter;
                        break;
                    case XRefPosition.Right: refLevel = refLevelRight;
                        break;
                    // An unknown position falls back to the left edge, time zero.
                    default: refLevel = refLevelLeft;
                        break;
                }
                // Writing the reference here can make XAutoScalingRfEnvDepInfo see this rule as
                // the instigator and turn auto scaling off.
                m_xScaleRefLevel.Value = refLevel;
            }
        }
    }

    //-----------------------------------------------------------------------
    public class XScaleDivRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Scale per division, recomputed from the display time while auto scaling is on.
        /// </summary>
        private readonly IDoubleParameter m_xScaleDiv = null;
        private readonly IBooleanParameter m_xAutoScaling = null;
        private readonly ITimeParameter m_ActualAcqTime = null;

        /// <summary>
        /// Auto scaling and display time are the only inputs, so a change of reference position
        /// leaves the scale as it is.
        /// </summary>
        private static Type[] m_superiors = new Type[]
    {
        typeof(XAutoScalingRfEnvDepInfo),
      typeof(DisplayTimeDepInfo)
    };

        //-----------------------------------------------------------------------
        public XScaleDivRfEnvDepInfo(IDataDictionary data) :
            base(data.SafeGet<IDoubleParameter>("XScalePerDivision"), data, m_superiors)
        {
            // Same key as the base object, so this field is the rule's own parameter.
            m_xScaleDiv = data.SafeGet<IDoubleParameter>("XScalePerDivision");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_ActualAcqTime = data.SafeGet<ITimeParameter>("DisplayTime");
        }

        //-----------------------------------------------------------------------
        public override void Adjust()
        {
            // In manual mode the scale keeps whatever value the user last set.
            if (m_xAutoScaling.Value == true)
            {
                // The left edge is fixed at zero, so the span is simply the display time.
                double refLevelLeft = 0;
                double refLevelRight = m_ActualAcqTime.Value;

                // The display time is spread over ten divisions; 10 ms gives 1 ms per division.
                m_xScaleDiv.Value = (refLevelRight - refLevelLeft) / 10.0;
            }
        }
    }

    //-----------------------------------------------------------------------
    public class XScaleRefPosRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        //-----------------------------------------------------------------------
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data) :
            base(data.SafeGet<IEnumParameter>("XRefPosition_RfEnv"), data)
        {
        }
    }

    //-----------------------------------------------------------------------
    public class XAutoScalingRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Flag that this rule turns on or off according to which rule started the change.
        /// </summary>
        private IBooleanParameter m_XAutoScaleRfEnv = null;
        private ITimeParameter m_ActualAcqTime = null;

        /// <summary>
        /// Both x-axis value rules are superiors here, which lets a manual edit of either one reach
        /// this Adjust.
        /// </summary>
        private static Type[] m_superiors = new Type[]
    {
        typeof(XScaleDivRfEnvDepInfo),
        typeof(XScaleRefLevelRfEnvDepInfo),
      typeof(DisplayTimeDepInfo)
    };

        //-----------------------------------------------------------------------
        public XAutoScalingRfEnvDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv"), data, m_superiors)
        {
            m_XAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            // Read through the base's dictionary with a direct cast; the entry must be a time
            // parameter, or construction throws.
            m_ActualAcqTime = (ITimeParameter)_data["DisplayTime"];
        }

        //-----------------------------------------------------------------------
        public override void Adjust()
        {
            base.Adjust();

            // Without an instigator the flag is left unchanged.
            if (_dependencyResolver.Instigator == null)
                return;

            // Type.Name is the short class name, so the comparisons below match on the class name
            // alone, without its namespace.
            String instName = _dependencyResolver.Instigator.Name;

            // Setting the reference or the scale by hand turns auto scaling off, so the next
            // adjust does not overwrite the user's value.
            if (instName == typeof(XScaleRefLevelRfEnvDepInfo).Name ||
                instName == typeof(XScaleDivRfEnvDepInfo).Name)
            {
                // This also fires when the x-axis rules write their own auto-scaled values, so the
                // flag can drop even though the user did not edit the axis.
                m_XAutoScaleRfEnv.Value = false;
            }

            // A new acquisition time turns auto scaling back on so the axis fits the new time
            // span.
            if (instName == typeof(AcquisitionTimeDepInfo).Name)
            {
                // AcquisitionTimeDepInfo is not in this rule's superior list, so this branch
                // depends on that rule being the instigator by some other path.
                m_XAutoScaleRfEnv.Value = true;
            }
        }
    }

    //-----------------------------------------------------------------------
    public class DisplayTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Has no superiors and no Adjust of its own; it only makes the display time available as a
        /// superior type for the x-axis rules.
        /// </summary>
        public DisplayTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("DisplayTime"))
        {
        }
    }

}

//end namespace BriroDor.Measurements.AcpMeasurement
