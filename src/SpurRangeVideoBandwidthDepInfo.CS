using BriroDor.Utils;

using BriroDor.Types;
using BriroDor.Graph;
using Agilent.Vsa.Measurement;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.SpuriousEmission;

using Common.DR;


using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class SpurRangeVideoBandwidthDepInfo : DataObjDepInfo
	{
		private readonly int m_index;

		public SpurRangeVideoBandwidthDepInfo(int index, IDataDictionary dataDictionary)
			: base(GetRangeVbw(index, dataDictionary), dataDictionary, BuildSuperiorsList(index), BuildName(index))
		{
			m_index = index;
			ConnectDataTouchedEvent();
		}

		private static IFrequencyParameter GetRangeVbw(int index, IDataDictionary dataDictionary)
		{
			var vbwArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RnageVideoBwArray);
			return vbwArray[index];
		}

		private static string[] BuildSuperiorsList(int index)
		{
			return new[]
			{
				"RangeVbwModeDepInfo_" + index,
				"RangeRbwDepInfo_" + index,
				"RangeVbwRbwRatioDepInfo_" + index
			};
		}

		private static string BuildName(int index)
		{
			return "RangeVbwDepInfo_" + index;
		}

		public override void FirstChange()
		{
			RangeVbwMode.Value = false;
		}

		public override void Adjust()
		{
			if (RangeVbwMode.Value)
			{
				RangeVbw.Value = RangeRbw.Value * RangeVbwRbwRatio.Value;
			}
		}

		private IFrequencyParameter RangeVbw => (IFrequencyParameter)ExternalObject;

		private IBooleanParameter RangeVbwMode
		{
			get
			{
				var vbwMode = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeVideoBwModeArray);
				return vbwMode[m_index];
			}
		}

		private IFrequencyParameter RangeRbw
		{
			get
			{
				var rangeResBw = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeResBwArray);
				return rangeResBw[m_index];
			}
		}

		private IDoubleParameter RangeVbwRbwRatio
		{
			get
			{
				var rangeVbwRbwRatio = _data.SafeGet<IDoubleParameterArray>(SpuriousEmissionNameStrings.RangeVbwRbwRatioArray);
				return rangeVbwRbwRatio[m_index];
			}
		}
	}
}
