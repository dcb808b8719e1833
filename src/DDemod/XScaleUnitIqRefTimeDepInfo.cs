/*
 * Propagates the shared X time unit for IQ reference-time traces. FirstChange first has XScaleUtil
 * update the shared reference value and width from the symbol rate and the new unit. Only then
 * does it copy the unit into each matching window. That order lets the reference and width follow
 * the new unit before the windows take the unit. The base gets only the time-unit parameter and no
 * superiors, and no Adjust is overridden.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency Resolver for XScaleTimeUnit, and XScaleTimeUnits[]
    /// against XScaleTimeUnit
    /// </summary>
    public class XScaleUnitIqRefTimeDepInfo : DataObjDepInfo
    {

        #region Init

        /// <summary>
        /// Dependency Resolver constructor
        /// </summary>
        public XScaleUnitIqRefTimeDepInfo(IDataDictionary data, string xTimeUnit, string xRef, string xWidth)
            : base(data.SafeGet<IEnumParameter>(xTimeUnit))
        {
            _xTimeUnit = data.SafeGet<IEnumParameter>(xTimeUnit);
            _xScaleRef = data.SafeGet<IDoubleParameter>(xRef);
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xWidth);
            // The symbol rate is fetched by a fixed name and passed to XScaleUtil alongside the
            // unit.
            _symRate = data.SafeGet<IFrequencyParameter>("SymbolRate");
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xTimeUnitValues = data.SafeGet<IEnumParameterArray>("XTraceTimeUnit");
            
        }

        #endregion

        #region Dependency Resolver
        IEnumParameter _xTimeUnit;
        IDoubleParameter _xScaleRef;
        IDoubleParameter _xScaleWidth;
        IFrequencyParameter _symRate;
        IEnumParameterArray _winTraceData;
        IEnumParameterArray _winTraceFormat;
        IEnumParameterArray _xTimeUnitValues;


        public override void FirstChange()
        {
            //call base's FirstChange for good measures!
            base.FirstChange();

            // Runs before the per-window copy, so the shared reference and width are updated for
            // the new unit first.
            XScaleUtil.UpdateXScaleRefAndWidth(_symRate, _xScaleRef, _xScaleWidth, _xTimeUnit);

           // Windows qualify for IQ reference time in Real or Imag format. The loop indexes six
           // entries of each array.
           for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _xTimeUnitValues[i].Value = _xTimeUnit.Value;
                    }
                }
            }
        }


        #endregion
    }
}
