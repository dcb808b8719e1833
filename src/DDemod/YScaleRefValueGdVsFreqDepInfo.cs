/*
 * Holds the scalar Y reference level for channel frequency response traces in group delay format.
 * The base is given the group delay reference-position and auto-scale classes as superiors.
 * FirstChange copies the level into each "YRefLevel" entry among the first six windows with that
 * data and format. While auto scaling is on and an instigator is set, Adjust sets the level to the
 * data maximum, middle or minimum, chosen by the reference position, using YScaleUtil's values.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleRefValueGdVsFreqDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors =
            new Type[] { typeof(YScaleRefPosGdVsFreqDepInfo), typeof(YScaleAutoGdVsFreqDepInfo) };
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;
        public YScaleRefValueGdVsFreqDepInfo(IDataDictionary data, String yRefValue, String yScaleRefPos, String yAutoScale)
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
            //now set the value for the group delay vs freq format.
            for (int i = 0; i < 6; i++)
            {
                // A window qualifies only when its data is ChFreqResponse and its format is
                // GroupDelay.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.GroupDelay)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // With no instigator, Adjust returns before reading the auto flag, so the level stays
            // as entered.
            if (_dependencyResolver.Instigator == null)
                return;
            if (_yAutoScaling.Value)
            {
                double max, min, mid;
                YScaleUtil.GetMaxMinMidValues(_data, out max, out min, out mid);
                double refVal = 0.0;
                // For example, with max 5e-6, min 1e-6 and mid 3e-6, Top gives 5e-6 and Center
                // gives 3e-6. Bottom, or any unlisted position, falls through to 1e-6.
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
