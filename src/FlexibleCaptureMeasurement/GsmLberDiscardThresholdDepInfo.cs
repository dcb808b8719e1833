/*
 * Binds the double parameter Gsm Lber Discard Threshold to the dependency base class, without
 * overriding Adjust or any other member.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmLberDiscardThresholdDepInfo : DataObjDepInfo
    {
        public GsmLberDiscardThresholdDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("Gsm Lber Discard Threshold"), data)
        {

        }
    }
}
