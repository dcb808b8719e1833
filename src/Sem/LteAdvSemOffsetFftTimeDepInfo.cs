/*
 * Computes the FFT minimum and estimated acquisition times and the FFT LO mode for one SEM offset
 * segment, using the carrier layout held in the static LteAdvEntireCarrierInfo.
 * CalculateCenterFreqAndSpan converts the segment's relative start and stop settings into an
 * absolute center and span around the RF bandwidth center, which is the kind of input
 * CalculateSweepTimes takes. CalculateSweepTimes measures how far the segment edges lie from the
 * nearest active carrier and picks an LO mode from those distances. It then splits the span into
 * FFT chunks and passes the chunk count to the shared FftTimeLimitDepInfo time calculators.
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
    internal class LteAdvSemOffsetFftTimeDepInfo : OffsetFftTimeLimitDepInfo
    {
        public LteAdvSemOffsetFftTimeDepInfo(
            ITimeParameter minFftTime,
            ITimeParameter estimatedFftTime,
            IEnumParameter segmentLOModeFft,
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
            ITimeParameter compensatedGateLength,
            IEnumParameter gateControl,
            ISweepTimeRule sweepTimeRule,
            IDataDictionary data,
            string[] superiors,
            string depInfoName
        )
            :base(
                minFftTime,
                estimatedFftTime,
                segmentLOModeFft,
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
                compensatedGateLength,
                gateControl,
                sweepTimeRule,
                data,
                superiors,
                depInfoName
            )
        {
        }

        /// <summary>
        /// Resolves the segment's start, stop, measurement bandwidth and frequency-define settings
        /// into frequencies relative to the RF bandwidth center, with the lower carrier index as
        /// reference.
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

            // The midpoint is negated before it is added, so positive relative frequencies place
            // the segment below refCenterFreq: relative start 5e6 and stop 10e6 with refCenterFreq
            // 1.0e9 give center 992.5e6 and span 5e6.
            centerFreq = -(relativeStartFreq + relativeStopFreq)*0.5 + refCenterFreq;
            span       = relativeStopFreq - relativeStartFreq;

            // A zero or inverted span is forced to 1.0 so later steps such as dividing the span
            // into FFT chunks still get a positive width.
            if (span <= 0)
            {
                span = 1.0;
            }
        }

        protected override void CalculateSweepTimes(double centerFreq, double span, out double minfFftTime, out double estimatedFftTime,
                                                    out ServiceLoModeType loModeTypeFft)
        {
            var dic = _data.SafeGet<Hashtable>("PlatformDatabase");

            double refChanOffsetDeltaFreq;  
            double refChanOffsetDeltaFreq2; 

            // Yields the distances from the nearest carrier to the segment's nearer and farther
            // edges, nearer first, which drive the LO mode choice.
            SearchClosestCarrier(centerFreq, span, out refChanOffsetDeltaFreq, out refChanOffsetDeltaFreq2);

            // The FFT acquisition flag and the dynamic-range sweep rule both feed the mode choice
            // together with the platform database.
            LOMode loMode = MAC.Utilities.GetSemLOMode(refChanOffsetDeltaFreq, refChanOffsetDeltaFreq2, AcquisitionTech.Fft, SweepTypeRule == SemSweepTypeRule.DynamicRange, dic);
            loModeTypeFft = SweepTimeLimitDepInfo.ConvertToServiceLOMode(loMode);

            // Although named a start frequency, this is the segment's upper edge (center plus half
            // span); the FFT width is looked up at that frequency.
            double rangeOffsetStartFreq = centerFreq + (span * 0.5);

            var fftWidth = MAC.Sem.CalcAutoFftWidth(rangeOffsetStartFreq, dic, MicrowavePathStateUtility.SetupUsePreselector(_data));
            // Rounds up so the chunks cover the whole span: span 5e6 with an FFT width of 2e6
            // gives 2.5, so 3 FFTs.
            var fftNum = (int)Math.Ceiling(span / fftWidth);

            var loTech = dic.SafeGet<LOTechnology>("LOTechnology");

            minfFftTime = FftTimeLimitDepInfo.CalculateMinFftTime(span, rangeOffsetStartFreq, Rbw.Value, Vbw.Value, fftNum);
            estimatedFftTime = FftTimeLimitDepInfo.EstimateFftTime(span, rangeOffsetStartFreq, Rbw.Value, (FilterType)Rbw_Type.Value,
                                                                   Vbw.Value, SweepPoints.Value,
                                                                   SweepTimeDepInfo.SwitchDetectorEnum(DetectorEnum), fftNum,
                                                                   GateState.Value, CompensatedGateLength.Value, loTech);
        }

        /// <summary>
        /// Virtual so a subclass can change the carrier search; by default it uses the same
        /// outer-carrier search as the swept offset segment.
        /// </summary>
        protected virtual void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
                                                    out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            LteAdvSemOffsetSweepTimeDepInfo.SearchClosestCarrierOuter(offsetCenterFreq, offsetSpan,
                                                                      out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
        }
    }
}
