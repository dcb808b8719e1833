/*
 * Looks up Wcdma LBER Pattern Bits as a boolean parameter array and passes it, uncast, to the
 * array base class.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class WcdmaLberSpecialPatternBitsDepInfo : ParameterArrayDepInfo
    {
        public WcdmaLberSpecialPatternBitsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameterArray>("Wcdma LBER Pattern Bits"))
        {

        }
    }
}
