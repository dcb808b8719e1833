/*
 * Keeps the X axis settings of the IQ magnitude error trace in step with six per-window arrays:
 * reference value, width, reference position and auto scale. Each class copies its scalar into
 * every window whose WindowResultSelection is IqMagError. The reference-value and width Adjust
 * overrides first recompute the scalar from XScaleUtil's range when auto scaling is on. The
 * auto-scale class and those two classes name each other as superiors, and its Adjust clears auto
 * scaling when either of them instigated the change. No time-unit class for this trace is defined
 * among these classes.
 */
using System;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Drives the X reference value for IqMagError windows. It is computed from the reported range
    /// when auto scaling is on, and otherwise only propagated.
    /// </summary>
    public class XScaleRefValueMagErrDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        private IEnumParameter _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _xRefValues;
        /// <summary>
        /// Reference position, auto scale, measurement interval and symbol rate are handed to the
        /// base constructor as superior types.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleRefPosMagErrDepInfo), typeof(XScaleAutoMagErrDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };

        /// <summary>
        /// The arrays WindowResultSelection and XRefValue come from fixed keys, whatever keys are
        /// passed in.
        /// </summary>
        public XScaleRefValueMagErrDepInfo(IDataDictionary data,
                                String xRefValue, String xScaleRefPos, String xAutoScale, String xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
        }
        override public void FirstChange()
        {
            base.FirstChange();
            // Fixed count of six windows; each array needs at least six entries.
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.IqMagError)
                {
                    ((IParameter<Double>)_xRefValues[i]).Value = 
                                 ((IParameter<Double>)_xScaleRefValue).Value;
                }
            }
        }
        public override void Adjust()
        {
            double xMaxValue;
            double xMinValue;   
            double xMidVal;

            // When auto scaling is off, the reference value is left as set and only copied below.
            if (((IParameter<Boolean>)_xAutoScaling).Value)
            {
                XScaleTimeUnit xScaleTimeUnit = XScaleTimeUnit.Time;
                // Anything but Symbol is treated as Time.
                if (((IDataObject)_xScaleTimeUnit).Value.Equals(TraceTimeUnit.Symbol))
                    xScaleTimeUnit = XScaleTimeUnit.Symbol;
                // Out values are stored as min, max and mid in that order before the position
                // switch picks one.
                XScaleUtil.GetMaxMinMidValues(_data, xScaleTimeUnit, out xMinValue, out xMaxValue, out xMidVal);
                
                double xMinMaxVal = 0;
                // Center uses the third out value, Right the first, and Left or any other value
                // the second. With outputs 2, 8 and 5, Right yields 2, Center 5 and Left 8.
                switch ((XRefPosition)((IDataObject)_xScaleRefPos).Value)
                {
                    case XRefPosition.Center:
                        xMinMaxVal = xMidVal;
                        break;
                    case XRefPosition.Right:
                        xMinMaxVal = xMinValue;
                        break;
                    case XRefPosition.Left:
                    default:
                        xMinMaxVal = xMaxValue;
                        break;
                }
                ((IParameter<double>)_xScaleRefValue).Value = xMinMaxVal;
            }
            {
                // A bare block, not an else, so the copy to the windows happens on every Adjust.
                for (Int32 i = 0; i < 6; i++)
                {
                    if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                    == TraceDataType.IqMagError)
                    {
                        ((IParameter<Double>)_xRefValues[i]).Value =
                              ((IParameter<Double>)_xScaleRefValue).Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drives the X scale width for IqMagError windows, setting it from the reported range when
    /// auto scaling is on.
    /// </summary>
    public class XScaleWidthMagErrDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private IEnumParameter _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _xWidthValues;
        /// <summary>
        /// Auto scale, measurement interval and symbol rate are the superiors; reference position
        /// is not.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleAutoMagErrDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };

        public XScaleWidthMagErrDepInfo(IDataDictionary data,
                                      String xScaleWidth, String xAutoScale, String xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
        
        }
        override public void FirstChange()
        {
            base.FirstChange();
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.IqMagError)
                {
                    
                    ((IParameter<Double>)_xWidthValues[i]).Value = ((IParameter<Double>)_xScaleWidth).Value;
                }
            }
        }

        public override void Adjust()
        {
            Double xMaxValue;
            Double xMinValue;
            Double xMidVal;
            
            if (((IParameter<Boolean>)_xAutoScaling).Value)
            {
                XScaleTimeUnit xScaleTimeUnit = XScaleTimeUnit.Time;
                if (((IDataObject)_xScaleTimeUnit).Value.Equals(TraceTimeUnit.Symbol))
                    xScaleTimeUnit = XScaleTimeUnit.Symbol;

                // The first out value is stored in xMaxValue and the second in xMinValue, so the
                // width equals the first minus the second.
                XScaleUtil.GetMaxMinMidValues(_data, xScaleTimeUnit, out xMaxValue, out xMinValue, out xMidVal);
                ((IParameter<Double>)_xScaleWidth).Value = xMaxValue - xMinValue;
            }
            {
                // Runs whether or not auto scaling recomputed the width.
                for (Int32 i = 0; i < 6; i++)
                {
                    if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                    == TraceDataType.IqMagError)
                    {
                        ((IParameter<Double>)_xWidthValues[i]).Value = ((IParameter<Double>)_xScaleWidth).Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies the reference position into XRefPos for IqMagError windows only. It has no Adjust
    /// override and no superiors.
    /// </summary>
    public class XScaleRefPosMagErrDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _xRefPosValues;

        public XScaleRefPosMagErrDepInfo(IDataDictionary data, String xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos))
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        
        }

        override public void FirstChange()
        {
            base.FirstChange();
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.IqMagError)
                {
                    ((IDataObject)_xRefPosValues[i]).Value = ((IDataObject)_xRefPos).Value;
                }
            }
        }

    }

    /// <summary>
    /// Holds the auto-scale flag for this trace and lists the width and reference-value classes as
    /// superiors.
    /// </summary>
    public class XScaleAutoMagErrDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = { typeof(XScaleWidthMagErrDepInfo), 
                                             typeof(XScaleRefValueMagErrDepInfo) };
        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoMagErrDepInfo(IDataDictionary data,
                                     String xAutoScale, String xScaleRef, String xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");

        }

        /// <summary>
        /// Pushes the flag into XScaleAuto for every IqMagError window among the six.
        /// </summary>
        override public void FirstChange()
        {
            base.FirstChange();
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.IqMagError)
                {
                    ((IParameter<Boolean>)_xScaleAutoValues[i]).Value =
                        ((IParameter<Boolean>)_xAutoScale).Value;
                }
            }

        }
        
        public override void Adjust()
        {
            base.Adjust(); //Call the base method since the dependency dependency is being overridden...

            // With no instigator known, the flag is not touched.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Compared against the plain type names of the two classes below.
            String instigatorDep = _dependencyResolver.Instigator.Name;

            //When XScaleRefValue or xWidth are manually set, we disable the XAutoScale dependency.
            if (instigatorDep == typeof(XScaleRefValueMagErrDepInfo).Name ||
                instigatorDep == typeof(XScaleWidthMagErrDepInfo).Name)
            {
                ((IParameter<Boolean>)_xAutoScale).Value = false;
            }
        }

    }
}
