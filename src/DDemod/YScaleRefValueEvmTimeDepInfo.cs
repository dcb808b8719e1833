/*
 * Holds the Y reference value for ErrorVectorTime entries and copies it into the YRefLevel array
 * on the first change. When auto-scaling is on, Adjust sets the reference value to the Y maximum,
 * middle or minimum from YScaleUtil, chosen by the reference-position parameter. The
 * reference-position, auto-scale, measurement-interval and symbol-rate dep infos are passed to the
 * base class as superiors. The auto-scale dep info clears its flag when this type is the
 * instigator.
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
	public class YScaleRefValueEvmTimeDepInfo : DataObjDepInfo
	{
		public YScaleRefValueEvmTimeDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
			: base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
		{
			_yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
			_yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
			_yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			//update YRefLevel values based on first change
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ErrorVectorTime)
				{
					_yRefValues[i].Value = _yScaleRefValue.Value;//first change logic
				}
			}
		}

		public override void Adjust()
		{
			// Returns early when the resolver reports no instigator, so auto-scaling has no effect
			// then. The instigator name is read but no branch below depends on it.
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
				// YMid maps to the middle value and YMax to the maximum. YMin and any unlisted
				// position fall back to the minimum. For example, yMax 2, yMid -3 and yMin -8 with
				// position YMax give 2.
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
				// Only the scalar is rewritten here. The YRefLevel array entries change only
				// through FirstChange.
				_yScaleRefValue.Value = adjustment;			
			}
		}

		//parameters
		IDoubleParameter _yScaleRefValue;
		IEnumParameter _yScaleRefPos;
		IBooleanParameter _yAutoScaling;
		//Array parameters
		IEnumParameterArray _winTraceData;		
		IDoubleParameterArray _yRefValues;
		//constants
		static Type[] _superiors = new Type[] { typeof(YScaleRefPosEvmTimeDepInfo),
		                                       typeof(YScaleAutoEvmTimeDepInfo),                                              
		                                       typeof(MeasIntervalDepInfo),
		                                       typeof(SymbolRateDepInfo)};
	}//class
}
