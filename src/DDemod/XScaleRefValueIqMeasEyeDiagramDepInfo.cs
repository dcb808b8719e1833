/*
 * Derives and distributes the X reference value for eye-diagram views of measured IQ time. While
 * auto-scale is on, Adjust recomputes the shared value from the extremes and midpoint that
 * XScaleUtil gives for the fixed time unit. It picks one of them according to the reference
 * position, then copies the result into every matching window. FirstChange copies the current
 * shared value into those windows without recomputing it. Reference position, auto-scale and
 * measurement interval resolvers are registered as superiors.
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
    public class XScaleRefValueIqMeasEyeDiagramDepInfo : DataObjDepInfo
    {
        #region Init

        /// <summary>
        /// Resolvers of the inputs Adjust reads: position, auto flag and measurement interval.
        /// </summary>
        private static Type[] _superiors = new Type[] { 
            typeof(XScaleRefPosIqMeasEyeDiagramDepInfo),
            typeof(XScaleAutoIqMeasEyeDiagramDepInfo),
            typeof(MeasIntervalDepInfo)
        };

        /// <param name="xRefValue">XScaleRefValue</param>
        /// <param name="xScaleRefPos">XScaleRefPos</param>
        /// <param name="xAutoScale">XScaleAuto</param>
        /// <param name="xScaleTimeUnit">XScaleTimeUnit</param>
        public XScaleRefValueIqMeasEyeDiagramDepInfo(IDataDictionary data, string xRefValue,
            string xScaleRefPos, string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors )
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            // The time unit is fixed when the resolver is built, unlike the reference-time
            // variant, which reads it from a parameter on each Adjust.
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

            // Windows qualify only for measured IQ time in EyeI or EyeQ format. Six entries are
            // indexed in each array.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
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
                // XScaleUtil reads the data dictionary and fills minimum, maximum and midpoint for
                // the given time unit.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit, out minValue, out maxValue, out midValue);

                double value = 0;
                // The reference position picks the value. For example, with min 0, max 10 and mid
                // 5, Center gives 5 and Right gives 0. Left, or any other position value, gives
                // 10.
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
                // This overwrites any hand-entered reference value while auto is on. The Auto
                // resolver switches auto off when this resolver instigates a change.
                _xScaleRefValue.Value = value;
            }


            //copy xscaleref value to the matching window traces
            for (int i = 0; i < 6; i++)
            {
                // The copy runs whether or not auto is on, so windows also pick up a reference
                // value set by hand.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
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
