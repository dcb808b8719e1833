/*
 * Binds the boolean parameter Edge LBer Show Discard Bits to the dependency base class, with no
 * Adjust override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class EdgeLberShowDiscardStateDepInfo : DataObjDepInfo
    {
        public EdgeLberShowDiscardStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Edge LBer Show Discard Bits"), data)
        {

        }
    }
}
