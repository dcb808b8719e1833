using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Graph;
using Agilent.Vsa.Measurement;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.MAC.SpuriousEmissionEngine;
using Agilent.SAPhysics.Interfaces17;


using Common.DR;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class SpurRangeVideoBandwidthModeDepInfo : DataObjDepInfo
	{
		public SpurRangeVideoBandwidthModeDepInfo(int index, IDataDictionary dataDictionary)
			: base(GetRangeVbwMode(index, dataDictionary), dataDictionary)
		{
			_name = BuildName(index);
		}

		private static IBooleanParameter GetRangeVbwMode(int index, IDataDictionary dataDictionary)
		{
			var vbwModeArray = dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeVideoBwModeArray);
			return  vbwModeArray[index];
		}

		private static string BuildName(int index)
		{
			return "RangeVbwModeDepInfo_" + index;
		}
	}
}
