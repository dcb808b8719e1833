/*
 * Maintains the X-axis width for windows that show channel frequency response as wrapped phase.
 * With auto scaling on, Adjust sets the width to the span between the max and min that XScaleUtil
 * computes from the trace center-frequency and bandwidth parameter names. It then copies the width
 * into the XWidth entry of every window whose selection and format match, and FirstChange performs
 * only that copy. Unlike the reference-value classes, the width does not depend on a reference
 * position.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.DDemod {
   public class XScaleWidthPhaseVsFreqDepInfo : global::Common.DR.DataObjDepInfo {
      private static string[] _superiors = new string[] {
                                                   "XScaleAutoPhaseVsFreq", // semi-auto width depdens on this
                                                   "Center Frequency",
                                                   "SymbolRate",
                                                   "PointsPerSymbol",
                                                   "ResDemodBandwidth"};

      /// <summary>
      /// Names of the trace center-frequency and bandwidth parameters, used only as arguments to
      /// XScaleUtil.
      /// </summary>
      private string _traceCf = string.Empty;
      private string _traceBw = string.Empty;

      IDoubleParameter _xScaleWidth = null;
      IBooleanParameter _xAutoScaling = null;
      IEnumParameterArray _winTraceData = null;
      IEnumParameterArray _winTraceFormat = null;
      IDoubleParameterArray _xWidthValues = null;

      public XScaleWidthPhaseVsFreqDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale,
         string traceCf, string traceBw)
         : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors, xScaleWidth) {
         _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
         _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
         _traceCf = traceCf;
         _traceBw = traceBw;

         _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
         _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
         _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
      }

      public override void FirstChange() {
         base.FirstChange();
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.ChFreqResponse
               && (TraceFormatType)_winTraceFormat[a].Value == TraceFormatType.WrapPhase)
               _xWidthValues[a].Value = _xScaleWidth.Value;
         }
      }

      public override void Adjust() {
         if (_xAutoScaling.Value == true) {
            double max, min, mid;
            XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out max, out min, out mid);
            // The width is the full span, so max 3 and min -1 give 4. The mid value is ignored,
            // and if max equals min the width becomes zero.
            _xScaleWidth.Value = max - min;
         }

         // This copy runs on every Adjust, so a width entered by hand with auto scaling off still
         // reaches matching windows at indexes 0 through 5.
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.ChFreqResponse
               && (TraceFormatType)_winTraceFormat[a].Value == TraceFormatType.WrapPhase)
               _xWidthValues[a].Value = _xScaleWidth.Value;
         }
      }
   }
}
