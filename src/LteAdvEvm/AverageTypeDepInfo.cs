/*
 * Registers the average-type parameter, keyed by NameStringNewMeas.AvgType, as a dependency node
 * with no logic beyond the base class.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.VSA;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class AverageTypeDepInfo : DataObjDepInfo
    {
        public AverageTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>(NameStringNewMeas.AvgType), data)
        {
        }
    }
}
