/*
 * Holds the scalar Y reference position for channel frequency response traces in wrapped phase
 * format. Only the parameter is passed to the base. FirstChange copies the scalar into each
 * "YRefPos" entry among the first six windows that show ChFreqResponse in WrapPhase format.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
	public class YScaleRefPosPhaseVsFreqDepInfo : DataObjDepInfo
	{
		private IEnumParameter _yRefPos;
		private IEnumParameterArray _winTraceData;
		private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// It is the reference position value for each window.
        /// </summary>
        private IEnumParameterArray _yRefPosValues;

		public YScaleRefPosPhaseVsFreqDepInfo(IDataDictionary data, string yRefPos)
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
			//now set the value for the phase vs freq format.
			for (int i = 0; i < 6; i++)
			{
				// The window count is fixed at six, so both selection arrays must hold at least
				// six elements.
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
					(TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.WrapPhase)
				{
                    _yRefPosValues[i].Value = _yRefPos.Value;
				}

			}
		}
	}
}
