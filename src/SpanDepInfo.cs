/*
 * Span dependency object. FirstChange raises the span to the non-zero span minimum, and Adjust
 * hands span correction to FreqAdjUtilities. The constructors choose the superiors: by default the
 * center frequency object, otherwise a caller-supplied list of types or names.
 */
using System.Collections;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class SpanDepInfo : DataObjDepInfo
    {
        public SpanDepInfo(IDataDictionary dic) :
            this(dic, new[] { typeof(CenterFreqDepInfo) })
        {
        }

        public SpanDepInfo(IDataDictionary dic, System.Type[] superiors)
            : base(dic["Span"], dic, superiors, null)
        {
        }

        public SpanDepInfo(IDataDictionary dic, string[] superiorNames) :
            base(dic.SafeGet<IParameter>("Span"), dic, superiorNames, typeof(SpanDepInfo).Name)
        {
        }

        /// <summary>
        /// Example: with a minimum of 10, an entered span of 4 becomes 10. Spans at or above the
        /// minimum are kept.
        /// </summary>
        public override void FirstChange()
        {
            var span = DDUtil.NullCheck(_data, PdString.Span) as IFrequencyParameter;
            var nzspanLimit = DepInfoUtility.GetNonZeroSpanMin(_data);
            if (span.Value < nzspanLimit)
            {
                span.Value = nzspanLimit;
            }
        }

        public override void Adjust()
        {
            FreqAdjUtilities.AdjustSpan(_data);
        }

        /// <summary>
        /// For derived classes: uses the UI center frequency when the dictionary has one, otherwise
        /// the hardware center. It always adjusts for the RF input port.
        /// </summary>
        protected void AdjustSpan(double minSpan)
        {
            var span = DDUtil.NullCheck(_data, PdString.Span) as IFrequencyParameter;
            var db = DDUtil.NullCheck(_data, "PlatformDatabase") as Hashtable;
            var cfHw = _data.Contains("Center Frequency UI")
                ? "Center Frequency UI"
                : "Center Frequency";
            var centerFreq = DDUtil.NullCheck(_data, cfHw) as IFrequencyParameter;
            FreqAdjUtilities.AdjustSpan(span, centerFreq, null, db, SignalInput.RfInput, minSpan);
        }
    }
}
