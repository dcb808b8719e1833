/*
 * Exposes TM1Include as a dependency node named TransmissionMode1IncludeDepInfo plus the suffix,
 * with no superiors and no adjustment of its own.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements.LteAdvEvm
{
	// TransmissionMode1IncludeDepInfo
	public class TransmissionMode1IncludeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public TransmissionMode1IncludeDepInfo(IDataDictionary dic, string suffixStr)
			: base(dic.SafeGet<IParameter>("TM1Include"), dic, null,
			string.Concat("TransmissionMode1IncludeDepInfo", suffixStr))
		{
		}
	}
}
