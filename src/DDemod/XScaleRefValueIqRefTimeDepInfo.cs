/*
 * Derives and distributes the X reference value for IQ reference-time traces. The time unit is
 * read from a parameter at each Adjust rather than fixed at construction. While auto-scale is on,
 * Adjust maps that unit to Symbol or Second and asks XScaleUtil for the extremes and midpoint. It
 * picks one by reference position, stores it, and copies it into every matching window.
 * FirstChange only copies the current value. Symbol rate joins position, auto and measurement
 * interval as a superior.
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
    public class XScaleRefValueIqRefTimeDepInfo : DataObjDepInfo
    {
        #region Init

        /// <summary>
        /// The symbol rate is included alongside position, auto flag and measurement interval.
        /// </summary>
        private static Type[] _superiors = new Type[] { 
            typeof(XScaleRefPosIqRefTimeDepInfo),
            typeof(XScaleAutoIqRefTimeDepInfo),
            typeof(MeasIntervalDepInfo),
            typeof(SymbolRateDepInfo)
        };

        /// <param name="xRefValue">XScaleRefValue</param>
        /// <param name="xScaleRefPos">XScaleRefPos</param>
        /// <param name="xAutoScale">XScaleAuto</param>
        /// <param name="xScaleTimeUnit">XScaleTimeUnit</param>
        public XScaleRefValueIqRefTimeDepInfo(IDataDictionary data, string xRefValue,
            string xScaleRefPos, string xAutoScale, string xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            // Kept as a live parameter, so a unit change is seen on the next Adjust without
            // rebuilding the resolver.
            _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
        }

        #endregion

        #region Dependency Resolver
        IDoubleParameter _xScaleRefValue;
        IEnumParameter _xScaleRefPos;
        IBooleanParameter _xAutoScaling;
        IEnumParameter _xScaleTimeUnit;
        IEnumParameterArray _winTraceData;
        IEnumParameterArray _winTraceFormat;
        IDoubleParameterArray _xRefValues;


        public override void FirstChange()
        {
            base.FirstChange();

            // Windows qualify for IQ reference time in Real or Imag format. Six entries of each
            // array are indexed.
            for(int i=0;  i < 6;  i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;
                    }                    
                }
            }
        }


        public override void Adjust()
        {
            //set xscaleRef value if autoscale is on
            if (_xAutoScaling.Value)
            {
                double maxValue, minValue, midValue;
                XScaleTimeUnit timeUnit;
                // Only the Symbol trace unit maps to symbol scaling; every other unit value falls
                // back to seconds.
                timeUnit = (_xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol)) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Second;
                XScaleUtil.GetMaxMinMidValues(_data, timeUnit, out minValue, out maxValue, out midValue);
                double value = 0;
                // Center gives the midpoint, Right the minimum, and Left or anything else the
                // maximum. For example, min 0, max 20 and mid 10 give 10, 0 and 20.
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
                // Replaces the shared value only while auto is on; the Auto resolver clears auto
                // when this resolver instigates a change.
                _xScaleRefValue.Value = value;
            }


            //copy xscaleRef value to the matching window traces
            for (int i = 0; i < 6; i++)
            {
                // Copies on every Adjust, so windows follow both computed and hand-set reference
                // values.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;
                    }
                }
            }
        }


        #endregion
    }
}
