/*
 * Exposes TM2Include as a node named TransmissionMode2IncludeDepInfo plus the suffix, with no
 * superiors. The general node matches this type as instigator to update the TM2 mask bit.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.LteAdvEvm
{
	// TransmissionMode2IncludeDepInfo
	public class TransmissionMode2IncludeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public TransmissionMode2IncludeDepInfo(IDataDictionary dic, string suffixStr)
			: base(dic.SafeGet<IParameter>("TM2Include"), dic, null,
			string.Concat("TransmissionMode2IncludeDepInfo", suffixStr))
		{
		}
	}
}
