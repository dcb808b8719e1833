/*
 * Handles a change to the X time unit of the equalizer impulse response. FirstChange first passes
 * the symbol rate, reference, width and new unit to XScaleUtil.UpdateXScaleRefAndWidth. It then
 * copies the unit into each XTraceTimeUnit element, among indices 0 to 5, whose window shows
 * EqImpulseResponse.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleUnitEqImpulseDepInfo : DataObjDepInfo
    {
        #region Constructors
        public XScaleUnitEqImpulseDepInfo(IDataDictionary data,
            string xTimeUnit, string xRef, string xWidth) :
            base(data.SafeGet<IEnumParameter>(xTimeUnit))
        {
            _xTimeUnit = data.SafeGet<IEnumParameter>(xTimeUnit);
            _xScaleRef = data.SafeGet<IDoubleParameter>(xRef);
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xWidth);

            // SymbolRate is read from the shared dictionary by a fixed key, while the other scale
            // parameters come from names passed in.
            _symRate = data.SafeGet<IFrequencyParameter>("SymbolRate");
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xTimeUnitValues = data.SafeGet<IEnumParameterArray>("XTraceTimeUnit");
        }
        #endregion

        #region Overriden Methods
        public override void FirstChange()
        {
            base.FirstChange();

            // Only this call receives the scalar reference and width. The loop below propagates
            // the unit alone to the per-window array.
            XScaleUtil.UpdateXScaleRefAndWidth(_symRate, _xScaleRef, _xScaleWidth, _xTimeUnit);

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    _xTimeUnitValues[i].Value = _xTimeUnit.Value;
                }
            }
        }
        #endregion

        #region Private Fields
        private IEnumParameter _xTimeUnit;
        private IDoubleParameter _xScaleRef;
        private IDoubleParameter _xScaleWidth;
        private IFrequencyParameter _symRate;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _xTimeUnitValues;
        #endregion
    }
}
