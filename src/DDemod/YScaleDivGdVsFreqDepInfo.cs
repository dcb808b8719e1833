/*
 * Holds the scalar Y-per-division for channel frequency response traces in group delay format and
 * derives it from the data range while auto scaling is on. The base is given the group delay
 * auto-scale class as its superior. FirstChange copies the scalar into each "YPerDiv" entry among
 * the first six windows showing that data and format. Adjust recomputes the value without checking
 * which dependency triggered it.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleDivGdVsFreqDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors =
            new Type[] { typeof(YScaleAutoGdVsFreqDepInfo) };
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// It is the Y scale div value for each window.
        /// </summary>
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivGdVsFreqDepInfo(IDataDictionary data, String yScaleDiv, String yAutoScale)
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
            //now set the value for the group delay vs freq format.
            for (int i = 0; i < 6; i++)
            {
                // A window qualifies only when its data is ChFreqResponse and its format is
                // GroupDelay.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.GroupDelay)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }

        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {
                double max, min, mid;
                YScaleUtil.GetMaxMinMidValues(_data, out max, out min, out mid);
                // The range is split into ten divisions. For example, max 2e-6 and min 0 give 2e-7
                // per division.
                _yScaleDiv.Value = (max - min) / 10;
            }
        }
    }
}
