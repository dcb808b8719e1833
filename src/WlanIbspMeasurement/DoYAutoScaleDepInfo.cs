/*
 * Wraps the DoYAutoScale_RF boolean as a dependency node with no superiors; both RF Y-scale nodes
 * list it as a superior.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class DoYAutoScaleDepInfo : DataObjDepInfo
    {
        public DoYAutoScaleDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("DoYAutoScale_RF"),
                data)
        {
        }
    }
}
