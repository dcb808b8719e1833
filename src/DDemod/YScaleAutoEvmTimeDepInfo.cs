/*
 * Keeps one Y auto-scale flag in step with the per-entry YScaleAuto array for entries whose result
 * selection is ErrorVectorTime. It also switches the flag off when the EVM-time reference-value or
 * per-division dep info triggered the adjustment. The constructor looks up the flag and both
 * arrays in the data dictionary by name, then passes the flag and the two superior types to the
 * base class.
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
	public class YScaleAutoEvmTimeDepInfo : DataObjDepInfo
	{
		public YScaleAutoEvmTimeDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
			: base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
		{
			_yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			//update YScaleAuto values based on first change
			for (int i = 0; i < 6; i++)
			{
				// Only entries 0 to 5 are visited. For example, if entries 1 and 4 select
				// ErrorVectorTime, only YScaleAuto[1] and YScaleAuto[4] take the flag's value, and
				// the other entries keep theirs.
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ErrorVectorTime)
				{
					_yScaleAutoValues[i].Value = _yAutoScale.Value;//first change logic
				}
			}
		}

		public override void Adjust()
		{
			base.Adjust();
			// With no instigator nothing is switched off. The match is by type name, so renaming
			// either superior class would stop this branch from ever firing.
			if (_dependencyResolver.Instigator == null) return;
			string instigator = _dependencyResolver.Instigator.Name;
			if (instigator == typeof(YScaleRefValueEvmTimeDepInfo).Name ||
				instigator == typeof(YScaleDivEvmTimeDepInfo).Name)
				_yAutoScale.Value = false;//adjust logic
		}

		//parameters
		IBooleanParameter _yAutoScale;
		//Array parameters
		IEnumParameterArray _winTraceData;		
		IBooleanParameterArray _yScaleAutoValues;

		static Type[] _superiors = new Type[] { typeof(YScaleDivEvmTimeDepInfo),
		                                       typeof(YScaleRefValueEvmTimeDepInfo)};		
	}//class
}
