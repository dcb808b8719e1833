/*
 * Computes the swept-mode time for an MSR SEM outer offset. It converts the offset's settings into
 * an absolute center and span around the RF bandwidth center and finds how far the span lies from
 * the nearest outer active carrier edge. It picks an LO mode from that distance and passes
 * everything to the base's CalculateOffsetSweepTime. The two denominator overrides supply MSR
 * values to the base calculation, and SearchClosestCarrierOuter is static and internal so the
 * outer FFT time class shares it.
 */
using System;
using System.Collections;
using System.Linq;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.GPSA.Rules;
using BriroDor.Types;

using BriroDor.MAC;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Offset Sweep Time calculation for MSR SEM
    /// </summary>
    class MsrSemOffsetSweepTimeDepInfo : OffsetSweepTimeLimitDepInfo
    {
        public MsrSemOffsetSweepTimeDepInfo(ITimeParameter sweepTime, IEnumParameter segmentLOMode, 
             IEnumParameter sweepTypeRule, IFrequencyParameter rbw, IFrequencyParameter chanSpan, 
             IFrequencyParameter chanIntegBw, IFrequencyParameter chanRbw,
             IFrequencyParameter chanCenterFreq,
             IFrequencyParameter startFreq, IFrequencyParameter stopFreq, IIntParameter measBw,
             IEnumParameter frequencyDefine, IEnumParameter rbwType, IFrequencyParameter vbw,
             IIntParameter sweepPoints, IEnumParameter detector, IBooleanParameter gateState,
             ITimeParameter compensatedGateDelay, IEnumParameter gateControl,
             ISweepTimeRule sweepTimeRule, IDataDictionary data,
             string[] superiors, string depInfoName)
            : base(sweepTime, segmentLOMode, sweepTypeRule, rbw, chanSpan,
            chanIntegBw, chanRbw, chanCenterFreq, startFreq, stopFreq, measBw, frequencyDefine, rbwType,
            vbw, sweepPoints, detector, gateState, compensatedGateDelay, gateControl, 
            sweepTimeRule, data, superiors, depInfoName)
        { }

        protected override void CalculateCenterFreqAndSpan(
            out double centerFreq, out double span)
        {
            double bandCenterFreq = MsrEntireCarrierInfo.RFBWCenterFrequency;

            double relativeStartFreq, relativeStopFreq;
            // Because the edge sum is subtracted, relative edges of 5 MHz and 10 MHz with a 1 GHz
            // band center give a center of 992.5 MHz and a 5 MHz span.
            SemUtilities.CalcRelativeStartAndStopFreqWithMeasBwMsr(StartFreq.Value,
                StopFreq.Value, MeasBw.Value, Rbw.Value, (OffsetFreqDefineType)FrequencyDefine.Value,
                out relativeStartFreq, out relativeStopFreq, 
                MsrEntireCarrierInfo.LowerCarrierIndex, bandCenterFreq, double.NaN);

            // band center = -(edge1 + edge2)/2 + centerfreq
            centerFreq = -(relativeStartFreq + relativeStopFreq) * 0.5 + bandCenterFreq;
            span = relativeStopFreq - relativeStartFreq;
            // to avoid SweepTime Calculation Error
            if (span <= 0) 
            {
                span = 1.0;
            }
        }

        protected override void CalculateSweepTimes(double centerFreq, double span,
            out double sweepTime, out ServiceLoModeType loModeType)
        {
            Hashtable plDb = _data.SafeGet<Hashtable>("PlatformDatabase");

            double closestOffsetDeltaFreq, farthestOffsetDeltaFreq;
            SearchClosestCarrier(centerFreq, span,
                out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);

            // Same LO mode selection as the FFT variant but with the IBW acquisition technique.
            // The converted mode is both returned and passed into the sweep time calculation.
            BriroDor.MAC.PhysicsEnums.LOMode LoModeSweep = BriroDor.MAC.Utilities.GetSemLOMode(closestOffsetDeltaFreq,
                farthestOffsetDeltaFreq, AcquisitionTech.IBW, SweepTypeRule == SemSweepTypeRule.DynamicRange, plDb);
            loModeType = SweepTimeLimitDepInfo.ConvertToServiceLOMode(LoModeSweep);

            sweepTime = CalculateOffsetSweepTime(centerFreq, span, loModeType);
        }

        // overwritten
        protected override double CalculateDenominator1()
        {
            // Skirt margin from the outer MSR helper less half the channel RBW, so a 2 MHz margin
            // with a 100 kHz channel RBW gives 1.95 MHz.
            double skirtMargin = SemUtilities.CalcSkirtMarginMsr(StartFreq.Value,
                MeasBw.Value, Rbw.Value, (OffsetFreqDefineType)FrequencyDefine.Value);
            return skirtMargin - ChanRbw.Value * 0.5;
        }
        // overwritten
        protected override double CalculateDenominator2()
        {
            // Taken from the carrier at UpperCarrierIndex. The result is 1% of the larger of its
            // SEM integration bandwidth and the channel RBW, so 20 MHz against 100 kHz gives 200
            // kHz.
            MsrSingleCarrierInfo carrInfo 
                = MsrEntireCarrierInfo.MsrCarrierInfoList[MsrEntireCarrierInfo.UpperCarrierIndex];

            return 0.01 * Math.Max(carrInfo.SEM_IntegBW, ChanRbw.Value);
        }

        protected virtual void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
                    out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            // Virtual so the inner offset subclass can replace this outer carrier search with the
            // inner one.
            SearchClosestCarrierOuter(offsetCenterFreq, offsetSpan,
                out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
        }

        internal static void SearchClosestCarrierOuter(double offsetCenterFreq, double offsetSpan,
            out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            // minDiff and closestEdgeFreq are shared by reference across the candidate calls, so
            // the second call compares against the first call's result.
            double minDiff = double.MaxValue;
            double closestEdgeFreq = 0;

            // Candidates are the carriers at the lower and upper active indexes.
            int lowerIndex = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
            MsrSingleCarrierInfo carrInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerIndex];
            SearchClosestCarrierEdgeFreq(carrInfo.CarrierFrequency, carrInfo.SEM_IntegBW,
                offsetCenterFreq, offsetSpan, ref minDiff, ref closestEdgeFreq);

            int upperIndex = MsrEntireCarrierInfo.UpperActiveCarrierIndex;
            // With a single active carrier both indexes match, so that carrier is searched only
            // once.
            if (lowerIndex != upperIndex)
            {
                carrInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[upperIndex];
                SearchClosestCarrierEdgeFreq(carrInfo.CarrierFrequency, carrInfo.SEM_IntegBW,
                    offsetCenterFreq, offsetSpan, ref minDiff, ref closestEdgeFreq);
            }

            // Distances from the edge to both ends of the span, swapped if needed so closest is
            // not larger than farthest. Center 10, span 4 and edge 5 give 3 and 7 with no swap.
            closestOffsetDeltaFreq = Math.Abs(offsetCenterFreq - offsetSpan / 2.0 - closestEdgeFreq);
            farthestOffsetDeltaFreq = Math.Abs(offsetCenterFreq + offsetSpan / 2.0 - closestEdgeFreq);
            if (farthestOffsetDeltaFreq < closestOffsetDeltaFreq)
            {
                double temp = closestOffsetDeltaFreq;
                closestOffsetDeltaFreq = farthestOffsetDeltaFreq;
                farthestOffsetDeltaFreq = temp;
            }
        }
    }
}
