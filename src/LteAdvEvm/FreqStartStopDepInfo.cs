/*
 * Keeps start, stop, center frequency and span consistent when Start or Stop is edited directly.
 * FirstChange handles the edited edge: it clips the implied span to the span parameter's limits by
 * moving the opposite edge, then derives center and span from the two edges. Adjust goes the other
 * way and rebuilds the edges from center and span, but only in the simple single-carrier,
 * auto-center, zero-offset case. The key passed in decides which edge counts as the one the user
 * set.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.VSA;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class FreqStartStopDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IFrequencyParameter centerFreqOffsetParam; // "CenterFreqOffset" offset from CF, in Hz.
        private IBooleanParameter centerFreqAutoParam; // Center Frequency Auto keyword.
        private IFrequencyParameter carrierRefFreqParam;
        private IIntParameter numComponentCarriersParam;

        /// <summary>
        /// The four linked frequency parameters: start and stop are found by the shared name
        /// constants, span by the input-span name and center by its display name.
        /// </summary>
        IFrequencyParameter span;
        IFrequencyParameter start;
        IFrequencyParameter stop;
        IFrequencyParameter cf;

        // This constructor is called from when Start or Stop is changed independent of others.
        public FreqStartStopDepInfo(IDataDictionary dict, string key)
            : base(dict.SafeGet<IFrequencyParameter>(key), dict, new string[]
                { typeof(AppCenterFrequencyDepInfo).Name,
                    typeof(EvmSpanDepInfo).Name, 
                    typeof (CenterFrequencyOffsetDepInfo).Name, 
                    typeof(CenterFrequencyAutoDepInfo).Name,
                    typeof(NumberOfComponentCarriersDepInfo).Name }, key)
        {
            cf = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            centerFreqOffsetParam = _data.SafeGet<IFrequencyParameter>("CenterFreqOffset");
            centerFreqAutoParam = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            carrierRefFreqParam = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            numComponentCarriersParam = _data.SafeGet<IIntParameter>("NumComponentCarriers");

            start = _data.SafeGet<IFrequencyParameter>(NameStringNewMeas.StartFrequency);
            stop = _data.SafeGet<IFrequencyParameter>(NameStringNewMeas.StopFrequency);
            span = _data.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
        }
        /// <summary>
        /// The edges are rebuilt only when center frequency is auto, exactly one component carrier
        /// is set and the center offset is zero. For example, center 1 GHz and span 10 MHz give
        /// start 995 MHz and stop 1005 MHz. In any other case start and stop keep their values.
        /// </summary>
        public override void Adjust()
        {
            bool isCenterFreqAuto = centerFreqAutoParam.Value;
            double centerFreqOffset = centerFreqOffsetParam.Value;

            if (isCenterFreqAuto && (numComponentCarriersParam.Value == 1) && centerFreqOffset == 0)
            {
                start.Value = cf.Value - (span.Value / 2);
                stop.Value = cf.Value + (span.Value / 2);
            }
        }
        public override void FirstChange()
        {
            // Span Clip
            double max = span.MaxValue;
            double min = span.MinValue;
            // Example: Start edited to 1000 MHz with Stop at 1200 MHz and a span maximum of 160
            // MHz gives sp 200 MHz, so Stop is pulled in to 1160 MHz. The edited edge is the one
            // left in place.
            double sp = stop.Value - start.Value;
            if (sp > max)
            {
                // Any key other than StartFrequency is treated as Stop, so in that case Start is
                // the edge that moves.
                if (this._externalObj.Key == NameStringNewMeas.StartFrequency)
                {
                    stop.Value = start.Value + max;
                }
                else
                {
                    start.Value = stop.Value - max;
                }
            }
            else if (sp < min)
            {
                if (this._externalObj.Key == NameStringNewMeas.StartFrequency)
                {
                    stop.Value = start.Value + min;
                }
                else
                {
                    start.Value = stop.Value - min;
                }
            }
            // Center and span are derived last so they reflect the clipped edges. With 1000 and
            // 1160 MHz this gives center 1080 MHz and span 160 MHz.
            cf.Value = (start.Value + stop.Value) / 2.0;
            span.Value = stop.Value - start.Value;
        }
    }
}
