/*
 * Keeps the X scale width, reference position and auto-scale settings for eye-diagram windows in
 * step with per-window arrays. A window counts only when its WindowResultSelection is IqRefTime
 * and its WindowResultFormat is EyeI or EyeQ. Each class copies its scalar into XWidth, XRefPos or
 * XScaleAuto for every such window among the six. The width class recomputes itself from
 * XScaleUtil when auto scaling is on, using a time unit fixed at construction. The auto-scale
 * class turns auto scaling off when the width or reference-value dependency instigated the change.
 */
using System;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Drives the X scale width for eye-diagram windows. With auto scaling on, it is set from the
    /// reported range before being copied to the matching windows.
    /// </summary>
    public class XScaleWidthIqRefEyeDiagramDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only auto scale and measurement interval are superiors here; symbol rate is not.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleAutoIqRefEyeDiagramDepInfo), typeof(MeasIntervalDepInfo) };
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        /// <summary>
        /// A fixed unit given to the constructor, not a parameter read at Adjust time, so the unit
        /// does not follow any later setting change.
        /// </summary>
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _xWidthValues;

        public XScaleWidthIqRefEyeDiagramDepInfo(IDataDictionary data,
                                      String xScaleWidth, String xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = xScaleTimeUnit;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            // Format array that, together with the result selection, decides which windows count
            // as eye diagrams.
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");

        }

        override public void FirstChange()
        {
            base.FirstChange();

            // Six windows are checked; both the selection and format arrays are indexed up to
            // five.
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.IqRefTime)
                {
                    // IqRefTime windows in any other format keep their own width.
                    if ((TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeI ||
                        (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeQ)
                    {
                        ((IParameter<Double>)_xWidthValues[i]).Value = ((IParameter<Double>)_xScaleWidth).Value;
                    }

                }
            }

        }

        public override void Adjust()
        {
            Double xMaxValue;
            Double xMinValue;
            Double xMidVal;

            // Without auto scaling the width stays as set and is only propagated.
            if (((IParameter<Boolean>)_xAutoScaling).Value)
            {
                // The first out value goes to xMaxValue and the second to xMinValue, so the width
                // is first minus second.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit,
                                                         out xMaxValue, out xMinValue, out xMidVal);
                ((IParameter<Double>)_xScaleWidth).Value = xMaxValue - xMinValue;
            }
            {
                // Runs on every Adjust regardless of the auto-scale state.
                for (Int32 i = 0; i < 6; i++)
                {
                    if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                    == TraceDataType.IqRefTime)
                    {
                        if ((TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeI ||
                                   (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeQ)
                        {
                            ((IParameter<Double>)_xWidthValues[i]).Value = ((IParameter<Double>)_xScaleWidth).Value;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Copies the reference position into XRefPos for IqRefTime windows in EyeI or EyeQ format. It
    /// has no Adjust override and no superiors.
    /// </summary>
    public class XScaleRefPosIqRefEyeDiagramDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _xRefPosValues;

        public XScaleRefPosIqRefEyeDiagramDepInfo(IDataDictionary data, String xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos))
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");

        }

        override public void FirstChange()
        {
            base.FirstChange();
            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeI ||
                        (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeQ)
                    {
                        ((IDataObject)_xRefPosValues[i]).Value = ((IDataObject)_xRefPos).Value;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Owns the auto-scale flag for eye-diagram windows and lists the width and reference-value
    /// classes as superiors.
    /// </summary>
    public class XScaleAutoIqRefEyeDiagramDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = { typeof(XScaleWidthIqRefEyeDiagramDepInfo),
                                             typeof(XScaleRefValueIqRefEyeDiagramDepInfo) };
        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoIqRefEyeDiagramDepInfo(IDataDictionary data,
                                     String xAutoScale, String xScaleRef, String xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");

        }

        /// <summary>
        /// Writes the flag into XScaleAuto only for IqRefTime windows in EyeI or EyeQ format.
        /// </summary>
        override public void FirstChange()
        {
            base.FirstChange();

            for (Int32 i = 0; i < 6; i++)
            {
                if ((TraceDataType)((IDataObject)_winTraceData[i]).Value
                     == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeI ||
                        (TraceFormatType)((IDataObject)_winTraceFormat[i]).Value == TraceFormatType.EyeQ)
                    {
                        ((IParameter<Boolean>)_xScaleAutoValues[i]).Value =
                            ((IParameter<Boolean>)_xAutoScale).Value;
                    }
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust(); //Call the base method since the dependency dependency is being overridden...

            // No instigator means the cause is unknown, so the flag is kept.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String instigatorDep = _dependencyResolver.Instigator.Name;

            // A change instigated by either reference value or width turns auto scaling off,
            // matched by plain type name.
            if (instigatorDep == typeof(XScaleRefValueIqRefEyeDiagramDepInfo).Name ||
                instigatorDep == typeof(XScaleWidthIqRefEyeDiagramDepInfo).Name)
            {
                ((IParameter<Boolean>)_xAutoScale).Value = false;
            }
        }

    }
}
