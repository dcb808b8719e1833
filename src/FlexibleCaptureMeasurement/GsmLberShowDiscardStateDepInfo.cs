/*
 * Binds the boolean parameter Gsm LBer Show Discard Bits to the dependency base class and adds no
 * Adjust logic.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmLberShowDiscardStateDepInfo : DataObjDepInfo
    {
        public GsmLberShowDiscardStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm LBer Show Discard Bits"), data)
        {

        }
    }
}
