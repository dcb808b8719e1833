/*
 * Keeps the x-axis scale settings (reference value, width, reference position and auto flag) in
 * step with the six per-window setting arrays, once each for Search Time traces, Time traces, and
 * IQ-measurement windows shown in IQ or constellation format. Each class wraps one scalar
 * parameter taken from the data dictionary by key, and most pass the base class a list of other
 * dependency classes they are linked to. FirstChange copies the scalar into every window slot
 * whose result selection (and, for the IQ classes, result format) matches. Adjust, where present,
 * first recomputes the value from XScaleUtil when auto scaling is on and then makes the same copy.
 * The auto classes clear the auto flag when the reference value or width class started the change.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;



namespace BriroDor.Measurements.DDemod {
    #region Search Time
    /// <summary>
    /// Trace Length dependency.
    /// </summary>
    public class SearchTimeTraceLengthDepInfo : DataObjDepInfo {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceLength"></param>
        public SearchTimeTraceLengthDepInfo(IDataDictionary data, string traceLength)
            : base( data.SafeGet<ITimeParameter>(traceLength)) {
        }
    }

    
    /// <summary>
    /// Trace Offset dependency.
    /// </summary>
    public class SearchTimeTraceOffsetDepInfo : DataObjDepInfo {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceOffset"></param>
        public SearchTimeTraceOffsetDepInfo(IDataDictionary data, string traceOffset )
            : base( data.SafeGet<ITimeParameter>(traceOffset)) {
        }
    }


    /// <summary>
    /// Reference value at the Reference position for the X axis.
    /// </summary>
    public class XScaleRefValueSearchTimeDepInfo : DataObjDepInfo {

        /// <summary>
        /// Scalar reference value this object owns; Adjust overwrites it when auto scaling is on,
        /// and both FirstChange and Adjust copy it into the matching window slots.
        /// </summary>
        private IDoubleParameter _xScaleRefValue;
        /// <summary>
        /// Chooses which of the max, min or mid values from XScaleUtil becomes the reference value.
        /// </summary>
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        /// <summary>
        /// Passed unchanged to XScaleUtil so the computed limits come back in this unit.
        /// </summary>
        private XScaleTimeUnit _xScaleTimeUnit;
        /// <summary>
        /// Per-window result selection; slots 0 to 5 are read to decide which windows receive the
        /// scalar value.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window reference values; only slots whose window shows Search Time data are written,
        /// all others keep their values.
        /// </summary>
        private IDoubleParameterArray _xRefValues;

        /// <summary>
        /// The same key is fetched twice, once for the base class and once for the typed field used
        /// below; _superiors is static, so it is already initialized when this base call runs.
        /// </summary>
        public XScaleRefValueSearchTimeDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos,
                string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors) {
                _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
                _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
                _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
                _xScaleTimeUnit = xScaleTimeUnit;
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Six window slots are visited; a window showing any other result type is skipped, so
            // one scalar can drive several Search Time windows at once.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime) {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }

        public override void Adjust() {
            // With no instigator, Adjust returns before auto scaling or copying, so neither the
            // scalar nor the window array changes.
            if (_dependencyResolver.Instigator == null) {
                return;
            }
            if (_xAutoScaling.Value == true) {
                double maxValue;
                double minValue;
                double midValue;
                // Fills all three limits for Search Time data; only the one picked by the
                // reference position below is used.
                XScaleUtil.GetMaxMinMidValues_SearchTime(_data, _xScaleTimeUnit, out maxValue, out minValue, out midValue);
                double scaleRefValue = 0;
                // Worked example: with max 10, min 0 and mid 5, Center gives 5 and Right gives 10,
                // while Left, or any position value not listed, gives 0.
                switch ((XRefPosition)_xScaleRefPos.Value) {
                    case XRefPosition.Center:
                        scaleRefValue = midValue;
                        break;
                    case XRefPosition.Right:
                        scaleRefValue = maxValue;
                        break;
                    case XRefPosition.Left:
                    default:
                        scaleRefValue = minValue;
                        break;
                }
                // Written back to the scalar parameter so the copy loop below spreads the computed
                // value, not the old one.
                _xScaleRefValue.Value = scaleRefValue;
            }
            
            // Runs whether or not auto scaling is on, so a value entered by hand still reaches
            // every Search Time window.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime) {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }

        /// <summary>
        /// Links this class to the position, auto, trace length and trace offset classes for Search
        /// Time.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(XScaleRefPosSearchTimeDepInfo), typeof(XScaleAutoSearchTimeDepInfo),typeof(SearchTimeTraceLengthDepInfo), typeof(SearchTimeTraceOffsetDepInfo) };
    }


    /// <summary>
    /// Width of x-axis.
    /// </summary>
    public class XScaleWidthSearchTimeDepInfo : DataObjDepInfo {

        /// <summary>
        /// Scalar x-axis width; replaced by the data span while auto scaling is on.
        /// </summary>
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private XScaleTimeUnit _xScaleTimeUnit;
        /// <summary>
        /// Per-window result selection, read for slots 0 to 5 only.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window widths; only Search Time slots are written.
        /// </summary>
        private IDoubleParameterArray _xWidthValues;

        public XScaleWidthSearchTimeDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, 
                XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth),data, _superiors) {
                _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
                _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
                _xScaleTimeUnit = xScaleTimeUnit;
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Copies the current width into each window whose result selection is Search Time.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime) {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }

        public override void Adjust() {
            // Unlike the reference value class, there is no instigator check here, so every Adjust
            // call recomputes the width while auto is on.
            if (_xAutoScaling.Value == true) {
                double maxValue;
                double minValue;
                double midValue;
                XScaleUtil.GetMaxMinMidValues_SearchTime(_data, _xScaleTimeUnit, out maxValue, out minValue, out midValue);
                // Width is the full span of the limits: max 2.5 and min 0.5 give 2.0; the mid
                // value is fetched but unused.
                _xScaleWidth.Value = maxValue - minValue;
            }
            
            // The copy runs even when auto is off, so a hand-set width still reaches each Search
            // Time window.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime) {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }

        /// <summary>
        /// Reference position is not listed, since the width does not depend on where the reference
        /// sits.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(XScaleAutoSearchTimeDepInfo), typeof(SearchTimeTraceLengthDepInfo), typeof(SearchTimeTraceOffsetDepInfo) };
    }


    /// <summary>
    /// Reference position for the X axis.
    /// </summary>
    public class XScaleRefPosSearchTimeDepInfo : DataObjDepInfo {

        /// <summary>
        /// Scalar reference position that is copied out to the windows; nothing in this class
        /// changes it.
        /// </summary>
        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window reference positions, written only for Search Time slots.
        /// </summary>
        private IEnumParameterArray _xRefPosValues;

        /// <summary>
        /// The base class gets only the parameter, with no dictionary or linked types, and this
        /// class adds no Adjust, so its only work is the copy in FirstChange.
        /// </summary>
        public XScaleRefPosSearchTimeDepInfo(IDataDictionary data, string xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos)) {
                _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Each of the six windows showing Search Time data takes the scalar position; other
            // windows keep theirs.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime) {
                    _xRefPosValues[i].Value = _xRefPos.Value;
                }
            }
        }
    }


    /// <summary>
    /// Determines if the reference value and width values are set to auto.
    /// </summary>
    public class XScaleAutoSearchTimeDepInfo : DataObjDepInfo {

        /// <summary>
        /// Scalar auto flag read by the reference value and width classes to decide whether they
        /// recompute.
        /// </summary>
        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window auto flags, written only for Search Time slots.
        /// </summary>
        private IBooleanParameterArray _xScaleAutoValues;

        public XScaleAutoSearchTimeDepInfo(IDataDictionary data, string xAutoScale,
                string xScaleRef, string xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors) {
                _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Copies the scalar auto flag into each window whose result selection is Search Time.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime) {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }

        /// <summary>
        /// Sets xscale auto to false
        /// </summary>
        public override void Adjust() {
            // The base adjustment runs first, so it still runs when the instigator check below
            // returns early.
            base.Adjust();
            if (_dependencyResolver.Instigator == null) {
                return;
            }
            // The instigator's name is compared with the simple names of the two Search Time
            // classes; a change started by either one turns auto scaling off, and any other
            // instigator leaves the flag as it is.
            String instigatorType = _dependencyResolver.Instigator.Name;
            if (instigatorType.Equals(typeof(XScaleRefValueSearchTimeDepInfo).Name) ||
                instigatorType.Equals(typeof(XScaleWidthSearchTimeDepInfo).Name)) {
                    _xAutoScale.Value = false;
            }
        }

        /// <summary>
        /// Lists the width and reference value classes, while those two list this class in turn, so
        /// the link runs both ways.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(XScaleWidthSearchTimeDepInfo), typeof(XScaleRefValueSearchTimeDepInfo) };
    }

    #endregion

    #region Time

    /// <summary>
    /// Trace Length dependency.
    /// </summary>
    public class TimeTraceLengthDepInfo : DataObjDepInfo {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceLength"></param>
        public TimeTraceLengthDepInfo(IDataDictionary data, string traceLength)
            : base(data.SafeGet<ITimeParameter>(traceLength)) {
        }
    }

    
    /// <summary>
    /// Trace Offset dependency.
    /// </summary>
    public class TimeTraceOffsetDepInfo : DataObjDepInfo {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceOffset"></param>
        public TimeTraceOffsetDepInfo(IDataDictionary data, string traceOffset )
            : base(data.SafeGet<ITimeParameter>(traceOffset)) {
        }
    }


    /// <summary>
    /// Reference value at the Reference position for the X axis.
    /// </summary>
    public class XScaleRefValueTimeDepInfo : DataObjDepInfo {

        /// <summary>
        /// Scalar reference value for Time traces; same role as in the Search Time class, matched
        /// on the Time result type.
        /// </summary>
        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        /// <summary>
        /// Passed to XScaleUtil's Time variant so the limits come back in this unit.
        /// </summary>
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window reference values, written only for windows showing Time data.
        /// </summary>
        private IDoubleParameterArray _xRefValues;

        public XScaleRefValueTimeDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos,
                string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors) {
                _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
                _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
                _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
                _xScaleTimeUnit = xScaleTimeUnit;
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Only windows whose result selection is Time receive the scalar value; others are
            // skipped.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time) {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }

        public override void Adjust() {
            // No instigator means no recompute and no copy.
            if (_dependencyResolver.Instigator == null) {
                return;
            }
            if (_xAutoScaling.Value == true) {
                double maxValue;
                double minValue;
                double midValue;
                // Uses the Time variant of the limit helper, so the limits come from the Time data
                // rather than the Search Time data.
                XScaleUtil.GetMaxMinMidValues_Time(_data, _xScaleTimeUnit, out maxValue, out minValue, out midValue);
                double scaleRefValue = 0;
                // Same mapping as above: Center takes mid, Right takes max, Left or any unlisted
                // value takes min.
                switch ((XRefPosition)_xScaleRefPos.Value) {
                    case XRefPosition.Center:
                        scaleRefValue = midValue;
                        break;
                    case XRefPosition.Right:
                        scaleRefValue = maxValue;
                        break;
                    case XRefPosition.Left:
                    default:
                        scaleRefValue = minValue;
                        break;
                }
                _xScaleRefValue.Value = scaleRefValue;
            }
            
            // Copies the scalar, computed or entered by hand, into each Time window.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time) {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }

        /// <summary>
        /// Linked to the Time position, auto, trace length and trace offset classes.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(XScaleRefPosTimeDepInfo), typeof(XScaleAutoTimeDepInfo),typeof(TimeTraceLengthDepInfo), typeof(TimeTraceOffsetDepInfo) };
    }


    /// <summary>
    /// Width of x-axis.
    /// </summary>
    public class XScaleWidthTimeDepInfo : DataObjDepInfo {

        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window widths, written only for Time slots.
        /// </summary>
        private IDoubleParameterArray _xWidthValues;

        public XScaleWidthTimeDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, 
                XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth),data, _superiors) {
                _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
                _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
                _xScaleTimeUnit = xScaleTimeUnit;
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
        }

        public override void FirstChange() {
            base.FirstChange();
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time) {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }

        public override void Adjust() {
            // No instigator check, so the width is recomputed on every Adjust while auto is on.
            if (_xAutoScaling.Value == true) {
                double maxValue;
                double minValue;
                double midValue;
                XScaleUtil.GetMaxMinMidValues_Time(_data, _xScaleTimeUnit, out maxValue, out minValue, out midValue);
                // Span of the Time limits: max minus min.
                _xScaleWidth.Value = maxValue - minValue;
            }
            
            // Propagates the width to every window showing Time data, with auto on or off.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time) {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }

        /// <summary>
        /// Position is not listed, matching the Search Time width class.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(XScaleAutoTimeDepInfo), typeof(TimeTraceLengthDepInfo), typeof(TimeTraceOffsetDepInfo) };
    }


    /// <summary>
    /// Reference position for the X axis.
    /// </summary>
    public class XScaleRefPosTimeDepInfo : DataObjDepInfo {

        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _xRefPosValues;

        /// <summary>
        /// Only the parameter goes to the base class, and the class adds no Adjust.
        /// </summary>
        public XScaleRefPosTimeDepInfo(IDataDictionary data, string xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos)) {
                _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Each window showing Time data takes the scalar position.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time) {
                    _xRefPosValues[i].Value = _xRefPos.Value;
                }
            }
        }
    }


    /// <summary>
    /// Determines if the reference value and width values are set to auto.
    /// </summary>
    public class XScaleAutoTimeDepInfo : DataObjDepInfo {

        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _xScaleAutoValues;

        /// <summary>
        /// The base class gets the Time width and reference value classes as links.
        /// </summary>
        public XScaleAutoTimeDepInfo(IDataDictionary data, string xAutoScale,
                string xScaleRef, string xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors) {
                _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Copies the auto flag into each window whose result selection is Time.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time) {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }

        /// <summary>
        /// Sets xscale auto to false
        /// </summary>
        public override void Adjust() {
            // The base adjustment runs before the instigator check.
            base.Adjust();
            if (_dependencyResolver.Instigator == null) {
                return;
            }
            // A change started by the Time reference value or width class turns auto off; changes
            // from other instigators leave it set.
            String instigatorType = _dependencyResolver.Instigator.Name;
            if (instigatorType.Equals(typeof(XScaleRefValueTimeDepInfo).Name) ||
                instigatorType.Equals(typeof(XScaleWidthTimeDepInfo).Name)) {
                    _xAutoScale.Value = false;
            }
        }

        static Type[] _superiors = new Type[] { typeof(XScaleWidthTimeDepInfo), typeof(XScaleRefValueTimeDepInfo) };
    }

    /// <summary>
    /// Reference value at the Reference position for the X axis.
    /// </summary>
    public class XScaleRefValueIqMeasConstlnDepInfo : DataObjDepInfo {

        /// <summary>
        /// Scalar reference value for IQ-measurement windows shown in IQ or constellation format.
        /// </summary>
        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window result format; a window must pass both this check and the result selection
        /// check to be updated.
        /// </summary>
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _xRefValues;

        public XScaleRefValueIqMeasConstlnDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos,
                string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors) {
                _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
                _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
                _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
                _xScaleTimeUnit = xScaleTimeUnit;
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                // Format array read alongside the selection array in every copy loop of this
                // class.
                _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
                _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
        }

        public override void FirstChange() {
            base.FirstChange();
            for (int i = 0; i < 6; i++) {        
                // A window is updated only when its selection is IqMeasTime and its format is IQ
                // or Const; an IqMeasTime window in any other format keeps its value.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime) {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || 
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const) {
                            _xRefValues[i].Value = _xScaleRefValue.Value;
                    }
                }
            }
        }

        public override void Adjust() {
            // No instigator check here, so the recompute runs on every Adjust while auto is on.
            if (_xAutoScaling.Value == true) {
                double maxValue;
                double minValue;
                double midValue;
                // Uses the general limit helper, not the Search Time or Time variants.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit, out maxValue, out minValue, out midValue);
                double scaleRefValue = 0;
                // Center takes mid, Right takes max, and Left or any unlisted value takes min, as
                // in the other classes.
                switch ((XRefPosition)_xScaleRefPos.Value) {
                    case XRefPosition.Center:
                        scaleRefValue = midValue;
                        break;
                    case XRefPosition.Right:
                        scaleRefValue = maxValue;
                        break;
                    case XRefPosition.Left:
                    default:
                        scaleRefValue = minValue;
                        break;
                }
                _xScaleRefValue.Value = scaleRefValue;
            }
            
            // Applies the same two-level filter as FirstChange, on selection and then on format.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime) {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const) {
                            _xRefValues[i].Value = _xScaleRefValue.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Besides position and auto, links to the measurement interval and symbol rate classes.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(XScaleRefPosIqMeasConstlnDepInfo), typeof(XScaleAutoIqMeasConstlnDepInfo), 
            typeof(MeasIntervalDepInfo), typeof(SymbolRateDepInfo) };
    }


    /// <summary>
    /// Width of x-axis.
    /// </summary>
    public class XScaleWidthIqMeasConstlnDepInfo : DataObjDepInfo {

        /// <summary>
        /// Scalar width for IQ and constellation windows.
        /// </summary>
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        /// <summary>
        /// Per-window widths, written only for IqMeasTime windows in IQ or Const format.
        /// </summary>
        private IDoubleParameterArray _xWidthValues;

        public XScaleWidthIqMeasConstlnDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, 
                XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth),data, _superiors) {
                _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
                _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
                _xScaleTimeUnit = xScaleTimeUnit;
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
                _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Copies the width only to IqMeasTime windows whose format is IQ or Const.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime) {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const) {
                            _xWidthValues[i].Value = _xScaleWidth.Value;
                    }
                }
            }
        }

        public override void Adjust() {
            if (_xAutoScaling.Value == true) {
                double maxValue;
                double minValue;
                double midValue;
                // Limits come from the general helper in the configured unit.
                XScaleUtil.GetMaxMinMidValues(_data, _xScaleTimeUnit, out maxValue, out minValue, out midValue);
                // Width is the span max minus min; with max 1.5 and min -1.5 it would be 3.0.
                _xScaleWidth.Value = maxValue - minValue;
            }
            
            // Same filter as FirstChange, applied whether or not auto scaling is on.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime) {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const) {
                            _xWidthValues[i].Value = _xScaleWidth.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Links to auto, measurement interval and symbol rate; position is not listed.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(XScaleAutoIqMeasConstlnDepInfo), typeof(MeasIntervalDepInfo), 
            typeof(SymbolRateDepInfo)};
    }


    /// <summary>
    /// Reference position for the X axis.
    /// </summary>
    public class XScaleRefPosIqMeasConstlnDepInfo : DataObjDepInfo {

        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        /// <summary>
        /// Per-window reference positions, written only for IqMeasTime windows in IQ or Const
        /// format.
        /// </summary>
        private IEnumParameterArray _xRefPosValues;

        /// <summary>
        /// Only the parameter goes to the base class, and the class adds no Adjust.
        /// </summary>
        public XScaleRefPosIqMeasConstlnDepInfo(IDataDictionary data, string xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos)) {
                _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
                _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
                _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
                _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }

        public override void FirstChange() {
            base.FirstChange();
            // Each of the six slots is checked for selection IqMeasTime and format IQ or Const
            // before the position is copied.
            for (int i = 0; i < 6; i++) {        
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime) {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || 
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const) {
                            _xRefPosValues[i].Value = _xRefPos.Value;
                    }
                }
            }
        }
    }
    #endregion
}
