/*
 * Keeps the error-vector-versus-time X axis settings (reference value, width, reference position,
 * auto scale and time unit) in step with per-window arrays for six result windows. Each class
 * wraps one scalar parameter taken from the data dictionary. FirstChange copies that scalar into
 * every window index whose WindowResultSelection is ErrorVectorTime. The reference-value and width
 * Adjust overrides first recompute the scalar when auto scaling is on. Those two classes list the
 * auto-scale class among their superiors and it lists them back; its Adjust turns auto scaling off
 * when either of them instigated the change.
 */
using System;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Drives the X reference value. With auto scaling on, it is taken from the range XScaleUtil
    /// reports for the current unit and placed according to the reference position.
    /// </summary>
    public class XScaleRefValueEvmTimeDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        private IEnumParameter _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _xRefValues;
        /// <summary>
        /// Passed to the base constructor as the superior types of this dependency: reference
        /// position, auto scale, measurement interval and symbol rate.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleRefPosEvmTimeDepInfo), typeof(XScaleAutoEvmTimeDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };

        /// <summary>
        /// The keys for the scalar settings come in as arguments, but the per-window arrays are
        /// always looked up under the fixed keys WindowResultSelection and XRefValue.
        /// </summary>
        public XScaleRefValueEvmTimeDepInfo(IDataDictionary data,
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
            // Walks a fixed six windows, so both arrays must hold at least six entries. Windows
            // showing any other result keep their own value.
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.ErrorVectorTime)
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

            // The value is recomputed only when auto scaling is on. Otherwise the value already in
            // the parameter stays and is only propagated below.
            if (((IParameter<Boolean>)_xAutoScaling).Value)
            {
                XScaleTimeUnit xScaleTimeUnit = XScaleTimeUnit.Time;
                // Any unit other than Symbol falls back to Time.
                if (((IDataObject)_xScaleTimeUnit).Value.Equals(TraceTimeUnit.Symbol))
                    xScaleTimeUnit = XScaleTimeUnit.Symbol;
                // The first out value lands in xMinValue, the second in xMaxValue and the third in
                // xMidVal; the switch below picks among them.
                XScaleUtil.GetMaxMinMidValues(_data, xScaleTimeUnit, out xMinValue, out xMaxValue, out xMidVal);
                
                double xMinMaxVal = 0;
                // Center takes the third out value, Right the first, and Left or any unrecognized
                // position the second. With outputs 0, 100 and 50, Right gives 0, Left 100 and
                // Center 50.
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
                // This block is not an else branch, so it runs on every Adjust. The windows
                // receive the reference value whether it was just recomputed or set by hand.
                for (Int32 i = 0; i < 6; i++)
                {
                    if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                    == TraceDataType.ErrorVectorTime)
                    {
                        ((IParameter<Double>)_xRefValues[i]).Value =
                              ((IParameter<Double>)_xScaleRefValue).Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drives the X scale width. With auto scaling on it becomes the span of the range for the
    /// current unit, and it is then copied into XWidth for each ErrorVectorTime window.
    /// </summary>
    public class XScaleWidthEvmTimeDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private IEnumParameter _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _xWidthValues;
        /// <summary>
        /// Reference position is not among these superiors, unlike for the reference value.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleAutoEvmTimeDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };

        public XScaleWidthEvmTimeDepInfo(IDataDictionary data,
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
                     == TraceDataType.ErrorVectorTime)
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

                // Here the first out value goes into xMaxValue and the second into xMinValue, so
                // the width is the first out value minus the second.
                XScaleUtil.GetMaxMinMidValues(_data, xScaleTimeUnit, out xMaxValue, out xMinValue, out xMidVal);
                ((IParameter<Double>)_xScaleWidth).Value = xMaxValue - xMinValue;
            }
            {
                // Runs unconditionally, as in the reference-value class, so a width set by hand
                // also reaches the windows.
                for (Int32 i = 0; i < 6; i++)
                {
                    if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                    == TraceDataType.ErrorVectorTime)
                    {
                        ((IParameter<Double>)_xWidthValues[i]).Value = ((IParameter<Double>)_xScaleWidth).Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reference position has no Adjust of its own and only copies the chosen position into XRefPos
    /// for ErrorVectorTime windows. It uses the single-argument base constructor, so no superiors
    /// are given.
    /// </summary>
    public class XScaleRefPosEvmTimeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _xRefPosValues;

        public XScaleRefPosEvmTimeDepInfo(IDataDictionary data, String xRefPos)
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
                     == TraceDataType.ErrorVectorTime)
                {
                    ((IDataObject)_xRefPosValues[i]).Value = ((IDataObject)_xRefPos).Value;
                }
            }
        }

    }

    /// <summary>
    /// Owns the auto-scale flag. Width and reference value are named as its superiors, while each
    /// of them names this class, so the two sides reference each other.
    /// </summary>
    public class XScaleAutoEvmTimeDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = { typeof(XScaleWidthEvmTimeDepInfo), 
                                             typeof(XScaleRefValueEvmTimeDepInfo) };
        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoEvmTimeDepInfo(IDataDictionary data,
                                     String xAutoScale, String xScaleRef, String xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");

        }

        /// <summary>
        /// Copies the flag into XScaleAuto for each ErrorVectorTime window among the six.
        /// </summary>
        override public void FirstChange()
        {
            base.FirstChange();
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.ErrorVectorTime)
                {
                    ((IParameter<Boolean>)_xScaleAutoValues[i]).Value =
                        ((IParameter<Boolean>)_xAutoScale).Value;
                }
            }

        }
        
        public override void Adjust()
        {
            base.Adjust(); //Call the base method since the dependency dependency is being overridden...

            // Without an instigator the cause of the change cannot be told, so the flag is left as
            // it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // The match is by plain type Name, without namespace.
            String instigatorDep = _dependencyResolver.Instigator.Name;

            //When XScaleRefValue or xWidth are manually set, we disable the XAutoScale dependency.
            if (instigatorDep == typeof(XScaleRefValueEvmTimeDepInfo).Name ||
                instigatorDep == typeof(XScaleWidthEvmTimeDepInfo).Name)
            {
                ((IParameter<Boolean>)_xAutoScale).Value = false;
            }
        }

    }

    /// <summary>
    /// Keeps the time unit. On a change, it has XScaleUtil rework the reference value and width
    /// using the symbol rate before the unit is pushed to the windows.
    /// </summary>
    public class XScaleUnitEvmTimeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xTimeUnit;
        private IDoubleParameter _xScaleRef;
        private IDoubleParameter _xScaleWidth;
        private IFrequencyParameter _symRate;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _xTimeUnitValues;

        public XScaleUnitEvmTimeDepInfo(IDataDictionary data,
                                       String xTimeUnit, String xRef, String xWidth)
            : base(data.SafeGet<IEnumParameter>(xTimeUnit))
        {
            _xTimeUnit = data.SafeGet<IEnumParameter>(xTimeUnit);

            _xScaleRef = data.SafeGet<IDoubleParameter>(xRef);
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xWidth);

            // Looked up under a fixed key and passed to XScaleUtil together with the reference
            // value and width parameters.
            _symRate = data.SafeGet<IFrequencyParameter>("SymbolRate");

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xTimeUnitValues = data.SafeGet<IEnumParameterArray>("XTraceTimeUnit");

        }

        public override void FirstChange()
        {
            base.FirstChange();

            //When the xScaleTime unit changes, we need to update the xRef value and xWidth value accordingly!
            XScaleUtil.UpdateXScaleRefAndWidth(_symRate, _xScaleRef, _xScaleWidth, _xTimeUnit);

            // Only the unit itself is copied into XTraceTimeUnit here, and only for
            // ErrorVectorTime windows.
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.ErrorVectorTime)
                {
                    ((IDataObject)_xTimeUnitValues[i]).Value = ((IDataObject)_xTimeUnit).Value;
                }
            }

        }


    }
}
