/*
 * Exposes TM7Include as a dependency node named TransmissionMode7IncludeDepInfo plus the suffix,
 * with no superiors. The general node uses it to update only the TM7 bit.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.LteAdvEvm
{
    // TransmissionMode7IncludeDepInfo
    public class TransmissionMode7IncludeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public TransmissionMode7IncludeDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("TM7Include"), dic,null,
            string.Concat("TransmissionMode7IncludeDepInfo", suffixStr))
        {
        }
    }
}
