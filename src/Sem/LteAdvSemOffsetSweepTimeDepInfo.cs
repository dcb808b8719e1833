/*
 * Computes the swept-acquisition time and LO mode for one SEM offset segment of a multi-carrier
 * LTE-Advanced setup, and supplies the two denominators the inherited sweep-time logic asks for.
 * The segment's center and span come from its relative start and stop settings around the RF
 * bandwidth center, as in the FFT variant. The LO mode is chosen from the distances between the
 * segment edges and the nearest active outer carrier. The static SearchClosestCarrierOuter holds
 * that carrier search and is also called by the FFT offset class, so both acquisition types judge
 * carrier proximity the same way.
 */
using System;
using System.Collections;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Agilent.Physics;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;

namespace BriroDor.Measurements.Sem
{
    internal class LteAdvSemOffsetSweepTimeDepInfo : OffsetSweepTimeLimitDepInfo
    {
        public LteAdvSemOffsetSweepTimeDepInfo(
            ITimeParameter sweepTime,
            IEnumParameter segmentLOMode,
            IEnumParameter sweepTypeRule,
            IFrequencyParameter rbw,
            IFrequencyParameter chanSpan,
            IFrequencyParameter chanIntegBw,
            IFrequencyParameter chanRbw,
            IFrequencyParameter chanCenterFreq,
            IFrequencyParameter startFreq,
            IFrequencyParameter stopFreq,
            IIntParameter measBw,
            IEnumParameter frequencyDefine,
            IEnumParameter rbwType,
            IFrequencyParameter vbw,
            IIntParameter sweepPoints,
            IEnumParameter detector,
            IBooleanParameter gateState,
            ITimeParameter compensatedGateDelay,
            IEnumParameter gateControl,
            ISweepTimeRule sweepTimeRule,
            IDataDictionary data,
            string[] superiors,
            string depInfoName
        )
            :base(
                sweepTime,
                segmentLOMode,
                sweepTypeRule,
                rbw,
                chanSpan,
                chanIntegBw,
                chanRbw,
                chanCenterFreq,
                startFreq,
                stopFreq,
                measBw,
                frequencyDefine,
                rbwType,
                vbw,
                sweepPoints,
                detector,
                gateState,
                compensatedGateDelay,
                gateControl,
                sweepTimeRule,
                data,
                superiors,
                depInfoName
            )
        {
        }

        /// <summary>
        /// Same mapping as the FFT offset class: the negated relative midpoint is added to the RF
        /// bandwidth center, and a non-positive span becomes 1.0.
        /// </summary>
        protected override void CalculateCenterFreqAndSpan(out double centerFreq, out double span)
        {
            double refCenterFreq = LteAdvCommon.LteAdvEntireCarrierInfo.RFBWCenterFrequency;
            double relativeStartFreq;  // relative start freq
            double relativeStopFreq;   // relative stop freq

            SemUtilities.CalcRelativeStartAndStopFreqWithMeasBwMc(StartFreq.Value, StopFreq.Value,
                                                                  MeasBw.Value, Rbw.Value,
                                                                  (OffsetFreqDefineType)FrequencyDefine.Value,
                                                                  ChanSpan.Value, out relativeStartFreq,
                                                                  out relativeStopFreq,
                                                                  LteAdvCommon.LteAdvEntireCarrierInfo.LowerCarrierIndex,
                                                                  refCenterFreq);

            centerFreq = -(relativeStartFreq + relativeStopFreq)*0.5 + refCenterFreq;
            span       = relativeStopFreq - relativeStartFreq;

            if (span <= 0)
            {
                span = 1.0;
            }
        }

        protected override void CalculateSweepTimes(double centerFreq, double span, out double sweepTime, out ServiceLoModeType loModeType)
        {
            var dic = _data.SafeGet<Hashtable>("PlatformDatabase");

            double refChanOffsetDeltaFreq; 
            double refChanOffsetDeltaFreq2; 

            SearchClosestCarrier(centerFreq, span, out refChanOffsetDeltaFreq, out refChanOffsetDeltaFreq2);

            // Unlike the FFT path, the swept acquisition technology is passed, so the same edge
            // distances can yield a different LO mode.
            LOMode loMode = MAC.Utilities.GetSemLOMode(refChanOffsetDeltaFreq, refChanOffsetDeltaFreq2, AcquisitionTech.Sweep, SweepTypeRule == SemSweepTypeRule.DynamicRange, dic);
            
            loModeType = SweepTimeLimitDepInfo.ConvertToServiceLOMode(loMode);
            // The sweep time itself comes from the inherited offset calculation, which is given
            // the converted LO mode.
            sweepTime = CalculateOffsetSweepTime(centerFreq, span, loModeType);
        }

