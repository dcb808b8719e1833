/*
 * Prevents TM5 and TM6 from both being included. The TM6 include node with the same suffix is this
 * node's superior, and Adjust forces TM5Include to Exclude when TM6Include is Include.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
    // TransmissionMode5IncludeDepInfo
    public class TransmissionMode5IncludeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public TransmissionMode5IncludeDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("TM5Include"), dic, new string[] { string.Concat("TransmissionMode6IncludeDepInfo", suffixStr) },
            string.Concat("TransmissionMode5IncludeDepInfo", suffixStr))
        {
        }
        public override void Adjust()
        {
            // Nothing is checked without an instigator. When TM6 is Exclude, TM5Include is left as
            // it is. The TM6 node applies the mirror rule against TM5.
            if (this._dependencyResolver.Instigator != null)
            {
                // Get Tm6 include value
                IEnumParameter tm6IncludeEnumParam = _data.SafeGetValue<IEnumParameter>("TM6Include");
                var param = this._externalObj as IEnumParameter;
                if ((LteInclude)tm6IncludeEnumParam.Value == LteInclude.Include)
                {
                    param.Value = LteInclude.Exclude;
                }
            }
        }
    }
}
