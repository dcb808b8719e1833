/*
 * Computes the coupled sweep time for the monitor spectrum, where each trace can have its own
 * detector. The constructor passes null to the base class in place of a single detector and keeps
 * the per-trace detector array. CalculateCoupledSweepTime derives start and stop frequencies,
 * picks an LO mode, and gathers the gate and RBW/VBW shape settings. It then asks the sweep time
 * rule for the acquisition time of each trace and returns the largest.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.MAC;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.GPSA;
using BriroDor.Measurements;
using BriroDor.GPSA.Rules;

namespace BriroDor.Measurements.MonitorSpectrum
{
    class MonitorSpecSweepTimeDepInfo : SweepTimeDepInfo
    {
        private IEnumParameterArray _detectorArray;

        public MonitorSpecSweepTimeDepInfo(MeasurementBase theMeas, ITimeParameter sweepTime,
            IBooleanParameter sweepTimeAuto, IFrequencyParameter centerFreq, IFrequencyParameter span, IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw,
            IIntParameter sweepPoints, IEnumParameterArray detectorArray, IEnumParameter swpTimeAutoRule, IBooleanParameter gateState,
            ITimeParameter compensatedGateDelay, IEnumParameter gateControl, IIntParameter phaseNoiseOption, Type[] superiors, IEnumParameter vbwAvgType, IEnumParameter sweepTypeUI)
            :
            base(theMeas, sweepTime, sweepTimeAuto, centerFreq, span, rbw, rbwType, vbw, sweepPoints, null,
                    swpTimeAutoRule, gateState, compensatedGateDelay, gateControl, phaseNoiseOption, superiors, vbwAvgType, sweepTypeUI, null, null)
        {
            // Reports the SweepTimeDepInfo name rather than its own.
            _name = typeof(SweepTimeDepInfo).Name;
            _detectorArray = detectorArray;
        }

        protected override double CalculateCoupledSweepTime(SwpTimeAutoRule sweepTimeAutoRuleValue,
            double centerFreq, double span)
        {
            // Example: a center of 2.44 GHz and a span of 1 MHz give a range from 2.4395 to 2.4405
            // GHz.
            double fstart = centerFreq - span / 2;
            double fstop = centerFreq + span / 2;

            // MIN for LOMods
            LOMode loMode;

            ILoMapping mappings = (ILoMapping)PlatformDatabase["LOMapping"];
            // An explicit phase noise option is mapped directly. Without one, the auto rule first
            // picks an option from center, span and RBW.
            if (m_phaseNoiseOption != null)
            {
                loMode = mappings.Mapping(m_phaseNoiseOption.Value, AcquisitionTech.SweptAnalog, span, Double.NaN, PNOMappingTable.Narrow);
            }
            else
            {
                int autoPhaseNoiseOption = mappings.AutoRule(centerFreq, span, m_rbw.Value);
                loMode = mappings.Mapping(autoPhaseNoiseOption, AcquisitionTech.SweptAnalog, span, Double.NaN, PNOMappingTable.Narrow);
            }

            // Gating save user choices
            GateControl gateControl = GateControl.Off;
            Boolean gateEnabled = false;
            double gateDelay = 0.0;
            // Without gate support, the gate stays Off and disabled with a zero delay, whatever
            // the gate parameters hold.
            if (m_isGateSupported)
            {
                gateControl = (GateControl)m_gateControl.Value;
                gateEnabled = m_gateState.Value;
                gateDelay = m_compensatedGateDelay.Value;
            }
            ChirpSweepParams timingParams = null;
            // If either the RBW type or the VBW average type is missing, null timing parameters
            // are passed to the rule.
            if (m_rbwType != null && m_vbwAvgType != null)
            {
                timingParams = new ChirpSweepParams // timing doesn't use the additional VBW fields for now.
                {
                    RbwShape = (RbwShape)m_rbwType.Value,
                    VbwAverageType1 = (AverageType)m_vbwAvgType.Value,
                    VbwAverageType2 = (AverageType)m_vbwAvgType.Value,
                    VbwAverageType3 = (AverageType)m_vbwAvgType.Value,
                };
            }

            // Loop through traces and find the maximum sweep time
            // CheckSpanChanged is set to false
            double maxAcqSweepTime = 0.0;
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                // The gate method None, the span-change check, the preselector band lock, the
                // default signal input and the RF Hi port are fixed here rather than read from
                // settings.
                double sweepTimeResult = m_sweepTimeRule.CalcSweptAcqSweepTime(fstart, fstop,
                    EffectiveRbwx(), m_vbw.Value, m_sweepPoints.Value, SwitchDetectorEnum(_detectorArray[i]),
                    sweepTimeAutoRuleValue, GateMethod.None, gateEnabled, gateDelay, gateControl,
                    loMode, false, //CheckSpanChanged, set to false for Monitor Spec  
                    RFPreselBandLock.Off, default(RFSignalInput), RfInputPort.RfHi, null,
                    MicrowavePathStateUtility.SetupUsePreselector(_data), timingParams, Keysight.Physics.ImageProtectMode.Off, false,
                    false);
                // The traces' inputs differ only in the detector, and the slowest trace wins. For
                // example, 10 ms and 25 ms give 25 ms, and the result is 0 when TRACE_NUM is 0.
                maxAcqSweepTime = Math.Max(maxAcqSweepTime, sweepTimeResult);
            }

            return maxAcqSweepTime;
        }

    }
}