        /// <summary>
        /// Returns the skirt margin computed from the relative start frequency, measurement
        /// bandwidth, RBW and frequency-define type, minus half of the channel RBW.
        /// </summary>
        protected override double CalculateDenominator1()
        {
            var relativeStartFreq = StartFreq.Value;
            var rbw = Rbw.Value;
            var measBw = MeasBw.Value;
            var freqDefine = (OffsetFreqDefineType)FrequencyDefine.Value;
            var chanSpan = ChanSpan.Value;

            var skirtMargin = SemUtilities.CalcSkirtMarginMc(relativeStartFreq, measBw, rbw, freqDefine, chanSpan);
            return skirtMargin - ChanRbw.Value * 0.5;
        }

        /// <summary>
        /// Uses the upper carrier index (not the upper active index) and returns one percent of the
        /// larger of that carrier's SEM integration bandwidth and the channel RBW, e.g. an
        /// integration bandwidth of 18e6 and channel RBW of 30e3 give 180e3.
        /// </summary>
        protected override double CalculateDenominator2()
        {
            LteAdvSingleCarrierInfo hiCarrierInfo = LteAdvCommon.LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[LteAdvCommon.LteAdvEntireCarrierInfo.UpperCarrierIndex];
            return 0.01 * Math.Max(hiCarrierInfo.SEM_IntegBW, ChanRbw.Value);
        }

        protected virtual void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
                                                    out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            SearchClosestCarrierOuter(offsetCenterFreq, offsetSpan, out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
        }

        /// <summary>
        /// Considers only the lower and upper active carriers; the edge helper updates edgeFreq and
        /// nearestCarrierFreq through ref, so the second call is judged against what the first call
        /// left there.
        /// </summary>
        internal static void SearchClosestCarrierOuter(double offsetCenterFreq, double offsetSpan,
                                                       out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            // edgeFreq starts at double.MaxValue so the first carrier examined can replace it;
            // nearestCarrierFreq stays 0.0 unless the helper sets it, and the distances below are
            // then taken from 0.
            var edgeFreq = double.MaxValue;
            var nearestCarrierFreq = 0.0;

            var lowerCarrierIndex = LteAdvCommon.LteAdvEntireCarrierInfo.LowerActiveCarrierIndex;

            var lowerCarrier = LteAdvCommon.LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerCarrierIndex];

            SearchClosestCarrierEdgeFreq(lowerCarrier.CarrierFrequency, lowerCarrier.SEM_IntegBW,
                                         offsetCenterFreq, offsetSpan, ref edgeFreq, ref nearestCarrierFreq);

            var upperCarrierIndex = LteAdvCommon.LteAdvEntireCarrierInfo.UpperActiveCarrierIndex;

            // With a single active carrier both indices are equal and it is examined only once.
            if (lowerCarrierIndex != upperCarrierIndex)
            {
                var upperCarrier = LteAdvCommon.LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperCarrierIndex];
                SearchClosestCarrierEdgeFreq(upperCarrier.CarrierFrequency, upperCarrier.SEM_IntegBW,
                                             offsetCenterFreq, offsetSpan, ref edgeFreq, ref nearestCarrierFreq);
            }

            // Distances from the chosen carrier to the segment's lower and upper edges: center
            // 992.5e6, span 5e6 and carrier 1.0e9 give 10e6 for the lower edge and 5e6 for the
            // upper edge.
            closestOffsetDeltaFreq = Math.Abs(offsetCenterFreq - offsetSpan / 2.0 - nearestCarrierFreq);
            farthestOffsetDeltaFreq = Math.Abs(offsetCenterFreq + offsetSpan / 2.0 - nearestCarrierFreq);

            // Swaps so the first out value is always the smaller distance; in the example above
            // the results become 5e6 and 10e6.
            if (farthestOffsetDeltaFreq < closestOffsetDeltaFreq)
            {
                double tempFreq = closestOffsetDeltaFreq;
                closestOffsetDeltaFreq = farthestOffsetDeltaFreq;
                farthestOffsetDeltaFreq = tempFreq;
            }
        }
    }
}
