/*
 * Holds the scalar Y reference position for equalizer impulse response traces. Only the parameter
 * itself is passed to the base, with no dictionary or superiors. The class's only work is
 * FirstChange, which copies the scalar into each "YRefPos" entry among the first six windows
 * showing EqImpulseResponse.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleRefPosEqImpulseDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// It is the reference position value for each window.
        /// </summary>
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosEqImpulseDepInfo(IDataDictionary data, string yRefPos)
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
            //now set the value for the equalizer impulse response.
            for (int i = 0; i < 6; i++)
            {
                // Only the data type is checked. The format array is read in the constructor but
                // plays no part in the match.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    // The enum value is copied unchanged, with no cast to YRefPosition.
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }

            }
        }
    }
}
