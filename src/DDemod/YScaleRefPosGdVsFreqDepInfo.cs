/*
 * Holds the scalar Y reference position for channel frequency response traces in group delay
 * format. Only the parameter is passed to the base. FirstChange copies the scalar into each
 * "YRefPos" entry among the first six windows whose data is ChFreqResponse and whose format is
 * GroupDelay. The group delay reference-value class names this class as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleRefPosGdVsFreqDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// It is the reference position value for each window.
        /// </summary>
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosGdVsFreqDepInfo(IDataDictionary data, string yRefPos)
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
            //now set the value for the group delay vs freq format.
            for (int i = 0; i < 6; i++)
            {
                // Both the data type and the format must match. A phase-format window of the same
                // data is left to the phase class.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.GroupDelay)
                {
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }

            }
        }
    }
}
