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
	public class SpurRangeVbwModeListDepInfo : DataObjDepInfo
	{
		public SpurRangeVbwModeListDepInfo(IDataDictionary dictionary)
			: base(dictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeVideoBwModeList),
				   BuildSuperiorsList()
			)
		{
			_data = dictionary;
		}

		private static string[] BuildSuperiorsList()
		{
			var superiors = new System.Collections.Generic.List<string>();

			for (var i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
			{
				superiors.Add("RangeVbwModeDepInfo_" + i);
			}

			return superiors.ToArray();
		}

		public override void FirstChange()
		{
			var vbwArray = RangeVbwModeList.Value;
			for (var i = 0; i < vbwArray.Length; i++)
			{
				RangeVbwModeArray[i].Value = (bool)vbwArray[i];
			}

			Adjust();
		}

		public override void Adjust()
		{
			var vbwMode = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
			for (var i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
			{
				vbwMode[i] = RangeVbwModeArray[i].Value;
			}

			RangeVbwModeList.Value = new ListValue(vbwMode);
		}

		private IListParameter RangeVbwModeList => (IListParameter)ExternalObject;
		private IBooleanParameterArray RangeVbwModeArray => _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeVideoBwModeArray);
	}
}
