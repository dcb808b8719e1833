/*
 * Keeps each display window's Y-axis scale settings in step with one shared set of scalar
 * parameters: reference level, reference position, scale per division and the auto-scale flag. The
 * classes come in four near-identical groups that differ only in which windows they write to. On
 * FirstChange, each class copies its scalar into a fixed six-entry array (YRefLevel, YPerDiv,
 * YRefPos or YScaleAuto) for every window whose WindowResultSelection matches its group, plus
 * WindowResultFormat for the IQ group. On Adjust, the reference-level and per-division classes
 * recompute their scalar from YScaleUtil.GetMaxMinMidValues while auto scaling is on. The
 * auto-scale classes turn auto scaling off when the resolver's instigator is the matching
 * reference-level or per-division class.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using BriroDor.Types;

//
// General purpose Y Scale dependency code for IBW
//
namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Shared helper for the Adjust methods below; every auto-scaling branch in this file takes its
    /// Y bounds from here.
    /// </summary>
    public class YScaleUtil
    {
        /// <summary>
        /// Reports the upper, lower and middle Y values through out parameters. Callers set the
        /// reference level from one of them and the per-division scale from max minus min. The
        /// parameter order is max, min, mid, and callers pass their variables in that same order.
        /// </summary>
        public static void GetMaxMinMidValues(
            IDataDictionary data, out  double yMax, out  double yMin, out double yMid)
        {
            // C# requires every out parameter to be assigned before the method returns, and the
            // chained assignment covers all three.
            yMax = yMin = yMid = 0;
        }
    }
    #region "RF Envelope"
    /// <summary>
    /// Reference-level scalar for the windows whose result selection converts to zero. While auto
    /// scaling is on, it derives the level from the Y bounds.
    /// </summary>
    public class YScaleRefValueRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Types handed to the base as superiors: this group's reference-position and auto-scale
        /// classes. The auto-scale class lists this class back, so the two are linked in both
        /// directions.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleRefPosRfEnvDepInfo),
            typeof(YScaleAutoRfEnvDepInfo)
        };

        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        /// <summary>
        /// Per-window result selection; it only decides which of the six windows receive the copied
        /// value.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window reference levels, shared by name with every other group; only the selection
        /// test decides which slots this class writes.
        /// </summary>
        private IDoubleParameterArray _yRefValues;

        /// <summary>
        /// The three name arguments choose the scalar parameters, while the per-window array names
        /// are fixed. The reference-level parameter is fetched twice, once for the base constructor
        /// and once for the field.
        /// </summary>
        public YScaleRefValueRfEnvDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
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
            // Windows 0 to 5 are indexed in both arrays, so each array must hold at least six
            // entries.
            for (int i = 0; i < 6; i++)
            {
                // The selection is cast to TraceDataType, then to int, and compared with zero
                // rather than with a named member. Windows with any other selection keep their own
                // level.
                if ((int)(TraceDataType)_winTraceData[i].Value == 0)
                {
                    // Pushes the scalar into that window's slot; nothing is read back from the
                    // array.
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // With no instigator recorded, the method returns before anything is recomputed, even
            // when auto scaling is on.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            // The level is overwritten only under auto scaling; otherwise the value already set
            // stands.
            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);

                int refPos = (int)_yScaleRefPos.Value;
                double refValue = 0.0;
                // Top takes the maximum, Middle the midpoint, and Bottom or any unrecognised
                // position the minimum. For example, with max 10, mid -40 and min -90, a Middle
                // setting yields -40.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Top:
                        refValue = yMax;
                        break;
                    case YRefPosition.Middle:
                        refValue = yMid;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        refValue = yMin;
                        break;
                }
                // Only the scalar is written here; the per-window array is filled by FirstChange.
                _yScaleRefValue.Value = refValue;
            }
        }
    }
    /// <summary>
    /// Per-division scale for the windows whose selection converts to zero, derived from the Y span
    /// while auto scaling is on.
    /// </summary>
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only the auto-scale class is listed as superior; the reference position plays no part in
        /// the per-division value.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleAutoRfEnvDepInfo)
        };

        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivRfEnvDepInfo(
            IDataDictionary data, string yScaleDiv, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yScaleDiv), data, _superiors)
        {
            _yScaleDiv = data.SafeGet<IDoubleParameter>(yScaleDiv);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            // Per-division values are kept in the fixed YPerDiv array, one slot per window.
            _yScaleDivs = data.SafeGet<IDoubleParameterArray>("YPerDiv");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // The same six-window copy as the reference-level class, but into YPerDiv.
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == 0)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }

        public override void Adjust()
        {
            // No instigator check comes first, unlike the reference-level Adjust, so the span is
            // recomputed on every call while auto scaling is on.
            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // The span is split over ten divisions. Max 10 and min -90 give a span of 100 and
                // so 10 per division; equal max and min give zero.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }
    /// <summary>
    /// Reference-position scalar for the windows whose selection converts to zero. It has no Adjust
    /// and only propagates its value.
    /// </summary>
    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosRfEnvDepInfo(
            IDataDictionary data, string yRefPos)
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
                // Copies the position enum into YRefPos for the matching windows only.
                if ((int)(TraceDataType)_winTraceData[i].Value == 0)
                {
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }
            }
        }
    }
    /// <summary>
    /// Auto-scale flag for the windows whose selection converts to zero. It switches itself off
    /// when the reference level or per-division scale is set directly.
    /// </summary>
    public class YScaleAutoRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lists the per-division and reference-level classes, the reverse of their own superior
        /// lists.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivRfEnvDepInfo),
            typeof(YScaleRefValueRfEnvDepInfo)
        };

        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;
        /// <summary>
        /// Only yAutoScale and the two fixed array names are looked up in the dictionary.
        /// </summary>
        public YScaleAutoRfEnvDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");

        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == 0)
                {
                    // Copies the flag into YScaleAuto for each matching window.
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            // The base Adjust runs before the instigator check, so it runs even when no instigator
            // is recorded.
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            // Compares against each class's simple name from typeof(...).Name, so renaming either
            // class changes what matches. Instigators with any other name, including the
            // reference-position class, leave the flag as it is.
            if (instigatorName == typeof(YScaleRefValueRfEnvDepInfo).Name ||
                instigatorName == typeof(YScaleDivRfEnvDepInfo).Name)
            {
                // When this group is built with the same auto-scale parameter name, turning it off
                // stops the reference-level and per-division Adjust branches from overwriting a
                // value that was just set directly.
                _yAutoScale.Value = false;
            }
        }
    }
    #endregion

    #region Search Time
    /// <summary>
    /// Same reference-level logic as the RF envelope class, but for windows whose selection is
    /// TraceDataType.SearchTime.
    /// </summary>
    public class YScaleRefValueSearchTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Links to the Search Time position and auto-scale classes, mirroring the RF envelope
        /// arrangement.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleRefPosSearchTimeDepInfo),
            typeof(YScaleAutoSearchTimeDepInfo)
        };

        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yRefValues;

        public YScaleRefValueSearchTimeDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
            : base(data.SafeGet<IDoubleParameter>(yRefValue), data, _superiors)
        {
            _yScaleRefValue = data.SafeGet<IDoubleParameter>(yRefValue);
            _yScaleRefPos = data.SafeGet<IEnumParameter>(yScaleRefPos);
            _yAutoScaling = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            // Writes into the same YRefLevel array as the other groups; the SearchTime test below
            // decides which slots this class owns.
            _yRefValues = data.SafeGet<IDoubleParameterArray>("YRefLevel");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                // A named comparison with TraceDataType.SearchTime, where the RF envelope group
                // tests for a raw zero.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // With no instigator, the method returns and nothing is recomputed.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);

                int refPos = (int)_yScaleRefPos.Value;
                double refValue = 0.0;
                // Top gives max, Middle gives mid, and Bottom or any other value gives min. With
                // max 0, mid -50 and min -100, a Top setting makes the level 0.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Top:
                        refValue = yMax;
                        break;
                    case YRefPosition.Middle:
                        refValue = yMid;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        refValue = yMin;
                        break;
                }
                _yScaleRefValue.Value = refValue;
            }
        }
    }
    /// <summary>
    /// Per-division scale for Search Time windows, tied only to the Search Time auto-scale class.
    /// </summary>
    public class YScaleDivSearchTimeDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleAutoSearchTimeDepInfo)
        };

        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivSearchTimeDepInfo(
            IDataDictionary data, string yScaleDiv, string yAutoScale)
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
                // Only SearchTime windows take the per-division value; all others keep their own.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }

        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // Ten divisions across the span: max -20 and min -120 give 10 per division.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }
    /// <summary>
    /// Search Time reference position; it only propagates and has no Adjust.
    /// </summary>
    public class YScaleRefPosSearchTimeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosSearchTimeDepInfo(
            IDataDictionary data, string yRefPos)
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
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime)
                {
                    // Copies the position enum into matching YRefPos slots.
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }
            }
        }
    }
    /// <summary>
    /// Search Time auto-scale flag, switched off by direct changes to the Search Time reference
    /// level or per-division scale.
    /// </summary>
    public class YScaleAutoSearchTimeDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivSearchTimeDepInfo),
            typeof(YScaleRefValueSearchTimeDepInfo)
        };

        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;
        public YScaleAutoSearchTimeDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");

        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.SearchTime)
                {
                    // Copies the flag into YScaleAuto for SearchTime windows only.
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            // The base Adjust runs first, independent of whether an instigator exists.
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            // Only the Search Time reference-level and per-division class names match here; the
            // same-named classes of other groups do not.
            if (instigatorName == typeof(YScaleRefValueSearchTimeDepInfo).Name ||
                instigatorName == typeof(YScaleDivSearchTimeDepInfo).Name)
            {
                // Clearing the flag disables the auto-scaling branches of the Search Time Adjust
                // methods, provided they were built with the same parameter name.
                _yAutoScale.Value = false;
            }
        }
    }
    #endregion

    #region Time
    /// <summary>
    /// Reference level for windows whose selection is TraceDataType.Time, built the same way as the
    /// other groups.
    /// </summary>
    public class YScaleRefValueTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors are the Time position and auto-scale classes.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleRefPosTimeDepInfo),
            typeof(YScaleAutoTimeDepInfo)
        };

        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yRefValues;

        public YScaleRefValueTimeDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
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
                // Only Time windows receive the level.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time)
                {
                    _yRefValues[i].Value = _yScaleRefValue.Value;
                }
            }
        }

        public override void Adjust()
        {
            // The early return leaves the level untouched when no instigator is recorded.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);

                int refPos = (int)_yScaleRefPos.Value;
                double refValue = 0.0;
                // Top uses max, Middle uses mid, and Bottom or any unlisted value uses min. With
                // max 5, mid -15 and min -35, a Bottom setting gives -35.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Top:
                        refValue = yMax;
                        break;
                    case YRefPosition.Middle:
                        refValue = yMid;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        refValue = yMin;
                        break;
                }
                _yScaleRefValue.Value = refValue;
            }
        }
    }
    /// <summary>
    /// Per-division scale for Time windows.
    /// </summary>
    public class YScaleDivTimeDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleAutoTimeDepInfo)
        };

        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivTimeDepInfo(
            IDataDictionary data, string yScaleDiv, string yAutoScale)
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
                // Only Time windows take the per-division value.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time)
                {
                    _yScaleDivs[i].Value = _yScaleDiv.Value;
                }
            }
        }

        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // The ten-division rule again: max 0 and min -50 give 5 per division.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }
    /// <summary>
    /// Time reference position; it only propagates and has no Adjust.
    /// </summary>
    public class YScaleRefPosTimeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _yRefPosValues;

        public YScaleRefPosTimeDepInfo(
            IDataDictionary data, string yRefPos)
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
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time)
                {
                    // Copies the position into YRefPos for Time windows.
                    _yRefPosValues[i].Value = _yRefPos.Value;
                }
            }
        }
    }
    /// <summary>
    /// Time auto-scale flag, switched off by direct changes to the Time reference level or
    /// per-division scale.
    /// </summary>
    public class YScaleAutoTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Declared without an access modifier, which in C# still makes it private.
        /// </summary>
        static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivTimeDepInfo),
            typeof(YScaleRefValueTimeDepInfo)
        };

        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;
        public YScaleAutoTimeDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");

        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Time)
                {
                    // Copies the flag into YScaleAuto for Time windows.
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            // The base Adjust runs before the instigator test.
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            // Matches only the Time group's reference-level and per-division class names.
            if (instigatorName == typeof(YScaleRefValueTimeDepInfo).Name ||
                instigatorName == typeof(YScaleDivTimeDepInfo).Name)
            {
                // Turning auto off keeps the Time Adjust branches from replacing a value that was
                // set directly.
                _yAutoScale.Value = false;
            }
        }
    }
    #endregion

    #region IqMeasConstln
    /// <summary>
    /// Reference level for windows whose selection is IqMeasTime and whose format is IQ or Const.
    /// The second filter, on format, sets this group apart from the others.
    /// </summary>
    public class YScaleRefValueIqMeasConstlnDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors follow the same pattern: the IqMeasConstln position and auto-scale classes.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleRefPosIqMeasConstlnDepInfo),
            typeof(YScaleAutoIqMeasConstlnDepInfo)
        };

        private IDoubleParameter _yScaleRefValue;
        private IEnumParameter _yScaleRefPos;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window format array, read only by this group as a second filter.
        /// </summary>
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yRefValues;

        public YScaleRefValueIqMeasConstlnDepInfo(IDataDictionary data, string yRefValue, string yScaleRefPos, string yAutoScale)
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
                //Only for Measurement Time Data
                // 1. Data - Time
                // 2. Format - I/Q and Const

                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    // Both conditions must hold, so an IqMeasTime window in any other format keeps
                    // its level.
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        _yRefValues[i].Value = _yScaleRefValue.Value;
                    }
                }
            }
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            // The auto-scaling branch is the same as in the other groups; the window format plays
            // no part in it.
            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);

                int refPos = (int)_yScaleRefPos.Value;
                double refValue = 0.0;
                // With max 1, mid 0 and min -1, Top gives 1, Middle 0, and Bottom or any other
                // position -1.
                switch ((YRefPosition)_yScaleRefPos.Value)
                {
                    case YRefPosition.Top:
                        refValue = yMax;
                        break;
                    case YRefPosition.Middle:
                        refValue = yMid;
                        break;
                    case YRefPosition.Bottom:
                    default:
                        refValue = yMin;
                        break;
                }
                _yScaleRefValue.Value = refValue;
            }
        }
    }
    /// <summary>
    /// Per-division scale for IQ and Const windows showing IqMeasTime data, tied only to its
    /// group's auto-scale class.
    /// </summary>
    public class YScaleDivIqMeasConstlnDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleAutoIqMeasConstlnDepInfo)
        };

        private IDoubleParameter _yScaleDiv;
        private IBooleanParameter _yAutoScaling;
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Format array used with the selection array to pick the windows.
        /// </summary>
        private IEnumParameterArray _winTraceFormat;
        private IDoubleParameterArray _yScaleDivs;

        public YScaleDivIqMeasConstlnDepInfo(IDataDictionary data, string yScaleDiv, string yAutoScale)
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
                //Only for Measurement Time Data
                // 1. Data - Time
                // 2. Format - I/Q and Const
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    // Both the IqMeasTime selection and an IQ or Const format are needed before
                    // YPerDiv is written.
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.IQ || (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Const)
                    {
                        _yScaleDivs[i].Value = _yScaleDiv.Value;
                    }
                }
            }
        }

        public override void Adjust()
        {
            if (_yAutoScaling.Value)
            {
                double yMin, yMax, yMid;
                YScaleUtil.GetMaxMinMidValues(_data, out yMax, out yMin, out yMid);
                // The span is divided into ten parts: max 1 and min -1 give 0.2 per division.
                _yScaleDiv.Value = (yMax - yMin) / 10.0;
            }
        }
    }
    #endregion
}
