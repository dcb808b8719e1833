/*
 * Keeps the reference value of the IQ measurement spectrum view. FirstChange copies it into each
 * YRefLevel slot whose window shows IqMeasSpectrum. When some dep-info instigated the change and
 * auto-scaling is on, Adjust sets the reference value from the data range according to the
 * reference position. The reference-position and auto-scale dep-infos of the same view are its
 * superiors.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleRefValueIqMeasSpecDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yRefValues;

        public YScaleRefValueIqMeasSpecDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale) : base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
        {
            _yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
            _yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
        }

        static private System.Type[] _superiors = new System.Type[]
        {
                typeof(YScaleRefPosIqMeasSpecDepInfo),
                typeof(YScaleAutoIqMeasSpecDepInfo),
        };

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // Without an instigator the value is left as it is, even with auto-scaling on.
            if (_dependencyResolver.Instigator == null)
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            // While auto-scaling is off, a manually entered reference value is kept.
            if (_yAutoScaling.Value)
            {
                double max, min, mid;
                YScaleUtil.GetMaxMinMidValues(_data, out max, out min, out mid);
                int refPos = (int)_yScaleRefPos.Value;
                double scaleRefVal = 0;
                // Top maps to max, Center to mid, and Bottom or any other position to min.
                // Example: max 10, mid -40 and min -90 with Center give -40.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Top:
                        scaleRefVal = max;
                        break;
                    case YRefPosition.Center:
                        scaleRefVal = mid;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        scaleRefVal = min;
                        break;
                }
                // This write goes to the single parameter. The YRefLevel slots receive it through
                // FirstChange.
                _yScaleRefValue.Value = scaleRefVal;
            }
        }
    }
}
