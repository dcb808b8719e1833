/*
 * Copies one X reference position into the per-window XRefPos array, for windows that show channel
 * frequency response as wrapped phase. Only FirstChange does any work, and the base constructor
 * receives a null superiors list.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.DDemod {
   public class XScaleRefPosPhaseVsFreqDepInfo : global::Common.DR.DataObjDepInfo {
      IEnumParameter _xRefPos = null;
      IEnumParameterArray _winTraceData = null;
      IEnumParameterArray _winTraceFormat = null;
      IEnumParameterArray _xRefPosValues = null;

      public XScaleRefPosPhaseVsFreqDepInfo(IDataDictionary data, string xRefPos)
         : base(data.SafeGet<IEnumParameter>(xRefPos), (string[])null, xRefPos) {
         _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
         _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
         _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
         _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
      }

      public override void FirstChange() {
         base.FirstChange();
         // Indexes 0 through 5 are read, so all three arrays need six entries. Windows with any
         // other selection or format keep their own position.
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.ChFreqResponse
               && (TraceFormatType)_winTraceFormat[a].Value == TraceFormatType.WrapPhase)
               _xRefPosValues[a].Value = _xRefPos.Value;
         }
      }
   }
}
