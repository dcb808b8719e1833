/*
 * Prevents TM3 from being included together with TM8 or TM9. The node names the TM8 and TM9
 * include nodes (same suffix) as superiors, and its Adjust sets TM3Include to Exclude whenever
 * either of them is Include.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvm
{
	// TransmissionMode3IncludeDepInfo
	public class TransmissionMode3IncludeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public TransmissionMode3IncludeDepInfo(IDataDictionary dic, string suffixStr)
			: base(dic.SafeGet<IParameter>("TM3Include"), dic,
			new string[] { string.Concat("TransmissionMode8IncludeDepInfo", suffixStr),
			string.Concat("TransmissionMode9IncludeDepInfo", suffixStr), },
			string.Concat("TransmissionMode3IncludeDepInfo", suffixStr))
		{
		}

		public override void Adjust()
		{
			// Nothing is checked without an instigator. When TM8 and TM9 are both Exclude,
			// TM3Include keeps whatever value it already had, including Include.
			if (this._dependencyResolver.Instigator != null)
			{
				// Get Tm8 tm9 include value
				IEnumParameter tm8IncludeEnumParam = _data.SafeGetValue<IEnumParameter>("TM8Include");
				IEnumParameter tm9IncludeEnumParam = _data.SafeGetValue<IEnumParameter>("TM9Include");
				var param = this._externalObj as IEnumParameter;
				if ((LteInclude)tm8IncludeEnumParam.Value == LteInclude.Include ||
					(LteInclude)tm9IncludeEnumParam.Value == LteInclude.Include)
				{
					param.Value = LteInclude.Exclude;
				}
			}
		}
	}
}
