/*
 * Computes the FFT time limits for an MSR SEM inner offset. It keeps its base's FFT time
 * calculation but measures the offset's position from subblock 1's center rather than from the RF
 * bandwidth center. It also swaps in the inner closest-carrier search shared with
 * MsrSemInnerOffsetSweepTimeDepInfo.
 */
using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.GPSA.Rules;
using BriroDor.Types;
using BriroDor.MAC;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Inner offset FFT time for MSR SEM 
    /// </summary>
    class MsrSemInnerOffsetFftTimeDepInfo : MsrSemOffsetFftTimeDepInfo
    {
        public MsrSemInnerOffsetFftTimeDepInfo(ITimeParameter minFftTime, ITimeParameter estimatedFftTime,
            IEnumParameter segmentLOModeFft, IEnumParameter sweepTypeRule,
            IFrequencyParameter rbw, IFrequencyParameter chanSpan, IFrequencyParameter chanIntegBw,
            IFrequencyParameter chanRbw, IFrequencyParameter chanCenterFreq,
            IFrequencyParameter startFreq, IFrequencyParameter stopFreq,
            IIntParameter measBw, IEnumParameter frequencyDefine, IEnumParameter rbwType,
            IFrequencyParameter vbw, IIntParameter sweepPoints, IEnumParameter detector,
            IBooleanParameter gateState, ITimeParameter compensatedGateLength,
            IEnumParameter gateControl, ISweepTimeRule sweepTimeRule,
            IDataDictionary data, string[] superiors, string depInfoName)
            : base(minFftTime, estimatedFftTime, segmentLOModeFft, sweepTypeRule, rbw, chanSpan, chanIntegBw,
            chanRbw, chanCenterFreq, startFreq, stopFreq, measBw, frequencyDefine, rbwType, vbw, 
            sweepPoints, detector, gateState, compensatedGateLength, gateControl, sweepTimeRule,
            data, superiors, depInfoName)
        { }

        /// <summary>
        /// Subblock 1's center, bandwidth and highest-carrier index, refreshed on each
        /// CalculateCenterFreqAndSpan call and passed to the inner frequency helper.
        /// </summary>
        double _subblock1Center, _subblock1BW;
        int _subblock1CarrierIndex;

        protected override void CalculateCenterFreqAndSpan(
            out double centerFreq, out double span)
        {
            _subblock1Center = MsrEntireCarrierInfo.SubBlockCenterFreq(1);
            _subblock1BW = MsrEntireCarrierInfo.SubBlockBw(1);
            _subblock1CarrierIndex = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;

            double relativeStartFreq, relativeStopFreq;
            SemUtilities.CalcRelativeInnerStartAndStopFreqWithMeasBwMsr(StartFreq.Value,
                StopFreq.Value, MeasBw.Value, Rbw.Value, 
                (InnerOffsetFreqDefineType)FrequencyDefine.Value,
                out relativeStartFreq, out relativeStopFreq, _subblock1Center, 
                _subblock1BW, _subblock1CarrierIndex);

            // The absolute center is the midpoint of the relative edges shifted up by subblock 1's
            // center. Relative edges of 5 MHz and 10 MHz with a 1 GHz subblock center give 1.0075
            // GHz and a 5 MHz span.
            centerFreq = (relativeStartFreq + relativeStopFreq) * 0.5 + _subblock1Center;
            span = relativeStopFreq - relativeStartFreq;
            // A zero or inverted span is replaced by 1.0 so the later time calculation gets a
            // positive width.
            if (span <= 0) 
            {
                span = 1.0;
            }
        }

        protected override void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
            out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            // Reuses the static inner search from the sweep time class, so FFT time and sweep time
            // measure from the same carrier edge.
            MsrSemInnerOffsetSweepTimeDepInfo.SearchClosestCarrierInner(offsetCenterFreq,
                offsetSpan, out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
        }
    }
}
