/*
 * Keeps the "Center Frequency" parameter in step with the carrier reference frequency and the
 * center frequency offset, as a node in a dependency resolver. The constructor hands the base the
 * center frequency object and four related dependency info types, then caches five parameters from
 * the dictionary. FirstChange runs when the center frequency is edited directly and may turn auto
 * mode off. Adjust sets the center to reference plus offset, except when auto is off and the
 * reference frequency started the change.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class AppCenterFrequencyDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter centerFreqParam = null;
        private IFrequencyParameter centerFreqOffsetParam = null;
        private IBooleanParameter centerFreqAutoParam = null;
        private IFrequencyParameter carrierRefFreqParam = null;
        private IIntParameter numComponentCarriersParam = null;

        public AppCenterFrequencyDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>("Center Frequency"), dict,
                 typeof(CarrierRefFrequencyDepInfo),
                 typeof(CenterFrequencyOffsetDepInfo),
                 typeof(CenterFrequencyAutoDepInfo),
                 typeof(NumberOfComponentCarriersDepInfo))
        {
            centerFreqParam = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            centerFreqOffsetParam = _data.SafeGet<IFrequencyParameter>("CenterFreqOffset");
            centerFreqAutoParam = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            carrierRefFreqParam = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            numComponentCarriersParam = _data.SafeGet<IIntParameter>("NumComponentCarriers");
        }

        public override void FirstChange()
        {
            double centerFreqOffset = centerFreqOffsetParam.Value;

            if (centerFreqAutoParam != null && centerFreqAutoParam.Value)
            {
                // Auto mode survives a direct edit only with one carrier and a zero offset; for
                // example, 2 carriers or an offset of 5 MHz switch it to manual.
                if (numComponentCarriersParam.Value > 1 || centerFreqOffset != 0d)
                {
                    centerFreqAutoParam.Value = false;
                }
            }
        }

        public override void Adjust()
        {
            bool centerFrequencyAuto = centerFreqAutoParam.Value;

            if (centerFrequencyAuto)
            {
                // Example: a reference of 1.000 GHz and an offset of 10 MHz give a center of 1.010
                // GHz.
                ExternalObject.Value = carrierRefFreqParam.Value + centerFreqOffsetParam.Value;                
            }
            else
            {
                // With auto off, a reference frequency change leaves the manual center as it is;
                // CenterFrequencyOffsetDepInfo.Adjust instead sets the offset to center minus
                // reference.
                if (!(_dependencyResolver.Instigator is CarrierRefFrequencyDepInfo))
                {
                    ExternalObject.Value = carrierRefFreqParam.Value + centerFreqOffsetParam.Value;
                }
                return;
            }
        }        
    }
}
