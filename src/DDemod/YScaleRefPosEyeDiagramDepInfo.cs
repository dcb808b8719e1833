/*
 * Copies one Y reference-position value into the YRefPos array for eye-diagram entries, which are
 * entries selecting IqMeasTime with an EyeI or EyeQ format. The constructor passes only the scalar
 * parameter to the base class, with no superior list, and looks up the selection, format and
 * target arrays by name. The class defines no Adjust override, so its work happens only in
 * FirstChange.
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
	public class YScaleRefPosEyeDiagramDepInfo : DataObjDepInfo
	{
		public YScaleRefPosEyeDiagramDepInfo(IDataDictionary data, string yRefPos)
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
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
				{
					// The format test sits inside the selection test. An IqMeasTime entry in a
					// non-eye format keeps its existing reference position.
					if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
						(TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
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
