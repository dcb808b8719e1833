/*
 * Binds the enum parameter Gsm ORFS Modulation Average Among Bursts to the dependency base class,
 * adding no Adjust logic of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmOrfsModAvgAmgBurstsDepInfo : DataObjDepInfo
    {
        public GsmOrfsModAvgAmgBurstsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Gsm ORFS Modulation Average Among Bursts"), data)
        {

        }
    }
}
