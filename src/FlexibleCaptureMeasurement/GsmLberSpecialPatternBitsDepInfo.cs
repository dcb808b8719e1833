/*
 * Fetches Gsm LBER Pattern Bits by indexer, casts it to a bool list parameter array, and passes it
 * to the array base class.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmLberSpecialPatternBitsDepInfo : ParameterArrayDepInfo
    {
        public GsmLberSpecialPatternBitsDepInfo(IDataDictionary data)
            : base((IParameterArray)(SAListParameterArray<bool>)data["Gsm LBER Pattern Bits"])
        {

        }
    }
}
