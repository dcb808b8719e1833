/*
 * Copies the center frequency into the carrier reference frequency when a superior change triggers
 * it. The copy happens only with center frequency auto on, exactly one component carrier, and a
 * zero center-frequency offset. The five parameters are looked up once in the constructor and read
 * on each adjustment. When both frequencies are InputFreqSetParameter objects, both are refreshed
 * and the value is copied between them; otherwise the center value is written straight to the
 * external "CarrierRefFreq" object.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// Set the reference frequency based on Center Frequency Parameters
    /// </summary>
    public class CarrierRefFrequencyDepInfo : DataObjDepInfo
    {
        IFrequencyParameter centerFreqParam;
        IFrequencyParameter centerFreqOffsetParam;
        IBooleanParameter centerFreqAutoParam;
        IFrequencyParameter carrierRefFreqParam;
        IIntParameter numComponentCarriersParam;

        public CarrierRefFrequencyDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dict,
                new Type[]
                {
                    typeof(AppCenterFrequencyDepInfo),
                    typeof(CenterFrequencyOffsetDepInfo),
                    typeof(CenterFrequencyAutoDepInfo),
                    typeof(NumberOfComponentCarriersDepInfo),
                })
        {
            centerFreqParam = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            centerFreqOffsetParam = _data.SafeGet<IFrequencyParameter>("CenterFreqOffset");
            centerFreqAutoParam = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            carrierRefFreqParam = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            numComponentCarriersParam = _data.SafeGet<IIntParameter>("NumComponentCarriers");
        }

        public override void Adjust()
        {
            // With no instigator, no superior change triggered this call, so the reference
            // frequency is left as it is.
            if (Instigator == null)
            {
                return;
            }

            bool isCenterFreqAuto = centerFreqAutoParam.Value;
            double centerFreqOffset = centerFreqOffsetParam.Value;
            InputFreqSetParameter centerFreqParamInputFreq = centerFreqParam as InputFreqSetParameter;
            InputFreqSetParameter carrierRefFreqParamInputFreq = carrierRefFreqParam as InputFreqSetParameter;

            // Example: auto on, 1 carrier and offset 0 copies the value. Two carriers, or an
            // offset of 1e6, skip the copy and keep the user's reference frequency.
            if (isCenterFreqAuto && numComponentCarriersParam.Value == 1 && centerFreqOffset == 0)
            {
                if (centerFreqParamInputFreq != null && carrierRefFreqParamInputFreq != null)
                {
                    //Freq Parameter will have data type like InputFreqSetParameter
                    centerFreqParamInputFreq.Refresh();
                    // Refresh is called on both parameters before the copy, so the copy uses their
                    // refreshed state.
                    carrierRefFreqParamInputFreq.Refresh();
                    carrierRefFreqParamInputFreq.Value = centerFreqParamInputFreq.Value;
                }
                else
                {
                    // Fallback when either parameter is not an InputFreqSetParameter. The external
                    // object is the "CarrierRefFreq" parameter handed to the base constructor.
                    ExternalObject.Value = centerFreqParam.Value;
                }
            }
        }
    }
}
