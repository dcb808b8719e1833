using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;

using Keysight.SA.Data;

using BriroDor.Measurements;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    public abstract class McAcprSpanDepInfo : AcpSpanDepInfo
    {
        public McAcprSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation,
                               string[] superiors)
            : base(data, acprSpanCalculation, superiors)
        {
        }

        private IFrequencyParameter Span
        {
            get
            {
                var spanParam = ExternalObject as IFrequencyParameter; // must be (from SEAM) MeasCore/_Generated/Acp/AcpSpanData.cs
                AssertUtil.DebugAssert("McAcprSpanDepInfo", spanParam != null, "ExternalObject (Span) cannot be null.", "", null);
                return spanParam;
            }
        }
        protected abstract IFrequencyParameter RFBWCenterFrequency { get; }

        private IBooleanParameter XAutoScaling { get { return _data.SafeGet<IBooleanParameter>("XAutoScaling"); } }
        private System.Collections.Hashtable PlatformDatabase { get { return _data.SafeGet("PlatformDatabase") as System.Collections.Hashtable; } } // type: MeasCore/InstConfData/Pla0tformDataBaseSRData.cs

        public override void Adjust()
        {
            // For a dial change with no instigator, nothing is adjusted.
            if (Instigator == null && ResolveType == DependencyResolveType.Adial)       // GENESys : Tap dial only allow AutoSweep
                return;

            // This general span adjustment always runs before the method-specific span and carrier
            // reference frequency handling below.
            FreqAdjUtilities.AdjustSpan(Span, RFBWCenterFrequency, PlatformDatabase);

            var measurementMethod = _data.SafeGet < IEnumParameter>("AcpMeasurementMethod");

            //////// Modification b/c FPow mode have different SPAN and CarrierRefFreq adjustment from general NBE/NBR mode ////////////
            // Spans are done. Do the correct CF calculation:
            if ((AclrEnum.MeasurementMethod)measurementMethod.Value == AclrEnum.MeasurementMethod.ConventionalFreqPower)
            {
                // MC FPow test 20080428 : don't adjust span in GUI b/c confusing. Let the calculation engine do it at the sweep
                //   If warranted by individual RBW on/off changes, limit the span at the SweepPoints calc.
                if( Span.Value != _acprSpanCalculation.RequiredSpan())
                {
                    Span.Enabled = true;    // b/c in FPOW, XAutoScaling is set false
                    Span.Value = _acprSpanCalculation.RequiredSpan();

                    var carrierRefFrequency = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
                    FreqAdjUtilitiesMc.AdjustCarrierRefFreq(carrierRefFrequency,  RFBWCenterFrequency.Value, Span, PlatformDatabase);
                }
                // In FPOW the span is left disabled, so the user cannot edit it.
                if (Span.Enabled)
                    Span.Enabled = false; // default setting-this is enabled in Span DM Adjust (b/c of AcpNbrSpanSelectionDepInfo)
                    
            }
            else  // Normal FFT sweep
            {
                if (!Span.Enabled)
                    Span.Enabled = true; // restore Span
                // Outside FPOW the span only grows to the required value, unless X auto scaling
                // forces an exact match. A larger user span is kept.
                if ((Span.Value < _acprSpanCalculation.RequiredSpan()) || XAutoScaling.Value) 
                {
                    Span.Value = _acprSpanCalculation.RequiredSpan();

                    var carrierRefFrequency = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
                    FreqAdjUtilitiesMc.AdjustCarrierRefFreq(carrierRefFrequency, RFBWCenterFrequency.Value, Span, PlatformDatabase);     // AcpLinkedCarrier
                }
            }
            // Called on every path that gets past the early return, after the span is settled.
            SetCFAndBw();
        }

        protected abstract void SetCFAndBw();
    }
}
