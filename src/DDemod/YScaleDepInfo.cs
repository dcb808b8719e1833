/*
 * Keeps Y-axis scale settings for demodulation trace windows in step with a set of scalar
 * parameters, for IQ reference spectrum, error vector spectrum, and channel frequency response
 * shown as log magnitude or wrapped phase. Each object wraps one scalar from the data dictionary.
 * Its FirstChange copies that scalar into each of the six per-window array slots whose window
 * shows the matching trace. Adjust derives values from YScaleUtil.GetMaxMinMidValues while
 * auto-scaling is on, and the auto-scale objects switch auto-scaling off when a reference-value or
 * per-division object is the resolver's instigator.
 */
using System;

using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Per-division scale for IQ reference spectrum windows; passes the per-division parameter to
    /// the base as the value it governs, with the auto-scale type as its one superior.
    /// </summary>
    public class YScaleDivIqRefSpecDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Scalar per-division value, read by FirstChange and rewritten by Adjust.
        /// </summary>
        private IDoubleParameter _yScaleDiv;
        /// <summary>
        /// Auto-scale flag; Adjust recomputes the per-division value only while it is true.
        /// </summary>
        private IBooleanParameter _yAutoScaling;

        /// <summary>
        /// Per-window result selection, cast to TraceDataType to pick which windows receive the
        /// scalar.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window per-division values under the YPerDiv key; only slots whose window shows an
        /// IQ reference spectrum are written.
        /// </summary>
        private IDoubleParameterArray _yScaleDivs;

        /// <summary>
        /// Static, so every instance shares one array; it is handed to the base constructor
        /// together with the dictionary.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleAutoIqRefSpecDepInfo) };

        /// <summary>
        /// The two strings are dictionary keys for the scalar parameters, while the window arrays
        /// come from fixed keys.
        /// </summary>
        public YScaleDivIqRefSpecDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
        {
            _yScaleDiv = data.SafeGet< IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // The index runs 0 through 5, a fixed count of six windows, so the window arrays are
            // indexed as if they hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                // Windows showing any other result keep their own per-division value.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefSpectrum)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }

        public override void Adjust()
        {
            // With auto-scaling off, the per-division value stays as it was set.
            if (_yAutoScaling.Value)
            {
                double yMax;
                double yMin;
                double yMid;
                // Only the max and min are used here; the mid output is ignored.
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // Ten divisions span the range: yMax 10 and yMin -90 give (10 - -90) / 10 = 10 per
                // division, while equal max and min give zero.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }

    /// <summary>
    /// Reference position for IQ reference spectrum windows; the base gets only the parameter, with
    /// no dictionary or superiors, and there is no Adjust, so this object only distributes the
    /// position into the windows.
    /// </summary>
    public class YScaleRefPosIqRefSpecDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosIqRefSpecDepInfo(IDataDictionary data, string yRefPos)
            : base(data.SafeGet<IEnumParameter>(yRefPos))
        {
            _yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefSpectrum)
                {
                    // The position is copied as the raw enum value, with no conversion between the
                    // scalar and the array entry.
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }
            }
        }
    }

    /// <summary>
    /// Auto-scale flag for IQ reference spectrum windows; its superiors are the per-division and
    /// reference-value types, while the per-division type lists this one in turn.
    /// </summary>
    public class YScaleAutoIqRefSpecDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;

        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;

        private string _yScaleRef = string.Empty;
        private string _yScaleDiv = string.Empty;

        private static Type[] _superiors = new Type[] { typeof(YScaleDivIqRefSpecDepInfo), typeof(YScaleRefValueIqRefSpecDepInfo) };

        /// <summary>
        /// Takes the auto-scale key plus two more names, which are kept as strings rather than
        /// looked up.
        /// </summary>
        public YScaleAutoIqRefSpecDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _yScaleRef = yScaleRef;
            _yScaleDiv = yScaleDiv;

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefSpectrum)
                {
                    // Copies the on/off state into YScaleAuto for each IQ reference spectrum
                    // window.
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            // The base adjustment runs before the instigator test, so it happens even when Adjust
            // returns early.
            base.Adjust();
            // With no instigator there is no known cause of the change, so the flag is left as it
            // is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;
            // Matching is by simple class name: a change that comes through
            // YScaleDivIqRefSpecDepInfo or YScaleRefValueIqRefSpecDepInfo counts as a manual scale
            // change.
            if (instigatorName == typeof(YScaleRefValueIqRefSpecDepInfo).Name || instigatorName == typeof(YScaleDivIqRefSpecDepInfo).Name)
            {
                // With the flag off, a later Adjust of the per-division object no longer
                // overwrites the manual value.
                _yAutoScale.Value = false;
            }
        }
    }
    
    /// <summary>
    /// Reference level for error vector spectrum windows, tied to the reference-position and
    /// auto-scale types as superiors.
    /// </summary>
    public class YScaleRefValueEvmSpecDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleRefValue;
        /// <summary>
        /// Chooses whether the reference level tracks the max, mid or min of the data during
        /// auto-scaling.
        /// </summary>
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;

        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window reference levels under the YRefLevel key.
        /// </summary>
        private IDoubleParameterArray _yRefValues;

        private static Type[] _superiors = new Type[] { typeof(YScaleRefPosEvmSpecDepInfo), typeof(YScaleAutoEvmSpecDepInfo) };

        /// <summary>
        /// Three keys: the level itself, the position that picks max, mid or min, and the
        /// auto-scale flag.
        /// </summary>
        public YScaleRefValueEvmSpecDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
        {
            _yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
            _yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                // Only error vector spectrum windows get the level; the result format is not
                // checked for this trace type.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }
        public override void Adjust()
        {
            // Returns before any recomputation when no instigator is set, unlike the per-division
            // Adjust, which has no such test.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            if (_yAutoScaling.Value)
            {
                double yMax;
                double yMin;
                double yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);

                // The starting value is replaced in every branch of the switch below.
                double val = 0.0;

                // Example with yMax 0, yMin -100 and yMid -50: Middle gives -50, Top gives 0,
                // Bottom gives -100.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Middle:
                    val = yMid;
                    break;

                    case YRefPosition.Top:
                    val = yMax;
                    break;

                    case YRefPosition.Bottom:
                    // Any position value other than Middle and Top falls through to the minimum,
                    // the same as Bottom.
                    default:
                    val = yMin;
                    break;
                }

                _yScaleRefValue.Value = val;
            }
        }
    }

    /// <summary>
    /// Per-division scale for error vector spectrum windows, following the IQ reference spectrum
    /// scheme with a different trace type.
    /// </summary>
    public class YScaleDivEvmSpecDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;

        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yScaleDivs;

        private static Type[] _superiors = new Type[] { typeof(YScaleAutoEvmSpecDepInfo) };

        public YScaleDivEvmSpecDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
        {
            _yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }
        public override void Adjust()
        {
            // Runs on any Adjust call, with or without an instigator.
            if (_yAutoScaling.Value)
            {
                double yMax;
                double yMin;
                double yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // Example: yMax 5 and yMin -45 give 50 / 10 = 5 per division.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }

    /// <summary>
    /// Reference position for error vector spectrum windows; with no superiors and no Adjust, it
    /// only copies the position.
    /// </summary>
    public class YScaleRefPosEvmSpecDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosEvmSpecDepInfo(IDataDictionary data, string yRefPos)
            : base(data.SafeGet<IEnumParameter>(yRefPos))
        {
            _yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ErrorVectorSpectrum)
                {
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }
            }
        }
    }

    /// <summary>
    /// Auto-scale flag for error vector spectrum windows, linked to the per-division and
    /// reference-level types of the same trace.
    /// </summary>
    public class YScaleAutoEvmSpecDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;

        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;

        private string _yScaleRef = string.Empty;
        private string _yScaleDiv = string.Empty;

        private static Type[] _superiors = new Type[] { typeof(YScaleDivEvmSpecDepInfo), typeof(YScaleRefValueEvmSpecDepInfo) };

        public YScaleAutoEvmSpecDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _yScaleRef = yScaleRef;
            _yScaleDiv = yScaleDiv;

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ErrorVectorSpectrum)
                {
                    // Writes the flag into YScaleAuto only for error vector spectrum windows.
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // The base adjustment has already run; a null instigator now leaves the flag
            // unchanged.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;
            // Only the two error vector spectrum scale types turn auto-scaling off; an instigator
            // of any other name, including the reference-position type, leaves it on.
            if (instigatorName == typeof(YScaleRefValueEvmSpecDepInfo).Name || instigatorName == typeof(YScaleDivEvmSpecDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }

    /// <summary>
    /// Reference level for channel frequency response windows shown in log magnitude.
    /// </summary>
    public class YScaleRefValueAmptdVsFreqDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;

        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window result format, combined with the result selection so that a window must match
        /// both.
        /// </summary>
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;

        private static Type[] _superiors = new Type[] { typeof(YScaleRefPosAmptdVsFreqDepInfo), typeof(YScaleAutoAmptdVsFreqDepInfo) };

        public YScaleRefValueAmptdVsFreqDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
        {
            _yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
            _yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                // A ChFreqResponse window in WrapPhase format is skipped here and handled by the
                // phase versions further down.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.LogMag)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }
        public override void Adjust()
        {
            // With no instigator there is no recomputation.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            if (_yAutoScaling.Value)
            {
                double yMax;
                double yMin;
                double yMid;
                // No window index is passed, only the dictionary, so one max, min and mid serve
                // every matching window.
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);

                double val = 0.0;

                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Middle:
                    val = yMid;
                    break;

                    case YRefPosition.Top:
                    val = yMax;
                    break;

                    case YRefPosition.Bottom:
                    // Bottom and any unlisted position both take the minimum.
                    default:
                    val = yMin;
                    break;
                }

                _yScaleRefValue.Value = val;
            }
        }
    }

    /// <summary>
    /// Per-division scale for log-magnitude channel frequency response windows.
    /// </summary>
    public class YScaleDivAmptdVsFreqDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yScaleDivs;

        private static Type[] _superiors = new Type[] { typeof(YScaleAutoAmptdVsFreqDepInfo) };

        public YScaleDivAmptdVsFreqDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
        {
            _yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                // Both the result selection and the LogMag format must match for the slot to be
                // written.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.LogMag)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }
        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {
                double yMax;
                double yMin;
                double yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // Example: yMax 10 and yMin -70 give 80 / 10 = 8 per division.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }

    /// <summary>
    /// Reference position for log-magnitude channel frequency response windows; it has no Adjust.
    /// </summary>
    public class YScaleRefPosAmptdVsFreqDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosAmptdVsFreqDepInfo(IDataDictionary data, string yRefPos)
            : base(data.SafeGet<IEnumParameter>(yRefPos))
        {
            _yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse && 
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.LogMag)
                {
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }
            }
        }
    }

    /// <summary>
    /// Auto-scale flag for log-magnitude channel frequency response windows.
    /// </summary>
    public class YScaleAutoAmptdVsFreqDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _yScaleAutoValues;

        private string _yScaleRef = string.Empty;
        private string _yScaleDiv = string.Empty;

        private static Type[] _superiors = new Type[] { typeof(YScaleDivAmptdVsFreqDepInfo), typeof(YScaleRefValueAmptdVsFreqDepInfo) };

        public YScaleAutoAmptdVsFreqDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _yScaleRef = yScaleRef;
            _yScaleDiv = yScaleDiv;

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }
        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse 
                    && (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.LogMag)
                {
                    // Phase-format windows showing the same result are not touched here.
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            // The base adjustment runs first, then the instigator test.
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instigatorName = _dependencyResolver.Instigator.Name;
            // A reference-level or per-division change for this trace type turns auto-scaling off.
            if (instigatorName == typeof(YScaleRefValueAmptdVsFreqDepInfo).Name || instigatorName == typeof(YScaleDivAmptdVsFreqDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }

    /// <summary>
    /// Reference level for channel frequency response windows in wrapped-phase format, linked to
    /// the phase reference-position and auto-scale types.
    /// </summary>
    public class YScaleRefValuePhaseVsFreqDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;

        private static Type[] _superiors = new Type[] { typeof(YScaleRefPosPhaseVsFreqDepInfo), typeof(YScaleAutoPhaseVsFreqDepInfo) };

        public YScaleRefValuePhaseVsFreqDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
        {
            _yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
            _yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                // Requires WrapPhase format, so log-magnitude windows of the same result keep
                // their own level.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.WrapPhase)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }
        public override void Adjust()
        {
            // Returns with no change when there is no instigator.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            if (_yAutoScaling.Value)
            {
                double yMax;
                double yMin;
                double yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);

                double val = 0.0;

                // Maps the position as the other reference-level objects do: for yMax 4, yMin -4
                // and yMid 0, Middle gives 0, Top gives 4 and Bottom gives -4.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Middle:
                    val = yMid;
                    break;

                    case YRefPosition.Top:
                    val = yMax;
                    break;

                    case YRefPosition.Bottom:
                    default:
                    val = yMin;
                    break;
                }

                _yScaleRefValue.Value = val;
            }
        }
    }

    /// <summary>
    /// Per-division scale for wrapped-phase channel frequency response windows.
    /// </summary>
    public class YScaleDivPhaseVsFreqDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yScaleDivs;

        private static Type[] _superiors = new Type[] { typeof(YScaleAutoPhaseVsFreqDepInfo) };

        public YScaleDivPhaseVsFreqDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
        {
            _yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);

            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                // Written only when the window shows ChFreqResponse in WrapPhase format.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.WrapPhase)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }
        public override void Adjust()
        {
            // There is no instigator test, so the per-division value is recomputed on every Adjust
            // while auto-scaling is on.
            if (_yAutoScaling.Value)
            {
                double yMax;
                double yMin;
                double yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // Example: yMax 4 and yMin -4 give 8 / 10 = 0.8 per division.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }
}
