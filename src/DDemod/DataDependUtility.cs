/*
 * Keeps the X-axis scale settings in step with six per-window parameter arrays. Each class wraps
 * one scalar parameter fetched from the data dictionary: an auto-scale flag, a reference value, a
 * width, a reference position or a time unit. On FirstChange it copies that parameter into the
 * same index of an array such as XScaleAuto, XRefValue, XWidth, XRefPos or XTraceTimeUnit, but
 * only for windows whose WindowResultSelection and WindowResultFormat match the class. The
 * reference-value and width classes recompute their value in Adjust from XScaleUtil's max, min and
 * mid while auto scaling is on. The auto-scale classes turn auto off when the reference-value or
 * width class of their own family started the change.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.DDemod
{
    // constellation
    public class XScaleAutoIqMeasConstlnDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same parameter the base constructor receives, fetched again with the same key so this
        /// class can read and write it directly.
        /// </summary>
        private IBooleanParameter _xAutoScale;
        /// <summary>
        /// Entry i of this array and entry i of _winTraceFormat describe the same window, and the
        /// target array is written at that same i.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _xScaleAutoValues;
               
        /// <summary>
        /// The base constructor receives the static _superiors field. C# initializes static fields
        /// before any instance is built, so the array is ready even though it is declared at the
        /// bottom of the class.
        /// </summary>
        public XScaleAutoIqMeasConstlnDepInfo(IDataDictionary data, string xAutoScale, string xScaleRef, string xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }

        /// <summary>
        /// base.FirstChange runs before the copy. Windows with another result or format keep their
        /// own XScaleAuto entry untouched. Indexes 0 through 5 are read, so all three arrays need
        /// at least six entries or indexing fails.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {                
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    // The IQ and Const views of IqMeasTime data both take this one flag. A window
                    // set to IqMeasTime in Real or Imag format is handled by
                    // XScaleAutoIqMeasTimeDepInfo instead.
                    if(((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const))
                    {
                        _xScaleAutoValues[i].Value = _xAutoScale.Value;                   
                    }                                
                }
            }
        }

        /// <summary>
        /// Runs base.Adjust first, then looks at which dependency object started the current pass.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // A null instigator means no other dependency object started this pass, so the method
            // returns and leaves the flag as it is.
            string instigName = (_dependencyResolver.Instigator==null) ? null : _dependencyResolver.Instigator.Name;
            if (instigName == null)
                return;

            // Matching uses Type.Name, the short name without namespace. Any other instigator,
            // including symbol-rate or interval changes, leaves auto scaling on.
            if ((instigName == typeof(XScaleRefValueIqMeasConstlnDepInfo).Name) ||
                (instigName == typeof(XScaleWidthIqMeasConstlnDepInfo).Name))
            {
                // With auto off, the reference-value and width classes skip their automatic
                // recomputation in Adjust, so a value the user typed is not overwritten.
                _xAutoScale.Value = false;
            }
        }

        /// <summary>
        /// The same two types are tested as instigators in Adjust. Listing them here ties this
        /// object to changes in reference value and width.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleWidthIqMeasConstlnDepInfo), typeof(XScaleRefValueIqMeasConstlnDepInfo) };

    }

    // reference constellation
    public class XScaleAutoIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _xScaleAutoValues;

        /// <summary>
        /// xScaleRef and xScaleWidth are part of the signature. The link to those settings is made
        /// through _superiors.
        /// </summary>
        public XScaleAutoIqRefConstlnDepInfo(IDataDictionary data, string xAutoScale, string xScaleRef, string xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");

        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {              
                // Only IqRefTime windows shown as IQ or Const receive the flag. IqMeasTime windows
                // belong to the class above even when they use the same formats.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const))
                    {
                        _xScaleAutoValues[i].Value = _xAutoScale.Value;
                    }                                
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // The null check runs before the name comparison, so a pass with no instigator never
            // reaches the type-name tests.
            string instigName = (_dependencyResolver.Instigator == null) ? null : _dependencyResolver.Instigator.Name;
            if (instigName == null)
                return;

            // A manual reference value or width on the reference constellation ends auto scaling
            // there. The measured constellation's flag is not affected.
            if ((instigName == typeof(XScaleRefValueIqRefConstlnDepInfo).Name) ||
                (instigName == typeof(XScaleWidthIqRefConstlnDepInfo).Name))
            {
                _xAutoScale.Value = false;
            }
        }

        private static Type[] _superiors = { typeof(XScaleWidthIqRefConstlnDepInfo), typeof(XScaleRefValueIqRefConstlnDepInfo) };

    }

    /// <summary>
    /// Holds the X reference value for reference-constellation windows. While auto scaling is on,
    /// Adjust derives the value from XScaleUtil and the reference position; in either case it then
    /// copies the value into XRefValue.
    /// </summary>
    public class XScaleRefValueIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        /// <summary>
        /// The time unit is fixed when the object is constructed, unlike the measure-time variant,
        /// which reads it from a parameter on every Adjust.
        /// </summary>
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _xRefValues;

        public XScaleRefValueIqRefConstlnDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos, string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = xScaleTimeUnit;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");

        }

        /// <summary>
        /// Copies the current reference value into XRefValue only for IqRefTime windows in IQ or
        /// Const format. Other windows keep their own entries.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {                
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const))
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;            
                    }                                
                }
            }
        }

        /// <summary>
        /// Does not call base.Adjust. All of the work is the optional auto recomputation followed
        /// by the per-window copy.
        /// </summary>
        public override void Adjust()
        {
            // When auto is off, the current value is kept as set and only mirrored below.
            if (_xAutoScaling.Value)
            {
                double max, min, mid;               
                // XScaleUtil reads the span from _data in the unit fixed at construction and
                // returns max, min and mid through out parameters.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit, out max, out min, out mid);
                double xRefValue = 0.0;
                // Picks which end of the span the reference sits at. For example, with min 0 and
                // max 100, Right gives 100 and Left gives 0. Center gives whatever mid
                // GetMaxMinMidValues returned.
                switch ((XRefPosition)_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        xRefValue = mid;
                        break;
                    case XRefPosition.Right:
                        xRefValue = max;
                        break;
                    // Left and any position value not listed both fall through to min, so an
                    // unexpected enum value still yields a usable reference.
                    case XRefPosition.Left:
                    default:
                        xRefValue = min;
                        break;
                }
                // Writing the parameter happens before the loop, so the windows receive the
                // freshly computed value rather than the old one.
                _xScaleRefValue.Value = xRefValue;
            }

            // This copy runs whether or not auto is on, so a manually entered reference value also
            // reaches the matching windows.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const))
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Position, auto flag, measurement interval and symbol rate are listed. These are the
        /// inputs that can change the computed reference value.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleRefPosIqRefConstlnDepInfo), typeof(XScaleAutoIqRefConstlnDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };
    }

    /// <summary>
    /// Holds the X width for reference-constellation windows. With auto scaling on, the width is
    /// recomputed as the full span from XScaleUtil and then copied into XWidth.
    /// </summary>
    public class XScaleWidthIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _xWidthValues;

        public XScaleWidthIqRefConstlnDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = xScaleTimeUnit;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");

        }

        /// <summary>
        /// Copies the current width into XWidth for IqRefTime windows in IQ or Const format only.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {                
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const))
                    {
                        _xWidthValues[i].Value = _xScaleWidth.Value;             
                    }                                
                }
            }
        }

        /// <summary>
        /// Follows the same order as the reference-value class: recompute if auto is on, then
        /// mirror to the windows.
        /// </summary>
        public override void Adjust()
        {
            if (_xAutoScaling.Value)
            {
                double max, min, mid;
                // The width ignores mid. It depends only on the two extremes of the span returned
                // here.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit, out max, out min, out mid);
                // The width is the whole span. For example, max 10 and min 2 give a width of 8. If
                // max equals min, the width becomes zero.
                _xScaleWidth.Value = (max - min);
            }

            // Runs even with auto off, so a width the user typed is still copied to every matching
            // window.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const))
                    {
                        _xWidthValues[i].Value = _xScaleWidth.Value;
                    }
                }
            }
        }

        /// <summary>
        /// The reference position is not listed, because it affects where the reference sits but
        /// not the span width.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleAutoIqRefConstlnDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };
    }

    /// <summary>
    /// Holds the reference position for reference-constellation windows. It only copies values; it
    /// has no Adjust override, and its base is built from the parameter alone, without the
    /// dictionary or a superiors list.
    /// </summary>
    public class XScaleRefPosIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _xRefPosValues;

        public XScaleRefPosIqRefConstlnDepInfo(IDataDictionary data, string xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos))
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");                  
        }

        /// <summary>
        /// Copies the position enum into XRefPos for IqRefTime windows in IQ or Const format. The
        /// reference-value class reads the scalar position during its own Adjust.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {              
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const))
                    {
                        _xRefPosValues[i].Value = _xRefPos.Value;              
                    }                                
                }
            }
        }
    }

    // measure time
    public class XScaleAutoIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoIqMeasTimeDepInfo(IDataDictionary data, string xAutoScale, string xScaleRef, string xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {                
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    // The same IqMeasTime result shown as Real or Imag is handled here, while IQ
                    // or Const views of it belong to the constellation class.
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag))
                    {
                        _xScaleAutoValues[i].Value = _xAutoScale.Value;
                    }                                
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // Same instigator test as the constellation classes. A null instigator returns early
            // and leaves the flag unchanged.
            string instigName = (_dependencyResolver.Instigator == null) ? null : _dependencyResolver.Instigator.Name;
            if (instigName == null)
                return;

            // Only the two measure-time classes named here switch auto off. The constellation
            // classes of the same names do not affect this flag.
            if ((instigName == typeof(XScaleRefValueIqMeasTimeDepInfo).Name) ||
                (instigName == typeof(XScaleWidthIqMeasTimeDepInfo).Name))
            {
                _xAutoScale.Value = false;
            }
        }

        private static Type[] _superiors = { typeof(XScaleWidthIqMeasTimeDepInfo), typeof(XScaleRefValueIqMeasTimeDepInfo) };
    }

    /// <summary>
    /// Reference value for measure-time windows. Unlike the constellation version, it holds the
    /// time unit as a parameter and resolves it on every Adjust.
    /// </summary>
    public class XScaleRefValueIqMeasTimeDepInfo: DataObjDepInfo
    {
        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        /// <summary>
        /// An enum parameter rather than a fixed XScaleTimeUnit, so a change of unit after
        /// construction is picked up the next time Adjust runs.
        /// </summary>
        private IEnumParameter _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _xRefValues;

        public XScaleRefValueIqMeasTimeDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos, string xAutoScale, string xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");

        }

        /// <summary>
        /// Copies the reference value into XRefValue for IqMeasTime windows in Real or Imag format.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag))
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;             
                    }                                
                }
            }
        }

        public override void Adjust()
        {
            if (_xAutoScaling.Value)
            {
                double max, min, mid;
                // Symbol maps to XScaleTimeUnit.Symbol. Every other TraceTimeUnit value is treated
                // as Time.
                XScaleTimeUnit xScaleTimeUnit = _xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Time;
                XScaleUtil.GetMaxMinMidValues(_data, xScaleTimeUnit, out max, out min, out mid);
                double xRefValue = 0.0;
                // Same choice as the constellation version: Center gives mid, Right gives max, and
                // Left or any other value gives min.
                switch ((XRefPosition)_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        xRefValue = mid;
                        break;
                    case XRefPosition.Right:
                        xRefValue = max;
                        break;
                    case XRefPosition.Left:
                    default:
                        xRefValue = min;
                        break;
                }
                _xScaleRefValue.Value = xRefValue;
            }

            // The value is copied to the windows even when auto is off, so a manual reference
            // value is not lost.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag))
                    {
                        _xRefValues[i].Value = _xScaleRefValue.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Position, auto flag, measurement interval and symbol rate are the inputs that can change
        /// the auto-computed reference.
        /// </summary>
        private static Type[] _superiors = { typeof(XScaleRefPosIqMeasTimeDepInfo), typeof(XScaleAutoIqMeasTimeDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };
    }

    /// <summary>
    /// Width for measure-time windows. With auto on it is recomputed as max minus min, in the unit
    /// read from the time-unit parameter.
    /// </summary>
    public class XScaleWidthIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private IEnumParameter _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _xWidthValues;

        public XScaleWidthIqMeasTimeDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, string xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = data.SafeGet<IEnumParameter>(xScaleTimeUnit);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");

        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {                
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag))
                    {
                        _xWidthValues[i].Value = _xScaleWidth.Value;                
                    }                                
                }
            }
        }

        public override void Adjust()
        {
            if (_xAutoScaling.Value)
            {
                double max, min, mid;
                // Same unit mapping as the reference-value class, so both compute their span in
                // the same unit.
                XScaleTimeUnit xScaleTimeUnit = _xScaleTimeUnit.Value.Equals(TraceTimeUnit.Symbol) ? XScaleTimeUnit.Symbol : XScaleTimeUnit.Time;
                XScaleUtil.GetMaxMinMidValues(_data, xScaleTimeUnit, out max, out min, out mid);
                // For example, a span from 0 to 64 in Symbol units gives a width of 64.
                _xScaleWidth.Value = (max - min);
            }

            // Runs regardless of the auto flag, keeping XWidth in step with the scalar width.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag))
                    {
                        _xWidthValues[i].Value = _xScaleWidth.Value;
                    }
                }
            }
        }

        private static Type[] _superiors = { typeof(XScaleAutoIqMeasTimeDepInfo), typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };
    }

    /// <summary>
    /// Copies the measure-time reference position into XRefPos for IqMeasTime windows in Real or
    /// Imag format. It has no Adjust override.
    /// </summary>
    public class XScaleRefPosIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _xRefPosValues;

        public XScaleRefPosIqMeasTimeDepInfo(IDataDictionary data, string xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos))
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");                  
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {                
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag))
                    {
                        _xRefPosValues[i].Value = _xRefPos.Value;             
                    }                                
                }
            }
        }
    }

    /// <summary>
    /// Time unit for measure-time windows. A unit change first lets XScaleUtil update the reference
    /// and width from the symbol rate, then copies the unit into XTraceTimeUnit.
    /// </summary>
    public class XScaleUnitIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _xTimeUnit;
        private IDoubleParameter _xScaleRef;
        private IDoubleParameter _xScaleWidth;
        /// <summary>
        /// The symbol rate is read from the fixed key SymbolRate and is passed to XScaleUtil so the
        /// reference and width can be updated when the unit changes.
        /// </summary>
        private IFrequencyParameter _symRate;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _xTimeUnitValues;

        public XScaleUnitIqMeasTimeDepInfo(IDataDictionary data, string xTimeUnit, string xRef, string xWidth)
            : base(data.SafeGet<IEnumParameter>(xTimeUnit))
        {
            _xTimeUnit = data.SafeGet<IEnumParameter>(xTimeUnit);
            _xScaleRef = data.SafeGet<IDoubleParameter>(xRef);
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xWidth);
            _symRate = data.SafeGet<IFrequencyParameter>("SymbolRate");
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xTimeUnitValues = data.SafeGet<IEnumParameterArray>("XTraceTimeUnit");
        }

        public override void FirstChange()
        {
            // base.FirstChange runs before the reference and width are updated and the unit is
            // mirrored.
            base.FirstChange();

            // The scalar reference and width are updated before any window sees the new unit. This
            // step is not limited to the matching windows.
            XScaleUtil.UpdateXScaleRefAndWidth(_symRate, _xScaleRef, _xScaleWidth, _xTimeUnit);
            // Only IqMeasTime windows in Real or Imag format receive the new unit. Other windows
            // keep their own XTraceTimeUnit entry.
            for (int i = 0; i < 6; i++)
            {                
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if (((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real) || ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag))
                    {
                        _xTimeUnitValues[i].Value = _xTimeUnit.Value;
                    }
                }
            }
        }
    }
}
