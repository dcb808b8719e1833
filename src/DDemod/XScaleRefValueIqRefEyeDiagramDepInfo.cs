/*
 * Derives and distributes the X reference value for eye-diagram windows that show IQ
 * reference-time data. While auto-scale is on, Adjust sets the shared value from the XScaleUtil
 * extremes or midpoint selected by the reference position. It then copies the value into each
 * matching window. FirstChange copies the current value without recomputing it. The time unit is
 * fixed at construction. Position, auto-scale and measurement interval resolvers are the
 * superiors.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency Resolver for XScaleRefValue, and XScaleRefValues[]
    /// against XScaleRefValue, XScaleRefPos, XScaleAuto, XScaleTimeUnit
    /// </summary>
    public class XScaleRefValueIqRefEyeDiagramDepInfo : DataObjDepInfo
    {
        #region Init

        /// <summary>
        /// Resolvers of the inputs Adjust reads: reference position, auto flag and measurement
        /// interval.
        /// </summary>
        private static Type[] _superiors = new Type[] { 
            typeof(XScaleRefPosIqRefEyeDiagramDepInfo),
            typeof(XScaleAutoIqRefEyeDiagramDepInfo),
            typeof(MeasIntervalDepInfo)
        };

        /// <param name="xRefValue">XScaleRefValue</param>
        /// <param name="xScaleRefPos">XScaleRefPos</param>
        /// <param name="xAutoScale">XScaleAuto</param>
        /// <param name="xScaleTimeUnit">XScaleTimeUnit</param>
        public XScaleRefValueIqRefEyeDiagramDepInfo(IDataDictionary data, string xRefValue,
            string xScaleRefPos, string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            // A fixed time unit chosen by the caller, used for every auto-scale computation.
            _xScaleTimeUnit = xScaleTimeUnit;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
        }

        #endregion

        #region Dependency Resolver
        IDoubleParameter _xScaleRefValue;
        IEnumParameter _xScaleRefPos;
        IBooleanParameter _xAutoScaling;
        XScaleTimeUnit _xScaleTimeUnit;
        IEnumParameterArray _winTraceData;
        IEnumParameterArray _winTraceFormat;
        IDoubleParameterArray _xRefValues;

        public override void FirstChange()
        {
            base.FirstChange();

            // Windows qualify when they show IQ reference time in EyeI or EyeQ format. The
            // six-window loop indexes six entries in each array.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;
                    }
                }
            }
        }


        public override void Adjust()
        {
            //set xscaleref value if autoscale is on
            if (_xAutoScaling.Value)
            {
                double maxValue, minValue, midValue;
                // XScaleUtil fills minimum, maximum and midpoint from the data dictionary for the
                // fixed time unit.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit, out minValue, out maxValue, out midValue);

                double value = 0;
                // Center takes the midpoint, Right the minimum, and Left or any unlisted position
                // the maximum. For example, min 0, max 8 and mid 4 give 4, 0 and 8.
                switch ((XRefPosition)_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        value = midValue;
                        break;
                    case XRefPosition.Right:
                        value = minValue;
                        break;
                    case XRefPosition.Left:
                    default:
                        value = maxValue;
                        break;
                }
                // Overwrites the shared reference value only while auto is on; otherwise the
                // stored value stays.
                _xScaleRefValue.Value = value;
            }


            //copy xscaleref value to the matching window traces
            for (int i = 0; i < 6; i++)
            {
                // Runs on every Adjust, so matching windows always mirror the shared value,
                // whether computed or entered by hand.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;
                    }
                }
            }
        }


        #endregion
    }
}
