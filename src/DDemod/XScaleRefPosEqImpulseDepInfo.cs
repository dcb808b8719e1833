/*
 * Copies a single X reference position for the equalizer impulse response into each XRefPos
 * element, among indices 0 to 5, whose window shows EqImpulseResponse. Windows showing other
 * results keep their own position.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleRefPosEqImpulseDepInfo : DataObjDepInfo
    {
        #region Constructors
        public XScaleRefPosEqImpulseDepInfo(IDataDictionary data,
            string xRefPos) :
            base(data.SafeGet<IEnumParameter>(xRefPos))
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }
        #endregion

        #region Overriden Methods
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                // The data type is checked on each change, so a window switched to
                // EqImpulseResponse afterwards picks up the position only on the next change.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    _xRefPosValues[i].Value = _xRefPos.Value;
                }
            }
        }
        #endregion

        #region Private Fields

        private IEnumParameter _xRefPos;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _xRefPosValues;

        #endregion
    }
}
