/*
 * Computes the swept-mode time for an MSR SEM inner offset. CalculateCenterFreqAndSpan places the
 * offset relative to subblock 1 and caches subblock 1's center, bandwidth and highest-carrier
 * index in fields. CalculateDenominator1 and CalculateDenominator2 read those cached values, so
 * they use whatever the latest frequency calculation stored. SearchClosestCarrierInner is static
 * and internal so the inner FFT time class can share it.
 */
using System;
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
    /// Inner offset SweepTime calculation for MSR SEM
    /// </summary>
    class MsrSemInnerOffsetSweepTimeDepInfo : MsrSemOffsetSweepTimeDepInfo
    {
        public MsrSemInnerOffsetSweepTimeDepInfo(ITimeParameter sweepTime, IEnumParameter segmentLOMode, 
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

        /// <summary>
        /// Written only by CalculateCenterFreqAndSpan; until it first runs, these hold their
        /// default zero.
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

            // Relative edges of 5 MHz and 10 MHz around a 1 GHz subblock 1 center give a center of
            // 1.0075 GHz and a span of 5 MHz.
            centerFreq = (relativeStartFreq + relativeStopFreq) * 0.5 + _subblock1Center;
            span = relativeStopFreq - relativeStartFreq;
            // to avoid SweepTime Calculation Error
            if (span <= 0) 
            {
                span = 1.0;
            }
        }

        protected override double CalculateDenominator1()
        {
            // The skirt margin comes from the inner MSR helper using the cached subblock 1 values,
            // then half the channel RBW is removed. A 1 MHz margin with a 100 kHz channel RBW
            // gives 950 kHz.
            double skirtMargin = SemUtilities.CalcInnerSkirtMarginMsr(StartFreq.Value,
                MeasBw.Value, Rbw.Value,
                (InnerOffsetFreqDefineType)FrequencyDefine.Value, _subblock1Center,
                _subblock1BW, _subblock1CarrierIndex);
            return skirtMargin - ChanRbw.Value * 0.5;
        }

        protected override double CalculateDenominator2()
        {
            // Uses subblock 1's highest carrier by cached index, active or not. The result is 1%
            // of the larger of its SEM integration bandwidth and the channel RBW, so 5 MHz against
            // 100 kHz gives 50 kHz.
            MsrSingleCarrierInfo carrInfo
                = MsrEntireCarrierInfo.MsrCarrierInfoList[_subblock1CarrierIndex];

            return 0.01 * Math.Max(carrInfo.SEM_IntegBW, ChanRbw.Value);
        }

        protected override void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
                    out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            SearchClosestCarrierInner(offsetCenterFreq, offsetSpan,
                out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
        }

        internal static void SearchClosestCarrierInner(double offsetCenterFreq, double offsetSpan,
            out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            // minDiff starts at the largest double and is passed by reference with
            // closestEdgeFreq, so each candidate call compares against the best edge found so far.
            double minDiff = double.MaxValue;
            double closestEdgeFreq = 0;

            // Candidates are the highest active carrier of subblock 1 and the lowest active
            // carrier of subblock 2; either one may be null and is then skipped.
            MsrSingleCarrierInfo carrInfo = MsrEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
            if (carrInfo != null)
                SearchClosestCarrierEdgeFreq(carrInfo.CarrierFrequency, carrInfo.SEM_IntegBW,
                    offsetCenterFreq, offsetSpan, ref minDiff, ref closestEdgeFreq);

            MsrSingleCarrierInfo upperCarrInfo = MsrEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
            if (upperCarrInfo != null)
                SearchClosestCarrierEdgeFreq(upperCarrInfo.CarrierFrequency, upperCarrInfo.SEM_IntegBW,
                    offsetCenterFreq, offsetSpan, ref minDiff, ref closestEdgeFreq);

            // With no active carrier in either subblock, the first carrier in the list serves as
            // the only candidate.
            if (null == carrInfo && null == upperCarrInfo)
            {
                carrInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[0];
                SearchClosestCarrierEdgeFreq(carrInfo.CarrierFrequency, carrInfo.SEM_IntegBW,
                    offsetCenterFreq, offsetSpan, ref minDiff, ref closestEdgeFreq);
            }

            // Distances from the edge to the offset's low and high ends, ordered so closest is not
            // larger than farthest. Center 10, span 4 and edge 15 give 7 and 3, which the swap
            // turns into 3 and 7.
            closestOffsetDeltaFreq = Math.Abs(offsetCenterFreq - offsetSpan / 2 - closestEdgeFreq);
            farthestOffsetDeltaFreq = Math.Abs(offsetCenterFreq + offsetSpan / 2 - closestEdgeFreq);
            if (farthestOffsetDeltaFreq < closestOffsetDeltaFreq)
            {
                double temp = closestOffsetDeltaFreq;
                closestOffsetDeltaFreq = farthestOffsetDeltaFreq;
                farthestOffsetDeltaFreq = temp;
            }
        }
    }
}
