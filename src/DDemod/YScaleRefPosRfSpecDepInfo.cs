/*
 * Spreads the RF spectrum reference position into each of the six YRefPos slots whose window shows
 * Spectrum, when the first change runs. Only the parameter itself is handed to the base, with no
 * dictionary or superiors, and there is no Adjust step. Slots of other trace types stay unchanged.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleRefPosRfSpecDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosRfSpecDepInfo(IDataDictionary data, string yRefPos):base((IParameter)data.SafeGet<IEnumParameter>(yRefPos))
        {
            _yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
                {
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }
            }
        }
    }
}
