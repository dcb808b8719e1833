/*
 * Mirror of the TM5 node. The TM5 include node with the same suffix is the superior here, and
 * Adjust forces TM6Include to Exclude when TM5Include is Include.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
    // TransmissionMode6IncludeDepInfo
    public class TransmissionMode6IncludeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public TransmissionMode6IncludeDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("TM6Include"), dic, new string[] { string.Concat("TransmissionMode5IncludeDepInfo", suffixStr) },
            string.Concat("TransmissionMode6IncludeDepInfo", suffixStr))
        {
        }
        public override void Adjust()
        {
            // Nothing is checked without an instigator. SafeGetValue is asked for the parameter
            // object itself, so its Value is the current TM5 include choice.
            if (this._dependencyResolver.Instigator != null)
            {
                // Get Tm5 include value.
                IEnumParameter tm5IncludeEnumParam = _data.SafeGetValue<IEnumParameter>("TM5Include");
                var param = this._externalObj as IEnumParameter;
				if ((LteInclude)tm5IncludeEnumParam.Value == LteInclude.Include)
                {
                    param.Value = LteInclude.Exclude;
                }
            }
        }
    }
}
