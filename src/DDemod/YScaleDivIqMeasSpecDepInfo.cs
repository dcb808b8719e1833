/*
 * Keeps the scale per division of the IQ measurement spectrum view. FirstChange writes the single
 * per-division value into every YPerDiv slot whose window shows IqMeasSpectrum. Adjust recomputes
 * the value only while auto-scaling is on. The auto-scale dep-info is this type's only superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleDivIqMeasSpecDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivIqMeasSpecDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale) : base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
        {
            _yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        static private System.Type[] _superiors = new System.Type[]
        {
                typeof(YScaleAutoIqMeasSpecDepInfo),
        };

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }
        public override void Adjust()
        {
            // While auto-scaling is off, the entered value is left untouched.
            if (_yAutoScaling.Value)
            {
                double max, min, mid;
                YScaleUtil.GetMaxMinMidValues(_data, out max, out min, out mid);
                // The data range is spread over ten divisions. Example: max 20 and min -80 give
                // (20 - (-80)) / 10 = 10 per division, and equal max and min give 0.
                _yScaleDiv.Value = (max - min) / 10.0;
            }

        }
    }
}
