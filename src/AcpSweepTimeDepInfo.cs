/*
 * Computes sweep time for the adjacent channel power measurement by reusing the general sweep time
 * coupling on the measured center frequency and measured span rather than the user's. It bypasses
 * that coupling for some method and standard combinations. FirstChange and Adjust choose between
 * the base behavior and these special cases by reading AcpMeasurementMethod. The two calculation
 * overrides switch to a fixed FFT-based formula when the sweep type is Power.
 */
using System;

using Common.DR;
using BriroDor.Application;
using BriroDor.Measurements.Acpr;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.Measurements;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements
{
    public class AcpSweepTimeDepInfo : SweepTimeDepInfo
    {
        /// <summary>
        /// Dependency types this sweep time follows; AcpMeasSpanDepInfo is included because the
        /// span handed to the base constructor is MeasSpan, which that object writes.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(RbwDepInfo), 
                typeof(AcpRbwFilterTypeDepInfo), 
                typeof(CenterFreqDepInfo),
                typeof(SpanDepInfo),
                typeof(VbwDepInfo), 
                typeof(SweepPointsDepInfo),
                typeof(SweepTimeAutoDepInfo),
                typeof(DetectorDepInfo), 
                typeof(SweepTimeAutoRuleDepInfo),
                typeof(AcpMethodDepInfo),
                typeof(GateStateDepInfo), 
                typeof(CompensatedGateDelayDepInfo), 
                typeof(GateControlDepInfo), 
                typeof(PhaseNoiseOptDepInfo),
                typeof(AcpMeasSpanDepInfo),
                typeof(IfDitheringStateDepInfo),
                typeof(ImageProtectionStateDepInfo)
        };

        public AcpSweepTimeDepInfo(MeasurementBase theMeas)
            : base(theMeas, theMeas.DataDictionary.SafeGet<ITimeParameter>("Sweep Time"),
            theMeas.DataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto"),
            theMeas.DataDictionary.SafeGet<IFrequencyParameter>("MeasCenterFrequency"),
            theMeas.DataDictionary.SafeGet<IFrequencyParameter>("MeasSpan"),
            theMeas.DataDictionary.SafeGet<IFrequencyParameter>("AcpResolutionBandwidthHW"),
            theMeas.DataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape"),
            theMeas.DataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth"),
            theMeas.DataDictionary.SafeGet<IIntParameter>("Sweep Points"),
            theMeas.DataDictionary.SafeGet<IEnumParameter>("Detector"),
            theMeas.DataDictionary.SafeGet<IEnumParameter>("AcpAutoSweepTimeRules"),
            theMeas.DataDictionary.SafeGet<IBooleanParameter>("GateState"), // Handled by GateStateDepInfo
            theMeas.DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"), // handled by CompensatedGateDelayDepInfo
            theMeas.DataDictionary.SafeGet<IEnumParameter>("GateControl"), // Handled by GateControlDepInfo
            theMeas.DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt"),
            m_superiors,
            null,
            theMeas.DataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI"),
            theMeas.DataDictionary.SafeGet<IBooleanParameter>("ImageProtectState"),    // Handled by ImageProtectionStateDepInfo
            theMeas.DataDictionary.SafeGet<IEnumParameter>("ImageProtect")
            )
        {
            // FirstChange and Adjust read AcpMeasurementMethod through _data, so _data is pointed
            // at the measurement's dictionary here.
            this._data = theMeas.DataDictionary;
        }

        public override void FirstChange()
        {
            IEnumParameter mmParam = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            // In ManualMode, a user edit to sweep time turns Sweep Time Auto off so the entered
            // value is kept; other methods use the base handling.
            if ((AclrEnum.MeasurementMethod)mmParam.Value == AclrEnum.MeasurementMethod.ManualMode)
            {
                IBooleanParameter sweepTimeAutoParam = this._data.SafeGet<IBooleanParameter>("Sweep Time Auto");
                sweepTimeAutoParam.Value = false;
            }
            else
            {
                base.FirstChange();
            }
        }

        public override void Adjust()
        {
            IEnumParameter mmParam = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            // Because && binds tighter than ||, this tests three alternatives: ManualMode; CDMA2K
            // mode with WCS_PCS5MHz; or a measurement mode whose integer value is 0 together with
            // the cdmaOneMRFC radio standard.
            if ((AclrEnum.MeasurementMethod)mmParam.Value == AclrEnum.MeasurementMethod.ManualMode ||
                (Measurement as AcprMeasurement).MeasurementMode == MeasMode.CDMA2K && (AclrEnum.MeasurementMethod)mmParam.Value == AclrEnum.MeasurementMethod.WCS_PCS5MHz ||
                ((int)(Measurement as AcprMeasurement).MeasurementMode == 0) && (RadioStandard)(Measurement as AcprMeasurement).RadioStandard.Value == RadioStandard.cdmaOneMRFC)
            {
                // In these cases the coupled calculation is skipped entirely, and the uncal
                // indication is cleared with false before returning.
                ClearMeasUncal(false);
                return;
            }
            else
            {
                base.Adjust();
            }
        }

        protected override double CalculateMinimumSweepTime(SwpTimeAutoRule sweepTimeAutoRuleValue)
        {
            // For the Power sweep type, both the minimum and the coupled time come from the same
            // span-only formula, and the auto rule is ignored.
            if ((AcquisitionTech)this.SweepType.Value == AcquisitionTech.Power)
            {
                return CalculateMinimumSweepTimeForFastPower(Span);
            }

            return base.CalculateMinimumSweepTime(sweepTimeAutoRuleValue);
        }

        protected override double CalculateCoupledSweepTime(SwpTimeAutoRule sweepTimeAutoRuleValue)
        {
            if ((AcquisitionTech)this.SweepType.Value == AcquisitionTech.Power)
            {
                return CalculateMinimumSweepTimeForFastPower(Span);
            }

            return base.CalculateCoupledSweepTime(sweepTimeAutoRuleValue);
        }

        public static double CalculateMinimumSweepTimeForFastPower(double span)
        {
            // Calculate the number of samples (dependPoints)
            // instead of relying on the actual sample rate of the HW.
            double sampleRate;
            double dependPoints;

            int FFTlen = 1024;
            double HWbias = 0.0;
            // sampleRate = (floor(409.6) * 2 + 1) / 1024 = 819 / 1024 ≈ 0.7998; the numerator is a
            // double, so this is not integer division.
            sampleRate = (Math.Floor(FFTlen * 0.4) * 2 + 1) / FFTlen + HWbias;
            dependPoints = span / sampleRate;

            // Algebraically the result is 819 / span: a 10 MHz span gives 1024 / (10e6 / 0.7998) ≈
            // 81.9 µs, and halving the span doubles the time. A span of 0 makes dependPoints 0,
            // and the double division then yields positive infinity.
            double minSwpT = FFTlen / dependPoints;

            return minSwpT;
        }
    }
}
