/*
 * Binds the boolean parameter LBer Show Matched Pattern ID to the dependency base class and adds
 * no Adjust logic of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class LberShowMatchedPatternIDStateDepInfo : DataObjDepInfo
    {
        public LberShowMatchedPatternIDStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LBer Show Matched Pattern ID"), data)
        {

        }
    }
}
