/*
 * Keeps the scale per division of the IQ phase error view. FirstChange writes the value into each
 * YPerDiv slot whose window shows IqPhaseError. Adjust recalculates it from the data range while
 * auto-scaling is on. Unlike the spectrum variants, its superiors include the measurement-interval
 * and symbol-rate dep-infos as well as auto-scale.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleDivPhaseErrDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivPhaseErrDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale) : base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
        {
            _yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        static private System.Type[] _superiors = new System.Type[]
        {
                typeof(YScaleAutoPhaseErrDepInfo),
                typeof(MeasIntervalDepInfo),
                typeof(SymbolRateDepInfo),
        };

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }
        public override void Adjust()
        {
            // While auto-scaling is off, a manual value stays as set.
            if (_yAutoScaling.Value)
            {
                double max, min, mid;
                // Only max and min feed the result. Example: max 45 and min -45 give 90 / 10 = 9
                // per division.
                YScaleUtil.GetMaxMinMidValues(_data, out max, out min, out mid);
                _yScaleDiv.Value = (max - min) / 10.0;
            }
        }
    }
}
