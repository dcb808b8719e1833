/*
 * Binds the double parameter Edge Lber Discard Threshold to the dependency base class and adds no
 * Adjust logic of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class EdgeLberDiscardThresholdDepInfo : DataObjDepInfo
    {
        public EdgeLberDiscardThresholdDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("Edge Lber Discard Threshold"), data)
        {

        }
    }
}
