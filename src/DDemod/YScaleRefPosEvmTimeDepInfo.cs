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
	public class YScaleRefPosEvmTimeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Copies the shared Y reference position to every error-vector time window, whatever its
		/// format.
		/// </summary>
		public YScaleRefPosEvmTimeDepInfo(IDataDictionary data, string yRefPos)
			: base(data.SafeGet<IEnumParameter>(yRefPos))
		{
			_yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			//update YRefPosition values based on first change
			for (int i = 0; i < 6; i++)
			{
				// Six windows are visited, so the arrays need at least six entries.
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ErrorVectorTime)
				{
					_yRefPosValues[i].Value = _yRefPos.Value;//first change logic
				}
			}
		}

		//parameters
		IEnumParameter _yRefPos;
		//Array parameters
		IEnumParameterArray _winTraceData;
		IEnumParameterArray _yRefPosValues;
	}//class
}
