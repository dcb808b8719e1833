/*
 * Computes FFT time limits for an MSR SEM outer offset. CalculateCenterFreqAndSpan turns the
 * offset's start and stop settings into an absolute center and span around the RF bandwidth
 * center. CalculateSweepTimes then picks an LO mode from the offset's distance to the nearest
 * carrier edge, sizes the FFT segments and calls the shared FFT time estimators.
 * SearchClosestCarrier is virtual so the inner offset subclass can measure from subblock carriers
 * instead.
 */
using System;
using System.Collections;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.GPSA.Rules;
using BriroDor.Types;
using BriroDor.MAC;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Offset FFT time for MSR SEM
    /// </summary>
    class MsrSemOffsetFftTimeDepInfo : OffsetFftTimeLimitDepInfo
    {
        public MsrSemOffsetFftTimeDepInfo(ITimeParameter minFftTime, ITimeParameter estimatedFftTime,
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

        protected override void CalculateCenterFreqAndSpan(
            out double centerFreq, out double span)
        {
            // Offsets are placed relative to the center of the whole MSR RF bandwidth, with the
            // lower carrier index also passed to the helper.
            double bandCenterFreq = MsrEntireCarrierInfo.RFBWCenterFrequency;

            double relativeStartFreq, relativeStopFreq;
            // Unlike the inner variant, the edge sum is subtracted from the band center. Relative
            // edges of 5 MHz and 10 MHz with a 1 GHz band center give a center of 992.5 MHz and a
            // span of 5 MHz.
            SemUtilities.CalcRelativeStartAndStopFreqWithMeasBwMsr(StartFreq.Value,
                StopFreq.Value, MeasBw.Value, Rbw.Value, (OffsetFreqDefineType)FrequencyDefine.Value,
                out relativeStartFreq, out relativeStopFreq, 
                MsrEntireCarrierInfo.LowerCarrierIndex, bandCenterFreq, double.NaN);

            // band center = -(edge1 + edge2)/2 + centerfreq
            centerFreq = -(relativeStartFreq + relativeStopFreq) * 0.5 + bandCenterFreq;
            span = relativeStopFreq - relativeStartFreq;
            // to avoid FftTime Calculation Error
            if (span <= 0) 
            {
                span = 1.0;
            }
        }

        protected override void CalculateSweepTimes(double centerFreq, double span,
            out double minfFftTime, out double estimatedFftTime,
            out ServiceLoModeType loModeTypeFft)
        {
            Hashtable plDb = _data.SafeGet<Hashtable>("PlatformDatabase");

            double closestOffsetDeltaFreq, farthestOffsetDeltaFreq;
            SearchClosestCarrier(centerFreq, span,
                out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);

            // The LO mode is chosen with the MSR acquisition technique and a dynamic-range flag
            // derived from the sweep type rule. It is then converted to the service enum returned
            // to the caller.
            BriroDor.MAC.PhysicsEnums.LOMode LoModeFft = BriroDor.MAC.Utilities.GetSemLOMode(closestOffsetDeltaFreq,
                farthestOffsetDeltaFreq, AcquisitionTech.MSR, SweepTypeRule == SemSweepTypeRule.DynamicRange, plDb);
            loModeTypeFft = SweepTimeLimitDepInfo.ConvertToServiceLOMode(LoModeFft);

            // The upper edge of the span, not its center, is the reference frequency for the FFT
            // width and both time estimates. Center 992.5 MHz and span 5 MHz give 995 MHz.
            double rfCenterFreq = centerFreq + span * 0.5;
            double fftBw = BriroDor.MAC.Sem.CalcAutoFftWidth(rfCenterFreq, plDb,
                MicrowavePathStateUtility.SetupUsePreselector(_data));
            // Number of FFT segments needed to cover the span, rounded up: a 5 MHz span with a 2
            // MHz FFT width needs 3.
            int fftCount = (int)Math.Ceiling(span / fftBw);

            LOTechnology loTechType = plDb.SafeGet<LOTechnology>("LOTechnology");

            minfFftTime = FftTimeLimitDepInfo.CalculateMinFftTime(span, rfCenterFreq,
                Rbw.Value, Vbw.Value, fftCount);

            // Unlike the minimum, the estimate also depends on filter type, sweep points,
            // detector, gate state, compensated gate length and the LO technology read from the
            // platform database.
            estimatedFftTime = FftTimeLimitDepInfo.EstimateFftTime(span, rfCenterFreq,
                 Rbw.Value, (FilterType)Rbw_Type.Value, Vbw.Value, SweepPoints.Value,
                 SweepTimeDepInfo.SwitchDetectorEnum(DetectorEnum), fftCount, GateState.Value,
                 CompensatedGateLength.Value, loTechType);
        }

        protected virtual void SearchClosestCarrier(double offsetCenterFreq, double offsetSpan,
            out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq)
        {
            MsrSemOffsetSweepTimeDepInfo.SearchClosestCarrierOuter(offsetCenterFreq,
                offsetSpan, out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
        }
    }
}
