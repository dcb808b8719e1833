/*
 * Copies the shared X reference position for eye-diagram views of measured IQ time into each
 * matching window's entry. No superiors are passed to the base. FirstChange is the only override,
 * and it runs the copy after the base has handled the change.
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
    public class XScaleRefPosIqMeasEyeDiagramDepInfo : DataObjDepInfo
    {
        public XScaleRefPosIqMeasEyeDiagramDepInfo(IDataDictionary data, string xRefPos)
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

            // A window qualifies only when it shows measured IQ time in EyeI or EyeQ format. The
            // six-window loop needs at least six entries in each array.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
                    {
                        // The enum value is copied as is, so window entries and the shared
                        // parameter hold the same position value.
                        _xRefPosValues[i].Value = _xRefPos.Value;
                    }
                }
            }
        }
        #endregion
    }
}
