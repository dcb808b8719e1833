/*
 * Wraps the LteAdvAcquisitionMode parameter in a dependency node that the aggregated-bandwidth
 * node lists among its superiors.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class AcquisitionModeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AcquisitionModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("LteAdvAcquisitionMode"), data)
        {
        }
    }
}
