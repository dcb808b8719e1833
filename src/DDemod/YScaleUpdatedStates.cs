/*
 * Keeps the Y-axis scale settings of IQ trace windows in step with per-window arrays in a shared
 * data dictionary. The classes form four families, picked by trace data (IqMeasTime or IqRefTime)
 * and trace format (IQ/Const or Real/Imag). Each class wraps one scalar parameter, and its
 * FirstChange copies that scalar into the matching slot of a per-window array for each of six
 * windows whose selection and format fit the family. Auto-scale classes clear their own flag in
 * Adjust when the resolver's instigator is the reference-value or per-division class of the same
 * family. Reference-value and per-division classes recompute their scalar from
 * YScaleUtil.GetMaxMinMidValues while auto-scale is on.
 */
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.DDemod;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Mirrors one reference-position enum into the "YRefPos" slot of every window showing
    /// IqMeasTime data in IQ or Const format. It passes no superior types to the base and does not
    /// override Adjust, so only its FirstChange adds behaviour.
    /// </summary>
    public class YScaleRefPosIqMeasConstlnDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The scalar reference position; its enum value is the one copied into window slots.
        /// </summary>
        private IEnumParameter _yRefPos;
        /// <summary>
        /// Per-window result selection and result format; both are read only, to choose which slots
        /// to write.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        /// <summary>
        /// Per-window reference positions, shared through the dictionary with the other
        /// reference-position classes, which write other slots.
        /// </summary>
        private IEnumParameterArray _yRefPosValues;

        /// <summary>
        /// The same named parameter is fetched twice, once for the base and once for _yRefPos, so
        /// both refer to whatever SafeGet returns for that name.
        /// </summary>
        public YScaleRefPosIqMeasConstlnDepInfo(IDataDictionary data, string yRefPos) : base(data.SafeGet<IEnumParameter>(yRefPos))
        {
            _yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");            
        }

        public override void FirstChange()
        {
            // The base runs first, so its handling of the change finishes before any window slot
            // is overwritten.
            base.FirstChange();
           
            // Six windows are hard-coded, so each of the three arrays must hold at least six
            // entries.
            for (int i = 0; i < 6; ++i)
            {
                // The raw enum values are cast to TraceDataType and TraceFormatType before
                // comparing, so the stored ints must follow those enums' numbering.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    // IQ and Const count as one family here; a window with IqMeasTime data in Real
                    // or Imag format is left to YScaleRefPosIqMeasTimeDepInfo.
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        // Windows that fail either test keep their current slot value; nothing is
                        // reset.
                        _yRefPosValues[i].Value = _yRefPos.Value;
                    }
                }
            }           
        }
    }

    /// <summary>
    /// Mirrors the auto-scale flag for IqMeasTime windows in IQ or Const format into "YScaleAuto",
    /// and switches itself off when the matching reference value or per-division setting is set
    /// directly.
    /// </summary>
    public class YScaleAutoIqMeasConstlnDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _yScaleAutoValues;

        /// <summary>
        /// Passed to the base together with the dictionary; Adjust checks the instigator against
        /// these same two types.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleDivIqMeasConstlnDepInfo), typeof(YScaleRefValueIqMeasConstlnDepInfo) };

        /// <summary>
        /// yScaleRef and yScaleDiv are accepted but never read; only yAutoScale is looked up.
        /// </summary>
        public YScaleAutoIqMeasConstlnDepInfo(IDataDictionary data,
                string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        public override void FirstChange()
        {
            // Example: if window 2 shows IqMeasTime in Const format and the flag is true, slot 2
            // of "YScaleAuto" becomes true while a window in Real format keeps its old slot value.
            base.FirstChange();

            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        _yScaleAutoValues[i].Value = _yAutoScale.Value;
                    }
                }
            }
        }

        public override void Adjust()
        {
            // The base adjustment runs before the instigator check, so it happens even when no
            // instigator is set.
            base.Adjust();
            // With no instigator there is nothing to compare, so the flag is left unchanged.
            if (_dependencyResolver.Instigator == null) return;

            string instigator = _dependencyResolver.Instigator.Name;
            // The comparison uses the short Name string only, not the namespace-qualified type
            // name.
            if (instigator == typeof(YScaleRefValueIqMeasConstlnDepInfo).Name ||
                instigator == typeof(YScaleDivIqMeasConstlnDepInfo).Name)
            {
                // A direct edit of the reference value or the per-division setting turns
                // auto-scaling off, so the hand-set value is not recomputed over.
                _yAutoScale.Value = false;
            }
        }
    }

    /// <summary>
    /// Holds the Y reference level for IqRefTime windows in IQ or Const format, copying it into
    /// "YRefLevel" and recomputing it from the data range while auto-scaling is on.
    /// </summary>
    public class YScaleRefValueIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;

        /// <summary>
        /// Both the reference-position and the auto-scale classes of this family are passed to the
        /// base as superiors, so a change in either can lead here.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleRefPosIqRefConstlnDepInfo), typeof(YScaleAutoIqRefConstlnDepInfo) };

        /// <summary>
        /// Three named parameters are looked up: the level itself, the reference position that
        /// chooses which range value to use, and the auto-scale flag that enables recomputation.
        /// </summary>
        public YScaleRefValueIqRefConstlnDepInfo(IDataDictionary data,
                  string yRefValue, string yScaleRefPos, string yAutoScale)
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
            // Only windows with IqRefTime data in IQ or Const format take the level; IqMeasTime
            // windows are served by the IqMeas classes.
            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        _yRefValues[i].Value = _yScaleRefValue.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the auto-scale classes, this override does not call base.Adjust.
        /// </summary>
        public override void Adjust()
        {
            // Returns early with no instigator even when auto-scaling is on, so the level is only
            // recomputed while the resolver reports an instigator.
            if (_dependencyResolver.Instigator == null) return;

            string instigator = _dependencyResolver.Instigator.Name;
            // While auto-scaling is off, a user-entered level is kept as it is.
            if (_yAutoScaling.Value == true)
            {
                double maxValue, minValue, midValue;
                // The three out arguments are filled by position in the order minValue, maxValue,
                // midValue, from whatever the util reads out of _data.
                YScaleUtil.GetMaxMinMidValues(_data, out minValue, out maxValue, out midValue);

                int refPosition = _yScaleRefPos.Value;

                double yRefLevel = 0.0;
                // The enum int is cast to YRefPosition; Middle and Top are matched explicitly and
                // every other value falls to the default.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Middle:
                        yRefLevel = midValue;
                        break;
                    // Top takes the value written to minValue; for example, outputs of min 10, max
                    // -10 and mid 0 give a level of 10.
                    case YRefPosition.Top:
                        yRefLevel = minValue;
                        break;
                    // Bottom and any unlisted or out-of-range position share this branch, so the
                    // level is always one of the three computed values and the 0.0 start value
                    // never survives.
                    case YRefPosition.Bottom:
                    default:
                        yRefLevel = maxValue;
                        break;
                }

                // Only the scalar is written here; the per-window "YRefLevel" slots are filled by
                // FirstChange.
                _yScaleRefValue.Value = yRefLevel;
            }
        }
    }

    /// <summary>
    /// Holds the Y per-division value for IqRefTime windows in IQ or Const format, copying it into
    /// "YPerDiv" and deriving it from the data range while auto-scaling is on.
    /// </summary>
    public class YScaleDivIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yScaleDivs;

        /// <summary>
        /// Only the auto-scale class is passed as a superior; the reference position does not
        /// affect this value.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleAutoIqRefConstlnDepInfo) };

        public YScaleDivIqRefConstlnDepInfo(IDataDictionary data,
                    string yScaleDiv, string yAutoScale)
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
            // Copies the scalar into the "YPerDiv" slot of each of the first six windows showing
            // IqRefTime data in IQ or Const format.
            base.FirstChange();

            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        _yScaleDivs[i].Value = _yScaleDiv.Value;
                    }
                }
            }
        }

        /// <summary>
        /// No instigator check here, so while auto-scaling is on every Adjust call recomputes the
        /// value, whatever caused it.
        /// </summary>
        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {

                double maxValue, minValue, midValue;
                // Same call as the reference-value class, so both see the same range values for
                // the same dictionary state.
                YScaleUtil.GetMaxMinMidValues(_data, out minValue, out maxValue, out midValue);
                // Spreads the difference over ten divisions; with minValue 10 and maxValue -10 the
                // result is 20 / 10 = 2. The sign follows the order of subtraction, so equal
                // values give zero.
                _yScaleDiv.Value = (minValue - maxValue) / 10;
            }
        }
    }

    /// <summary>
    /// Mirrors the reference position into "YRefPos" for IqRefTime windows in IQ or Const format;
    /// structured like the IqMeas Const version but with a different data-type test.
    /// </summary>
    public class YScaleRefPosIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosIqRefConstlnDepInfo(IDataDictionary data, string yRefPos) : base(data.SafeGet<IEnumParameter>(yRefPos))
        {
            _yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");            
        }

        /// <summary>
        /// The base runs first, then the enum value is copied into each matching slot of the first
        /// six windows.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
           
            for (int i = 0; i < 6; ++i)
            {
                // IqRefTime instead of IqMeasTime is the only difference from
                // YScaleRefPosIqMeasConstlnDepInfo, so the two never write the same slot.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        _yRefPosValues[i].Value = _yRefPos.Value;
                    }
                }
            }           
        }
    }

    /// <summary>
    /// Auto-scale flag for IqRefTime windows in IQ or Const format, mirrored into "YScaleAuto" and
    /// cleared when this family's reference value or per-division setting is set directly.
    /// </summary>
    public class YScaleAutoIqRefConstlnDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _yScaleAutoValues;

        /// <summary>
        /// The superiors list the two classes that list this class as a superior in turn, so the
        /// flag and the two scale values each name the other side.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleDivIqRefConstlnDepInfo), typeof(YScaleRefValueIqRefConstlnDepInfo) };

        public YScaleAutoIqRefConstlnDepInfo(IDataDictionary data,
                      string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        public override void FirstChange()
        {
            // Writes the flag into the "YScaleAuto" slot of each of the first six windows that
            // show IqRefTime data in IQ or Const format; other slots keep their values.
            base.FirstChange();

            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        _yScaleAutoValues[i].Value = _yAutoScale.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Same order as the IqMeas Const version: base adjustment, then the instigator test that
        /// can clear the flag.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null) return;

            string instigator = _dependencyResolver.Instigator.Name;
            // Only the IqRef Const reference-value and per-division class names clear this flag;
            // changes in the Real/Imag time families do not.
            if (instigator == typeof(YScaleRefValueIqRefConstlnDepInfo).Name ||
                instigator == typeof(YScaleDivIqRefConstlnDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }

    /// <summary>
    /// Holds the Y reference level for IqMeasTime windows in Real or Imag format; the Real/Imag
    /// test in FirstChange is what sets it apart from the IQ/Const classes.
    /// </summary>
    public class YScaleRefValueIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;

        /// <summary>
        /// Superiors are the reference-position and auto-scale classes of the IqMeasTime family, so
        /// edits in other families are not listed here.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleRefPosIqMeasTimeDepInfo), typeof(YScaleAutoIqMeasTimeDepInfo) };

        public YScaleRefValueIqMeasTimeDepInfo(IDataDictionary data,
                                            string yRefValue, string yScaleRefPos, string yAutoScale)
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
            // Runs the base handling, then copies the level into "YRefLevel" for each of the first
            // six windows with IqMeasTime data.
            base.FirstChange();
            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    // Real and Imag share one family, so a window switched between them keeps
                    // receiving the same level.
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _yRefValues[i].Value = _yScaleRefValue.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the IqRef Const reference-value logic: no base call, early return without an
        /// instigator, and a recompute only while auto-scaling is on.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            string instigator = _dependencyResolver.Instigator.Name;
            if (_yAutoScaling.Value == true)
            {
                double maxValue, minValue, midValue;
                YScaleUtil.GetMaxMinMidValues(_data, out minValue, out maxValue, out midValue);

                int refPosition = _yScaleRefPos.Value;

                double yRefLevel = 0.0;
                // Example: with the position at Middle and mid 0, the level becomes 0; at Top it
                // takes minValue, and Bottom or any other value takes maxValue.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Middle:
                        yRefLevel = midValue;
                        break;
                    case YRefPosition.Top:
                        yRefLevel = minValue;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        yRefLevel = maxValue;
                        break;
                }

                // The computed level replaces whatever was entered before.
                _yScaleRefValue.Value = yRefLevel;
            }
        }
    }

    /// <summary>
    /// Holds the Y per-division value for IqMeasTime windows in Real or Imag format, copied into
    /// "YPerDiv" and derived from the data range while auto-scaling is on.
    /// </summary>
    public class YScaleDivIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yScaleDivs;

        /// <summary>
        /// The only superior is the IqMeasTime auto-scale class, which in turn names this class, so
        /// the pair refer to each other.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleAutoIqMeasTimeDepInfo) };

        public YScaleDivIqMeasTimeDepInfo(IDataDictionary data,
                                        string yScaleDiv, string yAutoScale)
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
            // The base handling comes first, then each of the first six windows with IqMeasTime
            // data in Real or Imag format gets the scalar in its "YPerDiv" slot.
            base.FirstChange();
            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _yScaleDivs[i].Value = _yScaleDiv.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes without checking the instigator, like the other per-division classes,
        /// whenever auto-scaling is on.
        /// </summary>
        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {
                double maxValue, minValue, midValue;
                YScaleUtil.GetMaxMinMidValues(_data, out minValue, out maxValue, out midValue);
                // Same ten-division formula as the IQ/Const classes; with minValue 4 and maxValue
                // -6 it gives 1.
                _yScaleDiv.Value = (minValue - maxValue) / 10;
            }
        }
    }

    /// <summary>
    /// Mirrors the reference position into "YRefPos" for IqMeasTime windows in Real or Imag format;
    /// it has no superiors and no Adjust override.
    /// </summary>
    public class YScaleRefPosIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosIqMeasTimeDepInfo(IDataDictionary data, string yRefPos) : base(data.SafeGet<IEnumParameter>(yRefPos))
        {
            _yRefPos = data.SafeGet<IEnumParameter>(yRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefPosValues = data.SafeGet<IEnumParameterArray>("YRefPos");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; ++i)
            {
                // Both tests must hold, IqMeasTime data and Real or Imag format, before the slot
                // is written.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _yRefPosValues[i].Value = _yRefPos.Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Auto-scale flag for IqMeasTime windows in Real or Imag format, mirrored into "YScaleAuto"
    /// and cleared when this family's reference value or per-division setting is the instigator.
    /// </summary>
    public class YScaleAutoIqMeasTimeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _yScaleAutoValues;

        /// <summary>
        /// Lists the per-division and reference-value classes of the IqMeasTime family, the same
        /// two names that Adjust tests for.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleDivIqMeasTimeDepInfo), typeof(YScaleRefValueIqMeasTimeDepInfo) };

        public YScaleAutoIqMeasTimeDepInfo(IDataDictionary data,
                                            string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");

            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _yScaleAutoValues[i].Value = _yAutoScale.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the other auto-scale classes: base adjustment first, no action without
        /// an instigator, then a name comparison.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null) return;

            string instigator = _dependencyResolver.Instigator.Name;
            // Editing the IqMeasTime reference level or per-division value turns auto-scaling off,
            // so Adjust in those classes stops recomputing until the flag is turned back on.
            if (instigator == typeof(YScaleRefValueIqMeasTimeDepInfo).Name ||
                instigator == typeof(YScaleDivIqMeasTimeDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }

    }

    /// <summary>
    /// Holds the Y reference level for IqRefTime windows in Real or Imag format, the last of the
    /// four reference-value families.
    /// </summary>
    public class YScaleRefValueIqRefTimeDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;

        /// <summary>
        /// Names this family's reference-position and auto-scale classes as superiors, matching the
        /// other reference-value classes.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleRefPosIqRefTimeDepInfo), typeof(YScaleAutoIqRefTimeDepInfo) };

        public YScaleRefValueIqRefTimeDepInfo(IDataDictionary data,
                                            string yRefValue, string yScaleRefPos, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
        {
            _yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
            _yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
        }
        /// <summary>
        /// Copies the level into "YRefLevel" for each of the first six windows with IqRefTime data
        /// in Real or Imag format, after the base handling.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _yRefValues[i].Value = _yScaleRefValue.Value;
                    }
                }
            }

        }

        /// <summary>
        /// No base call and an early return without an instigator, as in the other reference-value
        /// classes.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            string instigator = _dependencyResolver.Instigator.Name;
            // Recomputation happens only while this family's auto-scale flag is true.
            if (_yAutoScaling.Value == true)
            {
                double maxValue, minValue, midValue;
                YScaleUtil.GetMaxMinMidValues(_data, out minValue, out maxValue, out midValue);

                int refPosition = _yScaleRefPos.Value;

                double yRefLevel = 0.0;
                // Middle uses midValue, Top uses minValue, and Bottom or any other value uses
                // maxValue, so an unrecognised position still yields a level.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Middle:
                        yRefLevel = midValue;
                        break;
                    case YRefPosition.Top:
                        yRefLevel = minValue;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        yRefLevel = maxValue;
                        break;
                }

                _yScaleRefValue.Value = yRefLevel;
            }
        }
    }

    /// <summary>
    /// Holds the Y per-division value for IqRefTime windows in Real or Imag format, copied into
    /// "YPerDiv" and derived from the data range while auto-scaling is on.
    /// </summary>
    public class YScaleDivIqRefTimeDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yScaleDivs;

        /// <summary>
        /// Only the IqRefTime auto-scale class is listed, so a change to the reference position
        /// does not feed into this value through the superiors.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(YScaleAutoIqRefTimeDepInfo) };

        public YScaleDivIqRefTimeDepInfo(IDataDictionary data,
                  string yScaleDiv, string yAutoScale)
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
            // After the base handling, every window whose selection is IqRefTime and whose format
            // is Real or Imag gets the scalar in its "YPerDiv" slot.
            base.FirstChange();
            for (int i = 0; i < 6; ++i)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _yScaleDivs[i].Value = _yScaleDiv.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Like every per-division class, it does not call base.Adjust and skips the instigator
        /// check.
        /// </summary>
        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {
                double maxValue, minValue, midValue;
                YScaleUtil.GetMaxMinMidValues(_data, out minValue, out maxValue, out midValue);
                // Ten divisions over the difference of the first two out values; with minValue 1
                // and maxValue -1 the result is 0.2.
                _yScaleDiv.Value = (minValue - maxValue)/10;
            }
        }
    }
}
