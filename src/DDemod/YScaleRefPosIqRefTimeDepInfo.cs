/*
 * Copies one Y reference-position value into the YRefPos array for entries selecting IqRefTime
 * with a Real or Imag format. Only the scalar parameter goes to the base class, with no superior
 * list. The selection, format and target arrays are looked up by name in the data dictionary. With
 * no Adjust override, the copy in FirstChange is its only effect beyond the base class.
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
	public class YScaleRefPosIqRefTimeDepInfo : DataObjDepInfo
	{
		public YScaleRefPosIqRefTimeDepInfo(IDataDictionary data, string yRefPos)
			: base(data.SafeGet<IEnumParameter>(yRefPos))
		{
			_yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
			_winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
			_winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
			_yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			//update YRefPosition values based on first change
			for (int i = 0; i < 6; i++)
			{
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
				{
					// For example, entry 5 set to IqRefTime/Real takes the scalar position. Entry
					// 5 set to IqRefTime in any other format keeps its own value.
					if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
						(TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
					{
						_yRefPosValues[i].Value = _yRefPos.Value;//first change logic
					}
				}
			}
		}


		//parameters
		IEnumParameter _yRefPos;
		//Array parameters
		IEnumParameterArray _winTraceData;
		IEnumParameterArray _winTraceFormat;
		IEnumParameterArray _yRefPosValues;		
	}//class
}
