/*
 * Holds the Y per-division value for eye-diagram entries, which are entries selecting IqMeasTime
 * with an EyeI or EyeQ format. FirstChange writes the scalar into those entries of the YPerDiv
 * array. When auto-scaling is on, Adjust replaces the scalar with the Y span taken from YScaleUtil
 * divided by 10. The only superior handed to the base class is the eye-diagram auto-scale dep
 * info, which itself lists this type as a superior.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.DDemod
{
	/// <summary>
	/// Dependency information for YScaleDiv property in particular traces
	/// </summary>
	public class YScaleDivEyeDiagramDepInfo : DataObjDepInfo
	{
		public YScaleDivEyeDiagramDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale)
			: base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
		{
			_yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
			_yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
			_yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");			
		}

		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
				{
					if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
						(TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
					{
						_yScaleDivs[i].Value = _yScaleDiv.Value;
					}
				}
			}			
		}

		public override void Adjust()
		{
			if (_yAutoScaling.Value)
			{
				double yMax;
				double yMid;
				double yMin;
				YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
				// yMid is fetched but not used in the division. For example, yMax 1.2 and yMin
				// -0.8 give 0.2 per division.
				double yPerDiv = (yMax - yMin) / 10;
				_yScaleDiv.Value = yPerDiv;
			}
		}

		//parameters
		IDoubleParameter _yScaleDiv;		
		IBooleanParameter _yAutoScaling;
		//Array parameters
		IEnumParameterArray _winTraceData;
		IEnumParameterArray _winTraceFormat;
		IDoubleParameterArray _yScaleDivs;

		/// <summary>
		/// This list is unlike the ErrorVectorTime and magnitude-error variants, which also name
		/// interval or symbol-rate types or a differently named auto-scale type. Here the list
		/// holds only the eye-diagram auto-scale type.
		/// </summary>
		private static Type[] _superiors = new Type[] { typeof(YScaleAutoEyeDiagramDepInfo)};		
	}//class
}
