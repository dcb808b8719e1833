/*
 * Couples the PvT span to the main span according to the wideband IF duplex setting. While duplex
 * is off, a PvT span change is pushed into Span on first change, and Span is copied back into the
 * PvT span on adjust; with duplex on, the two values stay independent. Adjust always runs the
 * injector's span hook and copies Span's limits and default onto the PvT span.
 */
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    
    class PvtSpanDepInfo : DataObjDepInfo
   {
        private static string[] _superiors = new string[] { "UseWbDuplexDifDepInfo", "SpanDepInfo", "RtsaViewTypeDepInfo" };
        private IFrequencyParameter _pvtSpan;
        private IFrequencyParameter _span;
        private IBooleanParameter _useWbDifDuplex;
        private GpsaDataInjector _dataInjector;

        public PvtSpanDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(@"PvtSpan"), data, _superiors, "PvtSpanDepInfo")
        { 
            _pvtSpan = (IFrequencyParameter)_externalObj;
            _span = data.SafeGet<IFrequencyParameter>("Span");
            _useWbDifDuplex = data.SafeGet<IBooleanParameter>("UseWBDIFDuplex");
            _dataInjector = _data.SafeGet<GpsaDataInjector>("GpsaDataInjector");
        }
        public override void FirstChange() 
        {
            // With duplex on, FirstChange leaves both Span and Visited untouched.
            if (!_useWbDifDuplex.Value)  // wideband IF disabled in RTSA apps mode
            {
                _span.Value = _pvtSpan.Value;
                Visited = false;
            }
       
        }
        public override void Adjust()
        {
            _dataInjector.SpanDepInfo_AdjustHook(_data);
            
            _pvtSpan.Enabled = true;
            // Limits and default are copied before the value, so the PvT span accepts exactly the
            // range Span allows.
            _pvtSpan.MinValue = _span.MinValue;
            _pvtSpan.MaxValue = _span.MaxValue;
            _pvtSpan.DefaultValue = _span.DefaultValue;

            if (!_useWbDifDuplex.Value) // Narrowband IF mode
            {
                _pvtSpan.Value = _span.Value;
            }
        }
    }
}
