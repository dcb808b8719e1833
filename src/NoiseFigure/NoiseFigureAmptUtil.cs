using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// NoiseFigureAmptUtil.
	/// </summary>
	public static class NoiseFigureAmptUtil
	{
		/// <summary>
		/// The amplitude axis always spans ten divisions, so the full range is scalePerDiv * 10.
		/// </summary>
		private const double AmplitudeDivisions = 10.0;

		#region Public Methods
		/// <summary>
		/// Gets the RefPosition parameter based on what the NFTraceDataType is
		/// </summary>
		/// <returns>
		/// IEnumParameter that can be NoiseFigureEnums.RefPosition
		/// </returns>
		public static IEnumParameter GetRefPosition(IDataDictionary dd, NFTraceDataType traceDataType)
		{
			// An unlisted trace type falls back to the noise-figure parameter, as the other
			// lookups here do.
			switch (traceDataType)
			{
				case NFTraceDataType.NoiseFigure:
					return dd.SafeGet<IEnumParameter>(NameStrings.noiseFigureRefPosition);
				case NFTraceDataType.NoiseFactor:
					return dd.SafeGet<IEnumParameter>(NameStrings.noiseFactorRefPosition);
				case NFTraceDataType.Gain:
					return dd.SafeGet<IEnumParameter>(NameStrings.gainRefPosition);
				case NFTraceDataType.YFactor:
					return dd.SafeGet<IEnumParameter>(NameStrings.yFactorRefPosition);
				case NFTraceDataType.TEffective:
					return dd.SafeGet<IEnumParameter>(NameStrings.tEffectiveRefPosition);
				case NFTraceDataType.PHot:
					return dd.SafeGet<IEnumParameter>(NameStrings.pHotRefPosition);
				case NFTraceDataType.PCold:
					return dd.SafeGet<IEnumParameter>(NameStrings.pColdRefPosition);
			}
			//Fall back to NoiseFigure Case
			return dd.SafeGet<IEnumParameter>(NameStrings.noiseFigureRefPosition);
		}

		/// <summary>
		/// Gets the RefValue parameter based on what the NFTraceDataType is
		/// </summary>
		/// <returns>
		/// IDoubleParameter that can be IAmplitudeParameter
		/// </returns>
		public static IDoubleParameter GetRefValue(IDataDictionary dd, NFTraceDataType traceDataType)
		{
			switch (traceDataType)
			{
				case NFTraceDataType.NoiseFigure:
					// Each type keeps its own parameter kind: noise factor is a plain double and
					// effective temperature a temperature, the rest relative amplitudes.
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);
				case NFTraceDataType.NoiseFactor:
					return dd.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYRefValue);
				case NFTraceDataType.Gain:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYRefValue);
				case NFTraceDataType.YFactor:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYRefValue);
				case NFTraceDataType.TEffective:
					return dd.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYRefValue);
				case NFTraceDataType.PHot:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYRefValue);
				case NFTraceDataType.PCold:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYRefValue);
			}
			//Fall back to NoiseFigure Case
			return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);
		}

		/// <summary>
		/// Gets the ScalePerDiv parameter based on what the NFTraceDataType is
		/// </summary>
		/// <returns>
		/// IDoubleParameter that can be IAmplitudeParameter
		/// </returns>
		public static IDoubleParameter GetScalePerDiv(IDataDictionary dd, NFTraceDataType traceDataType)
		{
			switch (traceDataType)
			{
				case NFTraceDataType.NoiseFigure:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
				case NFTraceDataType.NoiseFactor:
					return dd.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYScalePerDiv);
				case NFTraceDataType.Gain:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYScalePerDiv);
				case NFTraceDataType.YFactor:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYScalePerDiv);
				case NFTraceDataType.TEffective:
					return dd.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYScalePerDiv);
				case NFTraceDataType.PHot:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYScalePerDiv);
				case NFTraceDataType.PCold:
					return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYScalePerDiv);
			}
			//Fall back to NoiseFigure Case
			return dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
		}

		#region Top Bottom
		/// <summary>
		/// Calculates the Top and Bottom values for the amplitude axis based on the current ScalePerDiv and RefPosition settings
		/// </summary>
		public static void GetTopBottomValues(IDataDictionary dd, NFTraceDataType traceDataType, out double min, out double max)
		{
			double scalePerDiv = GetScalePerDiv(dd, traceDataType).Value;
			double refValue = GetRefValue(dd, traceDataType).Value;

			//TopValue and BottomValue are not part of the dictionary, so we only need to calculate them when they need to be displayed
			switch ((NoiseFigureEnums.RefPosition)GetRefPosition(dd, traceDataType).Value)
			{
				case NoiseFigureEnums.RefPosition.Top:
					max = refValue;
					// Example: ref 20, 2 per div at Top gives max 20, min 0.
					min = max - (scalePerDiv * AmplitudeDivisions);
					break;
				case NoiseFigureEnums.RefPosition.Ctr:
				// Any unknown position is drawn as center; ref 10, 2 per div gives 0..20.
				default: //same as center
					max = refValue + ((scalePerDiv * AmplitudeDivisions) / 2);
					min = refValue - ((scalePerDiv * AmplitudeDivisions) / 2);
					break;
				case NoiseFigureEnums.RefPosition.Btm:
					max = refValue + (scalePerDiv * AmplitudeDivisions);
					min = refValue;
					break;
			}

		}

		/// <summary>
		/// Updates the ScalePerDiv and RefValue to set the Top only.
		/// </summary>
		public static void SetYScaleMax(IDataDictionary data, NFTraceDataType traceDataType, double val)
		{
			IEnumParameter refPosition = GetRefPosition(data, traceDataType);
			IDoubleParameter refValue = GetRefValue(data, traceDataType);
			IDoubleParameter scalePerDiv = GetScalePerDiv(data, traceDataType);

			double minCurrent, maxCurrent;

			// The current bottom is read before anything changes, so it stays fixed while the top
			// moves.
			GetTopBottomValues(data, traceDataType, out minCurrent, out maxCurrent);

			double maxNew = val;
			// Example: bottom 0, new top 30 gives 3 per div. A top at or below the bottom yields
			// zero or negative scale, which is passed on unchecked.
			double scalePerDivNew = (maxNew - minCurrent) / AmplitudeDivisions;
			double refValueNew = refValue.Value;
			// For an unknown position RefValue is left as it was while the scale still changes.
			switch ((NoiseFigureEnums.RefPosition)refPosition.Value)
			{
				case NoiseFigureEnums.RefPosition.Top:
					refValueNew = maxNew;
					break;
				case NoiseFigureEnums.RefPosition.Ctr:
					refValueNew = (maxNew + minCurrent) / 2.0;
					break;
				case NoiseFigureEnums.RefPosition.Btm:
					refValueNew = minCurrent;
					break;
			}

			// RefValue is written before ScalePerDiv; both come from values captured above, so the
			// order does not change the result.
			refValue.Value = refValueNew;
			scalePerDiv.Value = scalePerDivNew;
		}


		/// <summary>
		/// Updates the ScalePerDiv and RefValue to set the Bottom only.
		/// </summary>
		public static void SetYScaleMin(IDataDictionary data, NFTraceDataType traceDataType, double val)
		{
			IEnumParameter refPosition = GetRefPosition(data, traceDataType);
			IDoubleParameter refValue = GetRefValue(data, traceDataType);
			IDoubleParameter scalePerDiv = GetScalePerDiv(data, traceDataType);

			double minCurrent, maxCurrent;
			// The current top is held fixed while the bottom moves.
			GetTopBottomValues(data, traceDataType, out minCurrent, out maxCurrent);

			double minNew = val;
			// Example: top 20, new bottom -10 gives 3 per div.
			double scalePerDivNew = (maxCurrent - minNew) / AmplitudeDivisions;
			double refValueNew = refValue.Value;
			switch ((NoiseFigureEnums.RefPosition)refPosition.Value)
			{
				case NoiseFigureEnums.RefPosition.Top:
					refValueNew = maxCurrent;
					break;
				case NoiseFigureEnums.RefPosition.Ctr:
					refValueNew = (maxCurrent + minNew) / 2.0;
					break;
				case NoiseFigureEnums.RefPosition.Btm:
					refValueNew = minNew;
					break;
			}

			refValue.Value = refValueNew;
			scalePerDiv.Value = scalePerDivNew;
		}

		/// <summary>
		/// Gets the RefValue parameter based on what the MeterViewTraceDataType is
		/// </summary>
		/// <returns>
		/// IDoubleParameter that can be IAmplitudeParameter
		/// </returns>
		public static IDoubleParameter GetCurrentMeterViewYRefValueParameter(IDataDictionary data)
		{
			// The meter view picks by its own trace-type setting instead of taking one from the
			// caller.
			IEnumParameter traceDataType = data.SafeGet<IEnumParameter>(NameStrings.MeterViewTraceDataType);
			switch ((NFTraceDataType)traceDataType.Value)
			{
				case NFTraceDataType.NoiseFigure:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewNfigYRefValue);
				case NFTraceDataType.NoiseFactor:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewNfacYRefValue);
				case NFTraceDataType.Gain:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewGainYRefValue);
				case NFTraceDataType.YFactor:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewYfacYRefValue);
				case NFTraceDataType.TEffective:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewTeffYRefValue);
				case NFTraceDataType.PHot:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewPHotYRefValue);
				case NFTraceDataType.PCold:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewPColdYRefValue);
			}
			//Fall back to NoiseFigure Case
			return data.SafeGet<IDoubleParameter>(NameStrings.meterViewNfigYRefValue);
		}

		/// <summary>
		/// Gets the ScalePerDiv parameter based on what the MeterViewTraceDataType is
		/// </summary>
		/// <returns>
		/// IDoubleParameter that can be IAmplitudeParameter
		/// </returns>
		public static IDoubleParameter GetCurrentMeterViewScalePerDivParameter(IDataDictionary data)
		{
			IEnumParameter traceDataType = data.SafeGet<IEnumParameter>(NameStrings.MeterViewTraceDataType);
			switch ((NFTraceDataType)traceDataType.Value)
			{
				case NFTraceDataType.NoiseFigure:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewNfigYScalePerDiv);
				case NFTraceDataType.NoiseFactor:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewNfacYScalePerDiv);
				case NFTraceDataType.Gain:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewGainYScalePerDiv);
				case NFTraceDataType.YFactor:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewYfacYScalePerDiv);
				case NFTraceDataType.TEffective:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewTeffYScalePerDiv);
				case NFTraceDataType.PHot:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewPHotYScalePerDiv);
				case NFTraceDataType.PCold:
					return data.SafeGet<IDoubleParameter>(NameStrings.meterViewPColdYScalePerDiv);
			}
			//Fall back to NoiseFigure Case
			return data.SafeGet<IDoubleParameter>(NameStrings.meterViewNfigYScalePerDiv);
		}
		#endregion
		#endregion
	}
}
