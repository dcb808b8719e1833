/*
 * Binds the boolean parameter Gsm ORFS Switching RMS Average to the dependency base class, with no
 * Adjust override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class GsmOrfsSwRMSAvgDepInfo : DataObjDepInfo
    {
        public GsmOrfsSwRMSAvgDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Gsm ORFS Switching RMS Average"), data)
        {

        }
    }
}
