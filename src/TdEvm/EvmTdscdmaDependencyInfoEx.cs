/*
 * Keeps the TD-SCDMA EVM measurement's setup parameters consistent with each other and with the
 * X-axis scaling of its traces. Most classes pass their base the parameter they track and an array
 * of dependency-info types they are tied to, then override FirstChange or Adjust to clamp or
 * recompute values. The IF bandwidth follows the demod carrier count, the analysis subframe is
 * held below the result length, and IQ chips and chip offset are capped at 848. Several classes
 * only call AbortAndRestart on the measurement whenever they adjust. The X scale div and ref
 * classes share static helpers that derive values from trace length or measurement interval while
 * auto scaling is on, and all of them clear auto scaling in FirstChange.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.TdEvm
{
    /// <summary>
    /// class to deal with any changes to the InfoBW
    /// </summary>
    public class IfBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// the IF Bandwidth parameter
        /// </summary>
        private readonly IFrequencyParameter m_ifbw;
        /// <summary>
        /// the platform database
        /// </summary>
        private readonly System.Collections.Hashtable m_platform;
        /// <summary>
        /// demod carrier number
        /// </summary>
        private IIntParameter m_demodCarrierNumber;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the Data Dictionary</param>
        public IfBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, m_superiors)
        {
            // Reads the same InfoBw entry that was handed to the base, so Adjust writes to the
            // very parameter this dependency tracks.
            m_ifbw = data.SafeGet<IFrequencyParameter>("InfoBw");
            // A direct cast, so a PlatformDatabase entry of any other type throws
            // InvalidCastException at construction rather than later inside InfoBwUtils.
            m_platform = (System.Collections.Hashtable)data["PlatformDatabase"];
            InfoBwUtils.GetMaxInfoBW(m_platform);
            // Only the parameter object is kept; its Value is read on each Adjust, so the carrier
            // count current at that moment decides the bandwidth.
            m_demodCarrierNumber = data.SafeGet<IIntParameter>("Carrier Number");
        }
        /// <summary>
        /// the Adjust Method for this dependency
        /// </summary>
        public override void Adjust()
        {
            // Runs before MaxValue is compared below, so the clamp uses whatever limit InfoBwUtils
            // has set from the platform database.
            InfoBwUtils.AdjustMaxValue(m_ifbw, m_platform);
            InfoBwUtils.GetMaxInfoBW(m_platform);
            
            // A single carrier takes a fixed 1.5 MHz and returns before the MaxValue comparison,
            // so this value is not checked against the maximum.
            if (m_demodCarrierNumber.Value == 1)
            {
                m_ifbw.Value = 1.5e6;
                return;
            }
            
            // Multi-carrier bandwidth is 1.6 MHz per carrier, computed in double: 3 carriers give
            // 4.8e6 and 6 carriers give 9.6e6.
            double maxValue = m_demodCarrierNumber.Value * 1.6e6;
            // If the product exceeds the parameter's maximum, the maximum is used instead: with a
            // MaxValue of 8e6, 6 carriers (9.6e6) set 8e6, while 3 carriers (4.8e6) are written
            // unchanged.
            if(maxValue > m_ifbw.MaxValue)
            {
                m_ifbw.Value = m_ifbw.MaxValue;
                return;
            }

            m_ifbw.Value = maxValue;
        }
        /// <summary>
        /// array of super Type for the constructor
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo), typeof(TdscdmaDemodCarrierNumberDepInfo) };
    }

    /// <summary>
    /// Class to handle the dependency when the AdcDitherState parameter changes
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the Data dictionary</param>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TD Evm AdcDitherState"), data, false, null,
            data.SafeGet<IFrequencyParameter>("InfoBw"),
            data.SafeGet<IBooleanParameter>("IFGain"),
            BriroDor.Utils.IoUtils.InputPort,
            new Type[] { typeof(IfBwDepInfo), typeof(IfGainStateDepInfo), typeof(SignalInputPortDepInfo) })
        {
        }
    }
    
    /// <summary>
    /// Class to deal with any changes to the EVM TD measurement analysis subframe
    /// </summary>
    public class EvmTdscdmaAnalysisSubframeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The result length parameter
        /// </summary> 
        private Keysight.SA.Data.IIntParameter m_resultInterval;
        /// <summary>
        /// The parameter
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_analysisSubframe;

        /// <summary>
        /// Constructor, setup the dependency chain
        /// </summary>
        /// <param name="info">parameter list</param>
        public EvmTdscdmaAnalysisSubframeDepInfo(IDataDictionary info)
            : base(info["Analysis Subframe"], info, new Type[] { typeof(EvmTdscdmaResultIntervalDepInfo) })
        {
            // Both entries are cast directly to IIntParameter, so a differently typed entry fails
            // here; Analysis Subframe is the same object the base tracks.
            m_resultInterval = (Keysight.SA.Data.IIntParameter)info["Result Length"];
            m_analysisSubframe = (Keysight.SA.Data.IIntParameter)info["Analysis Subframe"];
        }

        /// <summary>
        /// First Change
        /// </summary>
        public override void FirstChange()
        {
            // The clamp runs ahead of the base call both here and in Adjust, so the two paths keep
            // the same order.
            this.DoChange();

            base.FirstChange();
        }

        /// <summary>
        /// adjust the values.
        /// </summary>
        public override void Adjust()
        {
            this.DoChange();

            base.Adjust();
        }

        /// <summary>
        /// Do the actual change.
        /// </summary>
        private void DoChange()
        {
            int resultLength = (int)m_resultInterval.Value;
            int analysisSubframe = (int) m_analysisSubframe.Value;
            // The upper bound is one below the result length: with a Result Length of 5, a
            // subframe of 5 or 7 becomes 4, while 3 is left alone; no lower bound is applied.
            if (analysisSubframe >= resultLength)
            {
                m_analysisSubframe.Value = resultLength - 1;
            }
        }
    }

    /// <summary>
    ///  Class to deal with any changes to the EVM TD measurement result interval
    /// </summary>
    public class EvmTdscdmaResultIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">IDataDictionary of global Vars</param>
        public EvmTdscdmaResultIntervalDepInfo(IDataDictionary info)
            : base(info["Result Length"], info, new Type[] { })
        {
            
        }
    }

    /// <summary>
    ///  Class to abort and restart the measurement when the EVM TD result interval or analysis subframe changes
    /// </summary>
    public class EvmTdscdmaIntervalSubFrameAbortAndRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// The measurement to restart
        /// </summary>
        private BriroDor.Application.IMeasurement m_theMeas;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas">The measurement to restart</param>
        public EvmTdscdmaIntervalSubFrameAbortAndRestartDepInfo(BriroDor.Application.IMeasurement meas)
            : base(new Type[] { typeof(EvmTdscdmaAnalysisSubframeDepInfo), typeof(EvmTdscdmaResultIntervalDepInfo) })
        {
            // Kept only to call AbortAndRestart; no other member of the measurement is used.
            m_theMeas = meas;
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // Restarts on every Adjust without reading or comparing any parameter value, whichever
            // listed dependency led here.
            m_theMeas.AbortAndRestart();
        }
    }

    /// <summary>
    ///  Class to deal with any changes to the EVM TD measurement equalizer mode
    /// </summary>
    public class EvmTdscdmaMEqualizerModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">IDataDictionary of global Vars</param>
        public EvmTdscdmaMEqualizerModeDepInfo(IDataDictionary info)
            : base(info["MEqualizer Mode"], info, new Type[] {})
        {

        }
    }


    /// <summary>
    /// Class to deal with any dependency changes so that the measurement will abort and restart.
    /// </summary>
    public class EvmTdscdmaAbortAndRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// The measurement to restart
        /// </summary>
        private BriroDor.Application.IMeasurement m_theMeas;

        /// <summary>
        /// Single constructor, takes an IMeasurement
        /// </summary>
        /// <param name="meas">IMeasurement reference to abort.</param>
        public EvmTdscdmaAbortAndRestartDepInfo(BriroDor.Application.IMeasurement meas) 
            : base (new Type[] {typeof(EvmTdscdmaResultIntervalDepInfo), 
                                typeof(EvmTdscdmaAnalysisSubframeDepInfo),
                                typeof(TdscdmaCodeChannelDetDepInfo),
                                typeof(GateSourceDepInfo),
                                typeof(TdscdmaScrambleCodeDepInfo), 
                                typeof(TdscdmaUplinkPilotDepInfo), 
                                typeof(TdscdmaModSchemeDepInfo), 
                                typeof(TdscdmaHsdpa8pskDepInfo), 
                                typeof(TdscdmaAnalysisTimeSlotDepInfo),
                                typeof(TriggerRestartDepInfo),
                                typeof(TdscdmaPhaseShiftDetectionDepInfo), 
                                typeof(TdscdmaMultiCarrierFilterDepInfo), 
                                typeof(TdscdmaDemodCarrierNumberDepInfo), 
                                typeof(TdscdmaRadioDeviceDepInfo), 
                                typeof(TdscdmaDemodCarrierResultDepInfo),
                                typeof(EvmTdscdmaMEqualizerModeDepInfo), 
                                typeof(TdscdmaEDCHFRChannelDepInfo)}) 
        {
            m_theMeas = meas;
        }
    
        /// <summary>
        /// Do the adjustment, by aborting and restarting the measurement.
        /// </summary>
        public override void Adjust()
        {
            // Same unconditional restart as the interval class, but listed against a much wider
            // set of setup dependency types (code channel, scramble code, carriers, trigger,
            // equalizer mode and others).
            m_theMeas.AbortAndRestart();
        }
    }


    /// <summary>
    /// This class deals with the Range for the IQChips parameter 
    /// </summary>
    public class IqChipsDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The integer parameter (the actual param is passed in over the constructor)
        /// </summary>
        private readonly Keysight.SA.Data.IIntParameter m_iqChips;

        /// <summary>
        /// This dependency will track changes to the specified parameter
        /// It is added to the other DependencyTrackers
        /// </summary>
        /// <param name="iqChips">the IntParam object, must be the one that is used by the main dependency</param>
        public IqChipsDepInfo(Keysight.SA.Data.IIntParameter iqChips)
            : base(iqChips)
        {
            m_iqChips = iqChips;
        }

        /// <summary>
        /// Overrides the base class to limit the IQChips value during the FirstChange phase
        /// </summary>
        public override void FirstChange()
        {
            // The cap is applied after base.FirstChange and only here; Adjust is not overridden,
            // so the value is not re-clamped on later adjustments.
            base.FirstChange();

            // 848 is the same ceiling ChipOffsetDepInfo uses as maxSymbolRate: a value of 900
            // becomes 848, while 848 or less is left as is.
            if (m_iqChips.Value > 848)
            {
                m_iqChips.Value = 848;
            }
        }
    }



    /// <summary>
    /// This class deals with the Range for the chip offset parameter 
    /// </summary>
    public class ChipOffsetDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The integer parameter (the actual param is passed in over the constructor)
        /// </summary>
        private readonly Keysight.SA.Data.IIntParameter m_iqChips;

        /// <summary>
        /// the integer parameter (actual param is in the constructor call
        /// </summary>
        private readonly Keysight.SA.Data.IIntParameter m_chipOffset;

        /// <summary>
        /// This dependency will track changes to the IQChips IntegerParameter
        /// It is added to the other DependencyTrackers
        /// </summary>
        /// <param name="chipOffset">the IntParam object to use for this dependency, also
        /// <![CDATA[passed as the 1st paramater to the DataObjDepInfo]]>
        /// </param>
        /// <param name="iqChips">An IntergerParameter object used to look at
        /// <![CDATA[the value of this IqChips]]> parameter
        /// </param>
        public ChipOffsetDepInfo(Keysight.SA.Data.IIntParameter chipOffset, Keysight.SA.Data.IIntParameter iqChips)
            : base(chipOffset, new System.Type[] { typeof(IqChipsDepInfo) })
        {
            // Kept only to read its current value; IqChipsDepInfo is the single type this offset
            // dependency lists.
            m_iqChips = iqChips;
            m_chipOffset = chipOffset;
        }

        /// <summary>
        /// Overrides the base class to limit the offset during the FirstChange phase
        /// </summary>
        public override void FirstChange()
        {
            // The offset limit is enforced after base processing on first change and again on
            // every Adjust, so a changed IQ chips value also pulls the offset back into range.
            base.FirstChange();

            AdjustMaxValue();
        }

        /// <summary>
        /// adjust the value
        /// </summary>
        public override void Adjust()
        {
            AdjustMaxValue();
        }

        /// <summary>
        /// Adjust the maximum value for the offset
        /// </summary>
        private void AdjustMaxValue()
        {
            // IQ chips plus offset must fit within 848, the same ceiling IqChipsDepInfo applies to
            // IQ chips alone.
            int maxSymbolRate = 848;
            int iqChipValue = m_iqChips.Value;
            int chipOffset = m_chipOffset.Value;
            int maxOffset;

            // Within range nothing is written: IQ chips 800 with offset 40 sums to 840, so the
            // method returns and the parameter keeps its value.
            if (maxSymbolRate >= iqChipValue + chipOffset)
            {
                return;
            }

            maxOffset = chipOffset;
            // Otherwise the offset is cut to the room left after IQ chips: IQ chips 800 with
            // offset 60 sums to 860, so the offset becomes 848 - 800 = 48.
            maxOffset = maxSymbolRate - iqChipValue;
            m_chipOffset.Value = maxOffset;
        }

    }

    /// <summary>
    /// This class aborts and restarts the measurement when the IQChips or chip offset parameter changes.
    /// </summary>
    public class ChipAbortAndRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// The measurement to restart
        /// </summary>
        private BriroDor.Application.IMeasurement m_theMeas;

        /// <summary>
        /// Single constructor, takes an IMeasurement
        /// </summary>
        /// <param name="meas">IMeasurement reference to abort.</param>
        public ChipAbortAndRestartDepInfo(BriroDor.Application.IMeasurement meas)
            : base(new System.Type[] { typeof(IqChipsDepInfo), typeof(ChipOffsetDepInfo) })
        {
            m_theMeas = meas;
        }

        /// <summary>
        /// Abort measurement 
        /// </summary>
        public override void Adjust()
        {
            // Restarts on every Adjust without reading either chip parameter.
            m_theMeas.AbortAndRestart();
        }
    }

    /// <summary>
    /// Passes the X auto-scaling switch and the scale div and scale ref dependency types of the
    /// plain trace to AutoSwitchDepInfo; the four classes below repeat this for magnitude error,
    /// phase error, EVM and capture time.
    /// </summary>
    public class XAutoScalingDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivDepInfo), typeof(XScaleRefDepInfo) })
        {

        }
    }

    public class XAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingMagErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) })
        {

        }
    }

    public class XAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingPhaseErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) })
        {

        }
    }

    public class XAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingEvmDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) })
        {

        }
    }

    /// <summary>
    /// The capture-time pair differs from the others in that its div and ref are derived from the
    /// measurement interval rather than from trace length.
    /// </summary>
    public class XAutoScalingCapTimeDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingCapTimeDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivCapTimeDepInfo), typeof(XScaleRefCapTimeDepInfo) })
        {

        }
    }

    /// <summary>
    /// This class calculates the X-ScaleDiv depending on the trace size
    /// </summary>
    public class XScaleDivDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        /// <summary>
        /// Its length is what SetScaleDivValue scales the division to while auto scaling is on.
        /// </summary>
        private readonly SAListParameter<double> m_traceArray;

        /// <summary>
        /// The listed types are the matching auto-scaling switch and XTraceUpdatedDepInfo; the
        /// magnitude-error, phase-error and EVM div classes follow the same pattern with their own
        /// switch.
        /// </summary>
        public XScaleDivDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            // Auto scaling is switched off before base.FirstChange, so a value written to scale
            // div stays: SetScaleDivValue writes only while auto scaling is true.
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            // Adjust does nothing when the resolver reports no instigator; otherwise the division
            // is recomputed, which again only happens with auto scaling on.
            if (_dependencyResolver.Instigator == null) return;
            SetScaleDivValue(m_xAutoScaling, m_measInterval, m_xScaleDiv, m_traceArray);
        }

        public static void SetScaleDivValue(IBooleanParameter autoScaling, IIntParameter measInterval, IDoubleParameter scaleDiv, SAListParameter<double> traceArray)
        {
            // Ten divisions span index 0 to the last index: a 101-point trace gives (100 - 0) / 10
            // = 10 per division.
            if (autoScaling.Value)
            {
                int traceLength = traceArray.Value.Length;
                double min = 0;
                double max = traceLength - 1;
                scaleDiv.Value = (max - min) / 10;
            }
        }

        public static void SetCapTimeScaleDivValue(IBooleanParameter autoScaling, IIntParameter measInterval, ITimeParameter scaleDiv, SAListParameter<double> traceArray)
        {
            // Capture-time span is the measurement interval times 0.005: an interval of 20 gives a
            // span of 0.1, so 0.01 per division.
            if (autoScaling.Value)
            {
                double min = 0;
                double max = measInterval.Value * 0.005;
                scaleDiv.Value = (max - min) / 10;
            }
        }
    }

    /// <summary>
    /// Magnitude-error variant of XScaleDivDepInfo: same fields and order of steps, tied to its own
    /// auto-scaling switch, and computing through XScaleDivDepInfo.SetScaleDivValue.
    /// </summary>
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingMagErrorDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            // Same order as in XScaleDivDepInfo: clear auto scaling first, then let the base run.
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_measInterval, m_xScaleDiv, m_traceArray);
        }
    }

    /// <summary>
    /// Phase-error variant with the same fields and flow as the magnitude-error class, listed
    /// against its own auto-scaling switch.
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleDivPhaseErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingPhaseErrorDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_measInterval, m_xScaleDiv, m_traceArray);
        }
    }

    /// <summary>
    /// EVM variant with the same fields and flow as the magnitude-error class, listed against its
    /// own auto-scaling switch.
    /// </summary>
    public class XScaleDivEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleDivEvmDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingEvmDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_measInterval, m_xScaleDiv, m_traceArray);
        }
    }

    /// <summary>
    /// Capture-time variant: the division is a time parameter derived from the measurement
    /// interval, and MeasureIntervalDepInfo is listed alongside the switch and trace types.
    /// </summary>
    public class XScaleDivCapTimeDepInfo : DataObjDepInfo
    {
        private readonly ITimeParameter m_xScaleDiv;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleDivCapTimeDepInfo(ITimeParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingCapTimeDepInfo), typeof(XTraceUpdatedDepInfo), typeof(MeasureIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            // Uses the interval-based helper, so the division follows the measurement interval: an
            // interval of 40 gives 0.2 / 10 = 0.02.
            XScaleDivDepInfo.SetCapTimeScaleDivValue(m_xAutoScaling, m_measInterval, m_xScaleDiv, m_traceArray);
        }
    }

    /// <summary>
    /// Computes the X reference value from the reference position and trace length; its static
    /// helpers are shared with the magnitude-error, phase-error, EVM and capture-time reference
    /// classes.
    /// </summary>
    public class XScaleRefDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;

        private readonly IEnumParameter m_xScaleRefPos;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_MeasInterval;

        private readonly SAListParameter<double> m_traceArray;

        /// <summary>
        /// XScaleRefPosDepInfo is listed as well as the switch and trace types, matching the
        /// position parameter SetScaleRefValue reads.
        /// </summary>
        public XScaleRefDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosDepInfo), typeof(XAutoScalingDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            // Clearing auto scaling first keeps a reference written here from being replaced by
            // SetScaleRefValue, which acts only while auto scaling is on.
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            // Same instigator guard as the division classes: with no instigator the reference is
            // left untouched.
            if (_dependencyResolver.Instigator == null) return;
            SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef, m_traceArray);
        }

        public static void SetScaleRefValue(IBooleanParameter autoScaling, IIntParameter measInterval, IEnumParameter scaleRefPos, IDoubleParameter scaleRef, SAListParameter<double> traceArray)
        {
            if (autoScaling.Value)
            {
                int traceLength = traceArray.Value.Length;
                // Starts at 0, which is also the result when the position matches none of Left,
                // Center or Right.
                double val = 0;

                // The enum parameter is read through IDataObject.Value and cast to XRefPositionIQ
                // before each comparison.
                if ((XRefPositionIQ)((IDataObject)scaleRefPos).Value == XRefPositionIQ.Left)
                {
                    val = 0;
                }
                else if ((XRefPositionIQ)((IDataObject)scaleRefPos).Value == XRefPositionIQ.Center)
                {
                    // For a 101-point trace, Left gives 0, Center gives 101 / 2 = 50.5 and Right
                    // gives 100, the last index.
                    val = ((double)traceLength) / 2;
                }
                else if ((XRefPositionIQ)((IDataObject)scaleRefPos).Value == XRefPositionIQ.Right)
                {
                    val = ((double)traceLength) - 1;
                }

                scaleRef.Value = val;
            }
        }

        public static void SetCapTimeScaleRefValue(IBooleanParameter autoScaling, IIntParameter measInterval, IEnumParameter scaleRefPos, IDoubleParameter scaleRef, SAListParameter<double> traceArray)
        {
            if (autoScaling.Value)
            {
                // Span matches SetCapTimeScaleDivValue: interval times 0.005, so an interval of 20
                // gives 0.1, with Left 0, Center 0.05 and Right 0.1.
                double max = measInterval.Value * 0.005;
                double val = 0;

                if ((XRefPositionIQ)((IDataObject)scaleRefPos).Value == XRefPositionIQ.Left)
                {
                    val = 0;
                }
                else if ((XRefPositionIQ)((IDataObject)scaleRefPos).Value == XRefPositionIQ.Center)
                {
                    val = max / 2;
                }
                else if ((XRefPositionIQ)((IDataObject)scaleRefPos).Value == XRefPositionIQ.Right)
                {
                    val = max;
                }

                scaleRef.Value = val;
            }
        }

    }

    /// <summary>
    /// Magnitude-error reference variant with the same flow as XScaleRefDepInfo, listed against its
    /// own position and auto-scaling types.
    /// </summary>
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;

        private readonly IEnumParameter m_xScaleRefPos;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosMagErrorDepInfo), typeof(XAutoScalingMagErrorDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_measInterval, m_xScaleRefPos, m_xScaleRef, m_traceArray);
        }
    }

    /// <summary>
    /// Phase-error reference variant with the same flow as XScaleRefDepInfo, listed against its own
    /// position and auto-scaling types.
    /// </summary>
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;

        private readonly IEnumParameter m_xScaleRefPos;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleRefPhaseErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosPhaseErrorDepInfo), typeof(XAutoScalingPhaseErrorDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_measInterval, m_xScaleRefPos, m_xScaleRef, m_traceArray);
        }
    }

    /// <summary>
    /// EVM reference variant with the same flow as XScaleRefDepInfo, listed against its own
    /// position and auto-scaling types.
    /// </summary>
    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;

        private readonly IEnumParameter m_xScaleRefPos;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleRefEvmDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosEvmDepInfo), typeof(XAutoScalingEvmDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_measInterval, m_xScaleRefPos, m_xScaleRef, m_traceArray);
        }
    }

    /// <summary>
    /// Capture-time reference variant: adds MeasureIntervalDepInfo to the listed types and computes
    /// through the interval-based helper.
    /// </summary>
    public class XScaleRefCapTimeDepInfo : DataObjDepInfo
    {
        private readonly ITimeParameter m_xScaleRef;

        private readonly IEnumParameter m_xScaleRefPos;

        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_measInterval;

        private readonly SAListParameter<double> m_traceArray;

        public XScaleRefCapTimeDepInfo(ITimeParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosCapTimeDepInfo), typeof(XAutoScalingCapTimeDepInfo), typeof(XTraceUpdatedDepInfo), typeof(MeasureIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_measInterval = measInterval;
            m_traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xAutoScaling.Value = false;
            }

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            // The reference comes from the measurement interval, not from the trace: an interval
            // of 40 with Center selected gives 0.2 / 2 = 0.1.
            XScaleRefDepInfo.SetCapTimeScaleRefValue(m_xAutoScaling, m_measInterval, m_xScaleRefPos, m_xScaleRef, m_traceArray);
        }
    }
}
