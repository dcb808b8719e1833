/*
 * Derives and distributes the X-axis width for IQ reference-time traces. While auto-scale is on,
 * Adjust reads the time-unit parameter and maps Symbol to symbol scaling and everything else to
 * seconds. It takes maxValue minus minValue from XScaleUtil as the shared width. It then copies
 * the width into each matching window. FirstChange copies the current width without recomputing
 * it. Auto-scale, measurement interval and symbol rate resolvers are the superiors.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency Resolver for XScaleWidth, and XScaleWidths[]
    /// against XScaleWidth, XScaleAuto, XScaleTimeUnit
    /// </summary>
    public class XScaleWidthIqRefTimeDepInfo : DataObjDepInfo
    {
        #region Init

        /// <summary>
        /// Symbol rate is a superior here, unlike in the eye-diagram width resolver.
        /// </summary>
        private static Type[] _superiors = new Type[] {
            typeof(XScaleAutoIqRefTimeDepInfo),
            typeof(MeasIntervalDepInfo),
            typeof(SymbolRateDepInfo)
        };

        /// <param name="xScaleWidth">XScaleWidth</param>
        /// <param name="xAutoScale">XScaleAuto</param>
        /// <param name="xScaleTimeUnit">XScaleTimeUnit</param>
        public XScaleWidthIqRefTimeDepInfo(IDataDictionary data, string xScaleWidth,
            string xAutoScale, string xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            // Kept as a live parameter, so Adjust uses whatever unit is current at that moment.
            _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
            
        }

        #endregion

        #region Dependency Resolver
        IDoubleParameter _xScaleWidth;
        IBooleanParameter _xAutoScaling;
        IEnumParameter _xScaleTimeUnit;
        IEnumParameterArray _winTraceData;
        IEnumParameterArray _winTraceFormat;
        IDoubleParameterArray _xWidthValues;


        public override void FirstChange()
        {
            base.FirstChange();

            // Windows qualify for IQ reference time in Real or Imag format. The loop indexes six
            // entries in each array.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _xWidthValues[i].Value = _xScaleWidth.Value;
                    }
                }
            }
        }


        public override void Adjust()
        {
            //set xscale width if autoscale is on
            if (_xAutoScaling.Value)
            {
                double maxValue, minValue, midValue;
                XScaleTimeUnit timeUnit;
                // Only the Symbol unit yields symbol scaling; any other value is treated as
                // seconds.
                timeUnit = (_xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol)) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Second;
                XScaleUtil.GetMaxMinMidValues(_data, timeUnit, out maxValue, out minValue, out midValue);                
                // For example, if the call leaves maxValue 40 and minValue 0, the width becomes
                // 40. This replaces any hand-set width while auto is on.
                _xScaleWidth.Value = (maxValue - minValue);
            }


            //copy xscale width to the matching window traces
            for (int i = 0; i < 6; i++)
            {
                // Copies on every Adjust, so matching windows always carry the current shared
                // width.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _xWidthValues[i].Value = _xScaleWidth.Value;
                    }
                }
            }
        }
        #endregion
    }
}
