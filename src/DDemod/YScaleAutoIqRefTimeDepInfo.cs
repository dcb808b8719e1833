/*
 * Keeps one Y auto-scale flag in step with the per-entry YScaleAuto array for entries whose result
 * selection is IqRefTime and whose format is Real or Imag. The flag is switched off when the
 * IQ-reference-time reference-value or per-division dep info triggered the adjustment. The
 * constructor looks up the flag, the selection and format arrays, and the target array by name. It
 * hands the flag and the two superior types to the base class.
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
	/// Dependency information for YScaleAuto property in all traces
	/// </summary>
	public class YScaleAutoIqRefTimeDepInfo : DataObjDepInfo
	{
		public YScaleAutoIqRefTimeDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
			: base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
		{
			_yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
			_yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			//update YScaleAuto values based on first change
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
				{
					// Entries selecting IqRefTime in any format other than Real or Imag are
					// skipped. For example, entry 0 set to IqRefTime/Imag takes the flag's value,
					// while an IqRefTime entry in another format keeps its own value.
					if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
						(TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
					{
						_yScaleAutoValues[i].Value = _yAutoScale.Value;//first change logic
					}
				}
			}
		}

		public override void Adjust()
		{
			base.Adjust();
			if (_dependencyResolver.Instigator == null) return;
			string instigator = _dependencyResolver.Instigator.Name;
			// The base Adjust runs first. Only an instigator whose name equals one of the two
			// superior types clears the flag. The flag is never set back to true here.
			if (instigator == typeof(YScaleRefValueIqRefTimeDepInfo).Name ||
				instigator == typeof(YScaleDivIqRefTimeDepInfo).Name)
				_yAutoScale.Value = false;//adjust logic
		}

		//parameters
		IBooleanParameter _yAutoScale;
		//Array parameters
		IEnumParameterArray _winTraceData;
		IEnumParameterArray _winTraceFormat;		
		IBooleanParameterArray _yScaleAutoValues;

		static Type[] _superiors = new Type[] { typeof(YScaleDivIqRefTimeDepInfo),
		                                       typeof(YScaleRefValueIqRefTimeDepInfo)};		
	}//class
}
