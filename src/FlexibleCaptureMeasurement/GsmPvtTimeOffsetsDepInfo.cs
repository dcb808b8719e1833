/*
 * Looks up Gsm PVT Time Offsets as a time parameter array, casts it to IParameterArray, and hands
 * it to the array base class.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmPvtTimeOffsetsDepInfo : ParameterArrayDepInfo
    {
        public GsmPvtTimeOffsetsDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<ITimeParameterArray>("Gsm PVT Time Offsets"))
        {

        }
    }
}
