/*
 * Derives and distributes the X-axis width for eye-diagram views of measured IQ time. While
 * auto-scale is on, Adjust sets the shared width to the spread between the maximum and minimum
 * from XScaleUtil for a time unit fixed at construction. It then copies the width into each
 * matching window. FirstChange copies the current width without recomputing it. The auto-scale and
 * measurement interval resolvers are the superiors.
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
    public class XScaleWidthIqMeasEyeDiagramDepInfo : DataObjDepInfo
    {
        #region Init

        /// <summary>
        /// Resolvers of the auto flag and measurement interval, both read by Adjust.
        /// </summary>
        private static Type[] _superiors = new Type[] {
            typeof(XScaleAutoIqMeasEyeDiagramDepInfo),
            typeof(MeasIntervalDepInfo)
        };

        /// <param name="xScaleWidth">XScaleWidth</param>
        /// <param name="xAutoScale">XScaleAuto</param>
        /// <param name="xScaleTimeUnit">XScaleTimeUnit</param>
        public XScaleWidthIqMeasEyeDiagramDepInfo(IDataDictionary data, string xScaleWidth,
            string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            // The time unit is fixed when the resolver is built; the reference-time variant reads
            // it from a parameter instead.
            _xScaleTimeUnit = xScaleTimeUnit;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
            
        }

        #endregion

        #region Dependency Resolver
        IDoubleParameter _xScaleWidth;
        IBooleanParameter _xAutoScaling;
        XScaleTimeUnit _xScaleTimeUnit;
        IEnumParameterArray _winTraceData;
        IEnumParameterArray _winTraceFormat;
        IDoubleParameterArray _xWidthValues;


        public override void FirstChange()
        {
            base.FirstChange();

            // Windows qualify for measured IQ time in EyeI or EyeQ format. Six entries of each
            // array are indexed.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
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
                // The midpoint is fetched but not used here; only the two extremes feed the width.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit, out maxValue, out minValue, out midValue);
                // For example, if the call leaves maxValue 12 and minValue 2, the width becomes
                // 10. A width set by hand is overwritten while auto is on.
                _xScaleWidth.Value = (maxValue - minValue);
            }


            //copy xscale width to the matching window traces
            for (int i = 0; i < 6; i++)
            {
                // Runs on every Adjust, so windows mirror the shared width whether it was computed
                // or entered by hand.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
                    {
                        _xWidthValues[i].Value = _xScaleWidth.Value;
                    }
                }
            }
        }
        #endregion
    }
}
