using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements 
{
	/// <summary>
	/// Computes one range's point count from span and RBW when that range's points mode is auto. It
	/// depends on the list, mode, start, stop and RBW DepInfos of the same index.
	/// </summary>
	public class SpurRangePointsDepInfo : DataObjDepInfo
	{
		private readonly int m_index;
		public SpurRangePointsDepInfo (int index, IDataDictionary dataDictionary)
			: base (
					GetRangePoints(index, dataDictionary), 
					dataDictionary, 
					BuildSuperiorsList(index), 
					BuildName(index)
                    )
		{
            m_index = index;
			// An external change to this count runs FirstChange, which switches the range to
			// manual.
			ConnectDataTouchedEvent(); 
		}

		private static IIntParameter GetRangePoints(int index, IDataDictionary dataDictionary)
		{
            IIntParameterArray RangePointsArray = dataDictionary.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangePointsArray);
			return RangePointsArray[index];
		}

		// utility methods to build the superiors list and the DepInfo name 
		private static string[] BuildSuperiorsList(int index)
		{
			return new string[] {
									"SpurRangePointsListDepInfo",
									"RangePointsAutoDepInfo_" + index.ToString(),
									"RangeStartFrequencyDepInfo_" + index.ToString(),
									"RangeStopFrequencyDepInfo_" + index.ToString(),
									"RangeRbwDepInfo_" + index.ToString()
								};
		}

		private static string BuildName(int index)
		{
			return ("RangePointsDepInfo_" + index.ToString());
		}

        public override void FirstChange()
        {
            // A directly set point count turns auto off, so Adjust leaves it alone.
            RangePointsMode.Value = false;
        }

		public override void Adjust()
		{
            // only do this adjust if the rangeX Points mode is Auto 
            if (RangePointsMode.Value == true)
            {
                if (RangeStopFrequency.Value > RangeStartFrequency.Value)
                {
                    // Two points per RBW over the span, truncated toward zero. Example: 1 GHz to 2
                    // GHz with 1 MHz RBW gives 1e9 / 5e5 = 2000.
                    RangePoints.Value = (int)((RangeStopFrequency.Value - RangeStartFrequency.Value)/(RangeRbw.Value/2));
                }
                else  // should ony occur when doing an adjust just after creating a new limit line table
                {
                    // When stop is not above start the span is zero or negative, so the minimum
                    // count is used instead of a negative value.
                    RangePoints.Value = RangePoints.MinValue;
                }
            }
		}


		private IIntParameter RangePoints
		{
			get
			{
				return (IIntParameter) ExternalObject;
			}
		}

		// the checkValue is a single Boolean 
        private IBooleanParameter RangePointsMode
        {
            get
            {
                IBooleanParameterArray RangePointsModeArray = _data[SpuriousEmissionNameStrings.RangePointsModeArray] as IBooleanParameterArray;
                return RangePointsModeArray[m_index];
            }
        }

        // for computing the necessary number of points when auto is on
		private IFrequencyParameter RangeStartFrequency
		{
			get
			{
				IFrequencyParameterArray RangeStartFrequencyArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
				return RangeStartFrequencyArray[m_index];
			}
		}

		// for computing the necessary number of points when auto is on
		private IFrequencyParameter RangeStopFrequency
		{
			get
			{
				IFrequencyParameterArray RangeStopFrequencyArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
				return RangeStopFrequencyArray[m_index];
			}
		}

		// for computing the necessary number of points when auto is on
		private IFrequencyParameter RangeRbw
		{
			get
			{
				IFrequencyParameterArray RangeRbwArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeResBwArray);
				return RangeRbwArray[m_index];
			}
		}

	}
}  
