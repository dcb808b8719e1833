using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Acpr
{
    public class McCarrierRefFreqDepInfo : DataObjDepInfo
    {
        // TDD
        IFrequencyParameter _rfBWCenterFrequency;

        /// <summary>
        /// The carrier reference frequency is derived from the RFBW center frequency stored under
        /// the given key, plus the current span.
        /// </summary>
        public McCarrierRefFreqDepInfo(IDataDictionary dic, string rfBWCenterFrequencyKey )
            : base(dic.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dic,
                new[] { typeof(SpanDepInfo), typeof(PureSuperiorCenterFrequencyDepInfo) }) // use superior for RFBW CF to tag onto DM of RFBW CF which is own by DuplexModeRelated.cs 
        {
            // TDD
            // Multi carrier TDD ACP needs to offset the reference frequency to find the bandwidth class carrier, instead of the ref carrier freq. Links to DependencyManagers.RFBWCenterFrequencyDepInfo, which is superior to PureSuperiorCenterFrequencyDepInfo.
            _rfBWCenterFrequency = dic.SafeGet<IFrequencyParameter>(rfBWCenterFrequencyKey);

        }

        /// <summary>
        /// The first change and later adjustments do the same recalculation.
        /// </summary>
        public override void FirstChange()
        {
            AdjustCarrierRefFreq();      
        }

        public override void Adjust()
        {
            AdjustCarrierRefFreq();  
          
        }
		// (SEAM) ACLR_CARRIER
		// (SEAM) fOffset_01
        void AdjustCarrierRefFreq()
        {
            var platformDb = _data.SafeGet<System.Collections.Hashtable> ("PlatformDatabase");
            var spanRbwWidth = _data.SafeGet<IFrequencyParameter>("Span");
            var carrierRefFrequency = ExternalObject as IFrequencyParameter; // must be (from SEAM) MeasCore/_Generated/AcpA/AcpCarrierRefFreqSRData.cs
            
            // don't create same IFrequencyParameterArray in instrument factory. So EDAL will not call DepInfo. 
            FreqAdjUtilitiesMc.AdjustCarrierRefFreq(carrierRefFrequency, _rfBWCenterFrequency.Value, spanRbwWidth, platformDb);
        }
    }
}
