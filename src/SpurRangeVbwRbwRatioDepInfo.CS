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
	public class SpurRangeVbwRbwRatioDepInfo : DataObjDepInfo
	{
		private readonly int m_index;

		public SpurRangeVbwRbwRatioDepInfo(int index, IDataDictionary dataDictionary)
			: base(GetRangeVbwRbwRatio(index, dataDictionary), dataDictionary, BuildSuperiorsList(index), BuildName(index))
		{
			m_index = index;
		}

		private static IDoubleParameter GetRangeVbwRbwRatio(int index, IDataDictionary dataDictionary)
		{
			var rangeVbwRbwRatio = dataDictionary.SafeGet<IDoubleParameterArray>(SpuriousEmissionNameStrings.RangeVbwRbwRatioArray);
			return rangeVbwRbwRatio[index];
		}

		private static string[] BuildSuperiorsList(int index)
		{
            return new[]
            {
                typeof(SpurAverageStateDepInfo).Name,
                "RangeDetector1DepInfo_" + index
            };
		}

		private static string BuildName(int index)
		{
			return "RangeVbwRbwRatioDepInfo_" + index;
		}

		public override void Adjust()
		{
			if ((Detector1Selection)RangeDetector1Mode.Value == Detector1Selection.PeakSampleSweep)
			{
				RangeVbwRbwRatio.Value = 1.0;
			}
			else if ((Detector1Selection)RangeDetector1Mode.Value == Detector1Selection.Average)
			{
				RangeVbwRbwRatio.Value = 0.1;
			}
			else
			{
				RangeVbwRbwRatio.Value = AverageState.Value ? 0.1 : 0.1;
			}

		}

		private IDoubleParameter RangeVbwRbwRatio => (IDoubleParameter)ExternalObject;

		private IEnumParameter RangeDetector1Mode
		{
			get
			{
				var detector1Array = _data.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeDetector1Array);
				return detector1Array[m_index];
			}
		}

		private IBooleanParameter AverageState => _data.SafeGet<IBooleanParameter>("Average State");
	}
}
