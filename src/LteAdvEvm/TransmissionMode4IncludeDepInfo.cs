/*
 * Exposes TM4Include as a dependency node named TransmissionMode4IncludeDepInfo plus the suffix,
 * with no superiors and no adjustment of its own.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.LteAdvEvm
{
	// TransmissionMode4IncludeDepInfo
	public class TransmissionMode4IncludeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public TransmissionMode4IncludeDepInfo(IDataDictionary dic, string suffixStr)
			: base(dic.SafeGet<IParameter>("TM4Include"), dic, null,
			string.Concat("TransmissionMode4IncludeDepInfo", suffixStr))
		{
		}
	}
}
