/*
 * Binds the boolean parameter Gsm ORFS Fast Algorithm to the dependency base class; no Adjust
 * override adds further behaviour.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmOrfsFastAlgorithmDepInfo : DataObjDepInfo
    {
        public GsmOrfsFastAlgorithmDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm ORFS Fast Algorithm"), data)
        {

        }
    }
}
