/*
 * Copies the shared X reference position for IQ reference-time traces into each matching window's
 * entry. The base gets only the parameter and no superiors. FirstChange is the only override, and
 * it copies after the base handles the change.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency Resolver for XScaleRefPos, and XScaleRefPoss[]
    /// against XScaleRefPos
    /// </summary>
    public class XScaleRefPosIqRefTimeDepInfo : DataObjDepInfo
    {
        public XScaleRefPosIqRefTimeDepInfo(IDataDictionary data, string xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos))
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }

        #region Dependency Resolver
        IEnumParameter _xRefPos;
        IEnumParameterArray _winTraceData;
        IEnumParameterArray _winTraceFormat;
        IEnumParameterArray _xRefPosValues;

        public override void FirstChange()
        {
            base.FirstChange();

            // A window qualifies only when it shows IQ reference time in Real or Imag format. The
            // loop covers six windows, so the arrays must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        // Only matching windows are overwritten; other windows keep whatever
                        // position they already had.
                        _xRefPosValues[i].Value = _xRefPos.Value;
                    }
                }
            }
        }
        #endregion
    }
}
