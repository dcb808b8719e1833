/*
 * Holds the Y per-division value for entries whose result selection is IqMagError. FirstChange
 * copies the scalar into those entries of the YPerDiv array. When auto-scaling is on, Adjust
 * recomputes the scalar from the Y extremes supplied by YScaleUtil. The magnitude-error auto-scale
 * dep info is the single superior passed to the base class.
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
	public class YScaleDivMagErrDepInfo : DataObjDepInfo
	{
		public YScaleDivMagErrDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale)
			: base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
		{
			_yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
			_yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");			
		}

		public override void FirstChange()
		{
			base.FirstChange();
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMagError)
				{
					_yScaleDivs[i].Value = _yScaleDiv.Value;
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
				// Divides the full span by 10. For example, yMax 4 and yMin 0 give 0.4 per
				// division. Extremes that are equal produce 0.
				double yPerDiv = (yMax - yMin) / 10;
				_yScaleDiv.Value = yPerDiv;
			}
		}

		//parameters
		IDoubleParameter _yScaleDiv;		
		IBooleanParameter _yAutoScaling;
		//Array parameters
		IEnumParameterArray _winTraceData;		
		IDoubleParameterArray _yScaleDivs;
		//constants
		private static Type[] _superiors = new Type[] { typeof(YScaleAutoMagErrDepInfo)};
	}//class
}
