/*
 * Prevents TM9 from being included together with TM3. The TM3 include node with the same suffix is
 * this node's only superior, and its Adjust forces TM9Include to Exclude when TM3Include is
 * Include.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
    // TransmissionMode9IncludeDepInfo
    public class TransmissionMode9IncludeDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// TM9 conflicts with TM3, so a TM3 change re-runs this check.
        /// </summary>
        public TransmissionMode9IncludeDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("TM9Include"), dic, new string[] { string.Concat("TransmissionMode3IncludeDepInfo", suffixStr) },
            string.Concat("TransmissionMode9IncludeDepInfo", suffixStr))
        {
        }
        public override void Adjust()
        {
            // Nothing is checked without an instigator. When TM3 is Exclude, TM9Include keeps its
            // current value. The TM3 node checks TM9 in return, so either side can end up
            // excluded.
            if (this._dependencyResolver.Instigator != null)
            {
                // Get Tm3 include value
                IEnumParameter tm3IncludeEnumParam = _data.SafeGetValue<IEnumParameter>("TM3Include");
                var param = this._externalObj as IEnumParameter;
                if ((LteInclude)tm3IncludeEnumParam.Value == LteInclude.Include)
                {
                    param.Value = LteInclude.Exclude;
                }
            }
        }
    }
}
