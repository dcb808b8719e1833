/*
 * Sets the measurement span and center frequency for multicarrier ACP. In partial sweep they come
 * from the upper and lower spans; otherwise the full span is used, centred on the RF bandwidth
 * center frequency that the subclass supplies. For the conventional frequency power method, it
 * then checks the span against the platform's IF bandwidth limit and posts a warning when the span
 * is larger.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    public abstract class McAcprMeasSpanDepInfo: AcpMeasSpanDepInfo
    {
        protected abstract IFrequencyParameter RFBWCenterFrequency { get; }

        public McAcprMeasSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation, string[] superiors)
            : base(data, acprSpanCalculation, superiors)
        {
        }

        public override void Adjust()
        {
            //////  codes from SEAM ACPR module //////////
            // Measurement Method
            var partialSweep = _data.SafeGet<IBooleanParameter>("PartialSweep").Value;
            var spanObj = _data.SafeGet<IFrequencyParameter>("Span");   // XBW
            var measCenterFrequency = _data.SafeGet<IFrequencyParameter>("MeasCenterFrequency");    
            var measSpan = _data.SafeGet<IFrequencyParameter>("MeasSpan");

            // Partial sweep center (relative to RFBW Carrier), MC-ACP share the same MeasCenterFrequency for both MS and BTS
            if (partialSweep)       
            {
                double lowerSpan;
                double upperSpan;
                // The out arguments are ordered upper, then lower. Example: with lower 10 MHz and
                // upper 30 MHz, the span is 40 MHz and the center moves 10 MHz above the RF
                // bandwidth center.
                _acprSpanCalculation.CalcUpperAndLowerSpan(out upperSpan, out lowerSpan);
                measSpan.Value = lowerSpan + upperSpan;
                measCenterFrequency.Value = RFBWCenterFrequency.Value + (upperSpan - lowerSpan) * 0.5;
            }
            else
            {
                measCenterFrequency.Value = RFBWCenterFrequency.Value;
                measSpan.Value = spanObj.Value;
            }

            var measuremethod = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            // MC FPow: limit the IFBW to whatever the span is.
            if ((AclrEnum.MeasurementMethod)measuremethod.Value == AclrEnum.MeasurementMethod.ConventionalFreqPower)
            {
                var platform = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                var maxIfbw = (double) platform["MaxIFBW"];
				string model = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.ISystemApplication>().Model;
                // Unless the model is M90XA with stepped buckets available, the limit is capped at
                // 40 MHz. For example, a 160 MHz platform value on another model becomes 40 MHz,
                // and a 50 MHz span then triggers the warning.
                if (!model.ToUpper().StartsWith("M90XA") || !platform.SafeGet<bool>("SteppedBucketsAvailable"))
                    if (maxIfbw > 4.0E7)
                        maxIfbw = 4.0E7;

                // MC Warning
                if (maxIfbw < measSpan.Value)
                {
                    // This only posts a warning; the measurement span stays as set above.
                    var msgService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                    msgService.PostWarningMsg((Keysight.Ccl.Api.ScpiStatusNumber)Keysight.Ccl.Api.ScpiStatusNumber.SpanExceedTheIFBWLimit, "Span exceeds the IFBW limit");
                }

            }

            ////// end codes from SEAM ACPR module //////////
        }
    }
}
