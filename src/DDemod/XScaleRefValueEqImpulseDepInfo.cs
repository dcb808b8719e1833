/*
 * Maintains the X-axis reference value for equalizer impulse response windows. When auto scaling
 * is on, Adjust recomputes the value from the min, mid or max that XScaleUtil returns for the
 * current time unit. In either case it then copies the value into the XRefValue entry of each
 * window that selects that result, whatever that window's format. FirstChange only does the copy.
 * The superiors here are dependency-info types for reference position, auto scale and filter
 * length, not parameter names.
 */
using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.DDemod {
   public class XScaleRefValueEqImpulseDepInfo : global::Common.DR.DataObjDepInfo {
      private static Type[] _superiors = new Type[] { typeof(XScaleRefPosEqImpulseDepInfo),
                                                   typeof(XScaleAutoEqImpulseDepInfo),
                                                   typeof(EqFilterLengthDepInfo)};

      IDoubleParameter _xScaleRefValue = null;
      IEnumParameter _xScaleRefPos = null;
      IBooleanParameter _xAutoScaling = null;
      IEnumParameter _xScaleTimeUnit = null;
      IEnumParameterArray _winTraceData = null;
      IEnumParameterArray _winTraceFormat = null;
      IDoubleParameterArray _xRefValues = null;

      public XScaleRefValueEqImpulseDepInfo(IDataDictionary data, string xRefValue,
         string xScaleRefPos, string xAutoScale, string xScaleTimeUnit)
         : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors) {
         _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
         _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
         _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
         _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);

         _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
         _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
         _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
      }

      public override void FirstChange() {
         base.FirstChange();
         // Only the result selection is tested here, not the format, so an impulse response window
         // in any format receives the value.
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.EqImpulseResponse)
               _xRefValues[a].Value = _xScaleRefValue.Value;
         }
      }

      public override void Adjust() {
         if (_xAutoScaling.Value == true) {
            double max, min, mid;
            // Any time unit other than Symbol is treated as seconds.
            XScaleTimeUnit unit = (_xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Seconds);
            XScaleUtil.GetMaxMinMidValues_EQ(_data, unit, out max, out min, out mid);

            double value = 0;
            // Picks the end of the span that matches the reference position. For example, min 0,
            // mid 5 and max 10 give 5 for Center and 10 for Right. Left, or any position not
            // listed, falls through to min, which is 0.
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

         // This copy runs whether or not auto scaling changed the value, so a reference entered by
         // hand still reaches the windows.
         for (int a = 0; a < 6; a++) {
            if ((TraceDataType)_winTraceData[a].Value == TraceDataType.EqImpulseResponse)
               _xRefValues[a].Value = _xScaleRefValue.Value;
         }
      }
   }
}
