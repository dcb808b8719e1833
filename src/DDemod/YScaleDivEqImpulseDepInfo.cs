/*
 * Holds the scalar Y-per-division for equalizer impulse response traces and, while auto scaling is
 * on, derives it from the data range. The base is given the auto-scale class as its superior.
 * FirstChange copies the scalar into each "YPerDiv" entry among the first six windows that show
 * EqImpulseResponse. Adjust recomputes the value from the range that YScaleUtil reports.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleDivEqImpulseDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors =
            new Type[] { typeof(YScaleAutoEqImpulseDepInfo) };
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// It is the Y scale div value for each window.
        /// </summary>
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivEqImpulseDepInfo(IDataDictionary data, String yScaleDiv, String yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yScaleDiv),
                   data,
                  _superiors)
        {
            _yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            //now set the value for the equalizer impulse response.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }

        public override void Adjust()
        {
            // With auto scaling off, the user's value is kept. Unlike the reference-value classes,
            // there is no instigator check here.
            if (_yAutoScaling.Value)
            {
                double max, min, mid;
                YScaleUtil.GetMaxMinMidValues(_data, out max, out min, out mid);
                // Ten divisions span the full range. For example, max 40 and min -10 give 5 per
                // division; equal max and min give 0.
                _yScaleDiv.Value = (max - min) / 10;
            }
        }
    }
}
