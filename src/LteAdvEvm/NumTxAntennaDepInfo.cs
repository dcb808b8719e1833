/*
 * Registers the per-carrier "DemodLTENumTxAntenna" parameter as a named dependency with no
 * superiors, so others such as EqTrainingDepInfo can list "NumTxAntennaDepInfo" plus the suffix as
 * a superior.
 */
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using AppData = BriroDor.AppData;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class NumTxAntennaDepInfo : DataObjDepInfo
    {
        public NumTxAntennaDepInfo(IDataDictionary dic, string suffixStr
            )
            : base(dic.SafeGet<IParameter>("DemodLTENumTxAntenna"), dic, null, "NumTxAntennaDepInfo" + suffixStr)
        {
        }
    }
}
