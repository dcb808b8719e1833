/*
 * Holds the Y reference value for eye-diagram entries, which are entries selecting IqMeasTime with
 * an EyeI or EyeQ format. FirstChange copies the value into those entries of YRefLevel. When
 * auto-scaling is on, Adjust replaces the value with the maximum, middle or minimum Y extreme from
 * YScaleUtil, as picked by the reference-position parameter. Its superiors are the eye-diagram
 * reference-position and auto-scale dep infos only. The auto-scale dep info, in turn, switches its
 * flag off when this type is the instigator.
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
	/// Dependency information for YScaleRef property in all traces
	/// </summary>
	public class YScaleRefValueEyeDiagramDepInfo : DataObjDepInfo
	{
		public YScaleRefValueEyeDiagramDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
			: base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
		{
			_yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
			_yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
			_yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
			_yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			//update YRefLevel values based on first change
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
				{
					if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
						(TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
					{
						_yRefValues[i].Value = _yScaleRefValue.Value;//first change logic
					}
				}
			}
		}

		public override void Adjust()
		{
			// No instigator means no recomputation, even with auto-scaling on. The name read on
			// the next line does not affect the result.
			if (_dependencyResolver.Instigator == null) return;
			string instigator = _dependencyResolver.Instigator.Name;
			if (_yAutoScaling.Value)
			{
				double yMax;
				double yMid;
				double yMin;
				YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
				int yRefPos = (int)_yScaleRefPos.Value;
				double adjustment = 0;
				// The position parameter is cast straight to YRefPosition. Any value other than
				// YMid or YMax, including YMin, selects the minimum. For example, yMax 1, yMid 0
				// and yMin -1 with position YMid give 0.
				switch ((YRefPosition)_yScaleRefPos.Value)
				{
					case YRefPosition.YMid:
						adjustment = yMid;
						break;
					case YRefPosition.YMax:
						adjustment = yMax;
						break;
					case YRefPosition.YMin:
					default:
						adjustment = yMin;
						break;
				}
				// The base Adjust is not called in this method, and the per-entry YRefLevel array
				// is not touched here.
				_yScaleRefValue.Value = adjustment;			
			}
		}

		//parameters
		IDoubleParameter _yScaleRefValue;
		IEnumParameter _yScaleRefPos;
		IBooleanParameter _yAutoScaling;
		//Array parameters
		IEnumParameterArray _winTraceData;
		IEnumParameterArray _winTraceFormat;
		IDoubleParameterArray _yRefValues;
		//constants
		static Type[] _superiors = new Type[] { typeof(YScaleRefPosEyeDiagramDepInfo),
		                                       typeof(YScaleAutoEyeDiagramDepInfo)};		
	}//class
}
