/*
 * Maintains the X-axis reference value for windows that show channel frequency response as group
 * delay. With auto scaling on, Adjust picks the min, mid or max that XScaleUtil computes from the
 * data and the trace center-frequency and bandwidth parameter names, chosen by the reference
 * position. It then copies the value into the XRefValue entry of each matching window, and
 * FirstChange performs only that copy. The superiors name the reference position, the auto switch,
 * center frequency, symbol rate, points per symbol and demod bandwidth.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.DDemod {
   public class XScaleRefValueGdVsFreqDepInfo : global::Common.DR.DataObjDepInfo {
      private static string[] _superiors = new string[] { "XScaleRefPosGroupDelayVsFreq",
                                                   "XScaleAutoGroupDelayVsFreq",
                                                   "Center Frequency",
                                                   "SymbolRate",
                                                   "PointsPerSymbol",
                                                   "ResDemodBandwidth"};

      /// <summary>
      /// Names of the trace center-frequency and bandwidth parameters. They are passed unchanged to
      /// XScaleUtil and never read as values here.
      /// </summary>
      private string _traceCf = string.Empty;
      private string _traceBw = string.Empty;

      IDoubleParameter _xScaleRefValue = null;
      IEnumParameter _xScaleRefPos = null;
      IBooleanParameter _xAutoScaling = null;
      IEnumParameterArray _winTraceData = null;
      IEnumParameterArray _winTraceFormat = null;
      IDoubleParameterArray _xRefValues = null;

      public XScaleRefValueGdVsFreqDepInfo(IDataDictionary data, string xRefValue,
         string xScaleRefPos, string xAutoScale,
         string traceCf, string traceBw)
         : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors, xRefValue) {
         _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
         _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
         _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
         _traceCf = traceCf;
         _traceBw = traceBw;

         _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
         _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
         _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
      }

      public override void FirstChange() {
         base.FirstChange();
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.ChFreqResponse
               && (TraceFormatType)_winTraceFormat[a].Value == TraceFormatType.GroupDelay)
               _xRefValues[a].Value = _xScaleRefValue.Value;
         }
      }

      public override void Adjust() {
         if (_xAutoScaling.Value == true) {
            double max, min, mid;
            XScaleUtil.GetMaxMinMidValues(_data, _traceCf, _traceBw, out max, out min, out mid);

            double value = 0;
            // Picks the end of the span that matches the reference position. For example, min -2,
            // mid 1 and max 4 give 1 for Center and 4 for Right. Left, or any position not listed,
            // falls through to min, which is -2.
            switch ((XRefPosition)_xScaleRefPos.Value) {
               case XRefPosition.Center:
                  value = mid;
                  break;
               case XRefPosition.Right:
                  value = max;
                  break;
               default:
               case XRefPosition.Left:
                  value = min;
                  break;
            }
            _xScaleRefValue.Value = value;
         }

         // This copy runs on every Adjust, so a reference typed in with auto scaling off still
         // reaches each group-delay window, at indexes 0 through 5.
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.ChFreqResponse
               && (TraceFormatType)_winTraceFormat[a].Value == TraceFormatType.GroupDelay)
               _xRefValues[a].Value = _xScaleRefValue.Value;
         }
      }
   }
}
