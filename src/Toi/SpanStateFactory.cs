/*
 * Bounds the span between a 10 Hz minimum and the platform database's SpanMax, quantizes entered
 * values with EvenQuantizer, and starts the span at the platform's SpanDefault.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using System.Collections;

namespace BriroDor.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    internal class SpanStateFactory : SpanStateAuto
    {
        public SpanStateFactory(IDataDictionary state)
			: base(state)
		{
			Hashtable platformDatabase = state.SafeGet<Hashtable>("PlatformDatabase");
			_Span.MaxValue = (double)platformDatabase["SpanMax"];
			_Span.MinValue = 10; // set min span to 10 Hz for phase noise optimization
			_Span.EntryQuantizer = new EvenQuantizer();
			// The default is set after the limits and then copied into Value, so the initial span
			// equals the platform default.
			_Span.DefaultValue = (double)platformDatabase["SpanDefault"];
			_Span.Value = _Span.DefaultValue;
		}
    }
}
