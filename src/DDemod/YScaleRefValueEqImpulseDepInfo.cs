/*
 * Holds the scalar Y reference level for equalizer impulse response traces. The base is given the
 * reference-position and auto-scale classes as superiors. FirstChange copies the level into each
 * "YRefLevel" entry among the first six windows showing EqImpulseResponse. When auto scaling is on
 * and the resolver names an instigator, Adjust gets max, min and mid of the data from YScaleUtil.
 * It then keeps the one that matches the reference position, so the reference line lands at the
 * top, center or bottom of the data.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleRefValueEqImpulseDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors =
            new Type[] { typeof(YScaleRefPosEqImpulseDepInfo), typeof(YScaleAutoEqImpulseDepInfo) };
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;
        public YScaleRefValueEqImpulseDepInfo(IDataDictionary data, String yRefValue, String yScaleRefPos, String yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yRefValue),
                   data,
                  _superiors)
        {
            _yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
            _yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            //now set the value for the equalizer impulse response.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // Unlike the per-division class, nothing is recomputed unless the resolver reports an
            // instigator. base.Adjust is not called here.
            if (_dependencyResolver.Instigator == null)
                return;
            if (_yAutoScaling.Value)
            {
                double max, min, mid;
                YScaleUtil.GetMaxMinMidValues(_data, out max, out min, out mid);
                double refVal = 0.0;
                // For example, with max 20, min -40 and mid -10 from YScaleUtil, Top gives 20 and
                // Center gives -10. Bottom, or any other position value, gives -40.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Top:
                        refVal = max;
                        break;
                    case YRefPosition.Center:
                        refVal = mid;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        refVal = min;
                        break;
                }
                _yScaleRefValue.Value = refVal;
            }
        }
    }
}
