/*
 * Keeps the X width of the equalizer impulse response and mirrors it into each XWidth element,
 * among indices 0 to 5, whose window shows EqImpulseResponse. FirstChange only copies the width.
 * When auto scaling is on, Adjust first recomputes the width from the maximum and minimum that
 * XScaleUtil returns. It then copies the width the same way.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleWidthEqImpulseDepInfo : DataObjDepInfo
    {
        #region Constructors
        public XScaleWidthEqImpulseDepInfo(IDataDictionary data,
            string xScaleWidth,
            string xAutoScale,
            string xScaleTimeUnit) :
            base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
        }
        #endregion

        #region Overriden Methods
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }

        public override void Adjust()
        {
            if (_xAutoScaling.Value)
            {
                double xMin;
                double xMax;
                double xMid;
                // Symbol maps to XScaleTimeUnit.Symbol, and every other time unit, including
                // seconds, maps to Meter.
                XScaleTimeUnit unit = _xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Meter;
                XScaleUtil.GetMaxMinMidValues_EQ(_data, unit, out xMax, out xMin, out xMid);
                // The width is the span of the returned range. For example, xMax 10 and xMin -5
                // give a width of 15.
                _xScaleWidth.Value = xMax - xMin;
            }
            // Runs whether or not auto scaling is on, so the per-window widths follow the scalar
            // width after every Adjust.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }

        #endregion

        #region Private Fields

        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private IEnumParameter _xScaleTimeUnit;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _xWidthValues;

        /// <summary>
        /// The auto-scale and filter-length dependencies are passed to the base as superiors.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(XScaleAutoEqImpulseDepInfo), typeof(EqFilterLengthDepInfo) };

        #endregion
    }
}
