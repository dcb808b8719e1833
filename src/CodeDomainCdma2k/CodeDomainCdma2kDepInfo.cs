/*
 * Keeps the vertical scale of code-domain result traces fitted to the data. Each scale parameter
 * gets a dependency-info object whose Adjust, when auto scaling is on and the resolver has an
 * instigator, recomputes the value from the current trace contents through YScaleUtil and passes
 * it to ParamSetter.SetIfDifferent. The phase error, EVM and two dual symbol power views each use
 * a set of auto-switch, division, reference-level and reference-position types, wired to one
 * another by the type lists given to their base constructors. The division types here compute
 * their value from the trace alone, while the reference types read the division parameter's
 * current value. The reference therefore matches the fitted division only after the division
 * adjustment has taken effect. TraceUpdatedDepInfo and MeasRestartedDepInfo turn measurement
 * events into dependency changes, and YScaleUtil holds the shared rounding and reference
 * arithmetic.
 */
using System;
using Agilent.Common.MemoryManager;
using Agilent.Common;
using Keysight.SA.Data;
using BriroDor.Measurements.DemodMeasUtil;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Controls the phase error reference level. The base constructor receives the reference
    /// parameter as the controlled value, plus the auto, reference-position, division and restart
    /// dependency-info types. A change in any of those can therefore lead to Adjust recomputing the
    /// reference.
    /// </summary>
    public class YScaleRefPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        /// <summary>
        /// Trace data the reference is fitted to; its minimum and maximum are read when Adjust
        /// runs, not when this object is built, so later trace contents are what count.
        /// </summary>
        ArraySegmentEx<float> _trace;
        /// <summary>
        /// Number of vertical divisions on the grid; fixed for the lifetime of this object and
        /// multiplied by the division value to get the full axis span.
        /// </summary>
        double _numOfDivs;

        /// <summary>
        /// Selects the fitting rule: BottomZero and CenterZero place zero at a fixed grid point and
        /// ignore the trace, any other value fits the trace minimum and maximum.
        /// </summary>
        YScalingCouplingRuleType _couplingRule;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRef">YScaleRef</param>
        /// <param name="yScaleRefPos">YScaleRefPosition</param>
        /// <param name="yScaleDiv">YScaleDiv</param>
        /// <param name="yScaleAuto">YScaleAuto</param>
        /// <param name="trace">Trace</param>
        /// <param name="numOfDivs">NumOfDivs</param>
        /// <param name="couplingRule">YScaleCoupling</param>
        public YScaleRefPhaseErrorDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, ArraySegmentEx<float> trace, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, typeof(YScaleAutoPhaseErrorDepInfo), typeof(YScaleRefPosPhaseErrorDepInfo), typeof(YScaleDivPhaseErrorDepInfo), typeof(MeasRestartedDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace = trace;
            _numOfDivs = numOfDivs;

            _couplingRule = couplingRule;
        }

        /// <summary>
        /// 自動調整
        /// </summary>
        public override void Adjust()
        {
            // With no instigator reported by the resolver, Adjust leaves every parameter as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            // In manual mode the reference keeps whatever value was set; only auto mode overwrites
            // it.
            if (_yScaleAuto.Value)
            {
                // The division is read from its parameter rather than recomputed, so the reference
                // is built on the division value the parameter currently holds.
                double y_div = (double)_yScaleDiv.Value;
                // Both the chosen and the default reference position are passed; the default only
                // affects the min/max rule, where it decides which data point is anchored to the
                // grid.
                double y_ref = YScaleUtil.CalcScaleRefValue(_couplingRule, (YRefPosition)(object)_yScaleRefPos.Value, (YRefPosition)(object)_yScaleRefPos.DefaultValue, y_div, _numOfDivs, _trace);
                // The fitted value is written through ParamSetter.SetIfDifferent rather than
                // assigned directly.
                global::Common.DR.ParamSetter.SetIfDifferent(_yScaleRef, y_ref);
            }
        }
    }

    /// <summary>
    /// Carries only the phase error reference-position parameter, with no dependencies and no
    /// Adjust override; the reference type lists this type so that changing the position re-fits
    /// the reference.
    /// </summary>
    public class YScaleRefPosPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRefPos"></param>
        public YScaleRefPosPhaseErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    /// <summary>
    /// Auto flag for the EVM trace; the base receives the EVM division and reference types, the two
    /// values this switch governs.
    /// </summary>
    public class YScaleAutoEvmDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public YScaleAutoEvmDepInfo(IBooleanParameter yScaleAuto) :
            base(yScaleAuto, typeof(YScaleDivEvmDepInfo), typeof(YScaleRefEvmDepInfo))
        {
        }
    }

    /// <summary>
    /// Computes the EVM division value from the single EVM trace when auto scaling is on; it
    /// depends on the EVM auto switch and on measurement restarts.
    /// </summary>
    public class YScaleDivEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace;
        double _numOfDivs;

        YScalingCouplingRuleType _couplingRule;

        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleDiv">YScaleDiv</param>
        /// <param name="yScaleAuto">YScaleAuto</param>
        /// <param name="trace">Trace</param>
        /// <param name="numOfDivs">NumOfDivs</param>
        /// <param name="yScaleRef">YScaleRef</param>
        /// <param name="yScaleRefPos">YScaleRefPosition</param>
        /// <param name="couplingRule">YScaleCoupling</param>
        public YScaleDivEvmDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, ArraySegmentEx<float> trace, double numOfDivs, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoEvmDepInfo), typeof(MeasRestartedDepInfo))
        {
            // All parameters and the trace are kept by reference, so Adjust always sees their
            // values at call time.
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace = trace;
            _numOfDivs = numOfDivs;

            _couplingRule = couplingRule;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
        }

        /// <summary>
        /// 自動調整
        /// </summary>
        public override void Adjust()
        {
            // Nothing is recomputed when the resolver reports no instigator.
            if (_dependencyResolver.Instigator == null)
                return;

            // The division is refitted only in auto mode, leaving manual settings alone.
            if (_yScaleAuto.Value)
            {
                // Example with BottomZero, trace maximum 3.7 and 10 divisions: 3.7 / 10 = 0.37,
                // which RoundDivValue raises to the next ladder step 0.5.
                double y_div = YScaleUtil.CalcScaleDivValue(_couplingRule, _trace, _numOfDivs);
                global::Common.DR.ParamSetter.SetIfDifferent(_yScaleDiv, y_div);
            }
        }
    }

    /// <summary>
    /// Controls the EVM reference level, with the same wiring as the phase error reference: auto,
    /// reference-position, division and restart types given to the base.
    /// </summary>
    public class YScaleRefEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace;
        double _numOfDivs;

        YScalingCouplingRuleType _couplingRule;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRef">YScaleRef</param>
        /// <param name="yScaleRefPos">YScaleRefPosition</param>
        /// <param name="yScaleDiv">YScaleDiv</param>
        /// <param name="yScaleAuto">YScaleAuto</param>
        /// <param name="trace">Trace</param>
        /// <param name="numOfDivs">NumOfDivs</param>
        /// <param name="couplingRule">YScaleCoupling</param>
        public YScaleRefEvmDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, ArraySegmentEx<float> trace, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, typeof(YScaleAutoEvmDepInfo), typeof(YScaleRefPosEvmDepInfo), typeof(YScaleDivEvmDepInfo), typeof(MeasRestartedDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace = trace;
            _numOfDivs = numOfDivs;

            _couplingRule = couplingRule;
        }

        /// <summary>
        /// 自動調整
        /// </summary>
        public override void Adjust()
        {
            // Adjust does nothing when there is no instigator.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yScaleAuto.Value)
            {
                // Uses the division parameter's current value, which may have just been set by
                // YScaleDivEvmDepInfo, since that type is among this one's listed dependencies.
                double y_div = (double)_yScaleDiv.Value;
                // For the min/max rule the trace is searched for its extremes inside
                // CalcScaleRefValue; the other rules only use the division and the division count.
                double y_ref = YScaleUtil.CalcScaleRefValue(_couplingRule, (YRefPosition)(object)_yScaleRefPos.Value, (YRefPosition)(object)_yScaleRefPos.DefaultValue, y_div, _numOfDivs, _trace);
                // The fitted reference is written through ParamSetter.SetIfDifferent.
                global::Common.DR.ParamSetter.SetIfDifferent(_yScaleRef, y_ref);
            }
        }
    }

    /// <summary>
    /// Carries only the EVM reference-position parameter, so the reference type can list it as a
    /// dependency.
    /// </summary>
    public class YScaleRefPosEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRefPos"></param>
        public YScaleRefPosEvmDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    /// <summary>
    /// Auto flag for the first dual symbol power view, governing its division and reference types.
    /// </summary>
    public class YScaleAutoDualSymbolPower1DepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public YScaleAutoDualSymbolPower1DepInfo(IBooleanParameter yScaleAuto) :
            base(yScaleAuto, typeof(YScaleDivDualSymbolPower1DepInfo), typeof(YScaleRefDualSymbolPower1DepInfo))
        {
        }
    }

    /// <summary>
    /// Fits one division value covering two traces at once, so both share one vertical scale in
    /// this view.
    /// </summary>
    public class YScaleDivDualSymbolPower1DepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace1;
        ArraySegmentEx<float> _trace2;
        double _numOfDivs;

        YScalingCouplingRuleType _couplingRule;

        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleDiv">YScaleDiv</param>
        /// <param name="yScaleAuto">YScaleAuto</param>
        /// <param name="trace1">Trace1</param>
        /// <param name="trace2">Trace2</param>
        /// <param name="numOfDivs">NumOfDivs</param>
        /// <param name="yScaleRef">YScaleRef</param>
        /// <param name="yScaleRefPos">YScaleRefPosition</param>
        /// <param name="couplingRule">YScaleCoupling</param>
        public YScaleDivDualSymbolPower1DepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2, double numOfDivs, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoDualSymbolPower1DepInfo), typeof(MeasRestartedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace1 = trace1;
            _trace2 = trace2;
            _numOfDivs = numOfDivs;

            _couplingRule = couplingRule;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
        }

        /// <summary>
        /// 自動調整
        /// </summary>
        public override void Adjust()
        {
            // With no instigator the division is not touched.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yScaleAuto.Value)
            {
                // The two-trace overload combines both traces' extremes before dividing, so
                // neither trace is clipped by the fit.
                double y_div = YScaleUtil.CalcScaleDivValue(_couplingRule, _trace1, _trace2, _numOfDivs);
                global::Common.DR.ParamSetter.SetIfDifferent(_yScaleDiv, y_div);
            }
        }
    }

    /// <summary>
    /// Controls the reference level of the first dual symbol power view from both of its traces,
    /// with auto, reference-position, division and restart types as dependencies.
    /// </summary>
    public class YScaleRefDualSymbolPower1DepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace1;
        ArraySegmentEx<float> _trace2;
        double _numOfDivs;
        YScalingCouplingRuleType _couplingRule;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRef">YScaleRef</param>
        /// <param name="yScaleRefPos">YScaleRefPosition</param>
        /// <param name="yScaleDiv">YScaleDiv</param>
        /// <param name="yScaleAuto">YScaleAuto</param>
        /// <param name="trace1">Trace</param>
        /// <param name="trace2">Trace</param>
        /// <param name="numOfDivs">NumOfDivs</param>
        /// <param name="couplingRule">YScaleCoupling</param>
        public YScaleRefDualSymbolPower1DepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, typeof(YScaleAutoDualSymbolPower1DepInfo), typeof(YScaleRefPosDualSymbolPower1DepInfo), typeof(YScaleDivDualSymbolPower1DepInfo), typeof(MeasRestartedDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace1 = trace1;
            _trace2 = trace2;
            _numOfDivs = numOfDivs;

            _couplingRule = couplingRule;
        }

        /// <summary>
        /// 自動調整
        /// </summary>
        public override void Adjust()
        {
            // Adjust returns early when the resolver reports no instigator.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yScaleAuto.Value)
            {
                // The division comes from the parameter as it currently stands, not from a fresh
                // fit.
                double y_div = (double)_yScaleDiv.Value;
                // The two-trace overload uses the lowest minimum and highest maximum of both
                // traces when the min/max rule applies.
                double y_ref = YScaleUtil.CalcScaleRefValue(_couplingRule, (YRefPosition)(object)_yScaleRefPos.Value, (YRefPosition)(object)_yScaleRefPos.DefaultValue, y_div, _numOfDivs, _trace1, _trace2);
                global::Common.DR.ParamSetter.SetIfDifferent(_yScaleRef, y_ref);
            }
        }
    }

    /// <summary>
    /// Carries only the reference-position parameter of the first dual symbol power view.
    /// </summary>
    public class YScaleRefPosDualSymbolPower1DepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRefPos"></param>
        public YScaleRefPosDualSymbolPower1DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    /// <summary>
    /// Auto flag for the second dual symbol power view, governing its own division and reference
    /// types, separate from the first view.
    /// </summary>
    public class YScaleAutoDualSymbolPower2DepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public YScaleAutoDualSymbolPower2DepInfo(IBooleanParameter yScaleAuto) :
            base(yScaleAuto, typeof(YScaleDivDualSymbolPower2DepInfo), typeof(YScaleRefDualSymbolPower2DepInfo))
        {
        }
    }

    /// <summary>
    /// Fits the division of the second dual symbol power view over both of its traces, mirroring
    /// the first view's division type.
    /// </summary>
    public class YScaleDivDualSymbolPower2DepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace1;
        ArraySegmentEx<float> _trace2;
        double _numOfDivs;

        YScalingCouplingRuleType _couplingRule;

        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleDiv">YScaleDiv</param>
        /// <param name="yScaleAuto">YScaleAuto</param>
        /// <param name="trace1">Trace1</param>
        /// <param name="trace2">Trace2</param>
        /// <param name="numOfDivs">NumOfDivs</param>
        /// <param name="yScaleRef">YScaleRef</param>
        /// <param name="yScaleRefPos">YScaleRefPosition</param>
        /// <param name="couplingRule">YScaleCoupling</param>
        public YScaleDivDualSymbolPower2DepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2, double numOfDivs, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoDualSymbolPower2DepInfo), typeof(MeasRestartedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace1 = trace1;
            _trace2 = trace2;
            _numOfDivs = numOfDivs;

            _couplingRule = couplingRule;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
        }

        /// <summary>
        /// 自動調整
        /// </summary>
        public override void Adjust()
        {
            // No instigator means no adjustment.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yScaleAuto.Value)
            {
                // Example with the min/max rule: trace minima -2 and -1 and maxima 4 and 6 give a
                // span from -2 to 6; 8 / 8 divisions = 1.0, which is already a ladder step.
                double y_div = YScaleUtil.CalcScaleDivValue(_couplingRule, _trace1, _trace2, _numOfDivs);
                global::Common.DR.ParamSetter.SetIfDifferent(_yScaleDiv, y_div);
            }
        }
    }

    /// <summary>
    /// Controls the reference level of the second dual symbol power view; its listed dependencies
    /// are the second view's own types, so changes in the first view do not trigger it.
    /// </summary>
    public class YScaleRefDualSymbolPower2DepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace1;
        ArraySegmentEx<float> _trace2;
        double _numOfDivs;
        YScalingCouplingRuleType _couplingRule;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRef">YScaleRef</param>
        /// <param name="yScaleRefPos">YScaleRefPosition</param>
        /// <param name="yScaleDiv">YScaleDiv</param>
        /// <param name="yScaleAuto">YScaleAuto</param>
        /// <param name="trace1">Trace1</param>
        /// <param name="trace2">Trace2</param>
        /// <param name="couplingRule">YScaleCoupling</param>
        public YScaleRefDualSymbolPower2DepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, typeof(YScaleAutoDualSymbolPower2DepInfo), typeof(YScaleRefPosDualSymbolPower2DepInfo), typeof(YScaleDivDualSymbolPower2DepInfo), typeof(MeasRestartedDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace1 = trace1;
            _trace2 = trace2;
            _numOfDivs = numOfDivs;

            _couplingRule = couplingRule;
        }

        /// <summary>
        /// 自動調整
        /// </summary>
        public override void Adjust()
        {
            // Adjust skips all work when there is no instigator.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yScaleAuto.Value)
            {
                // The reference is built on the second view's division parameter as currently
                // held.
                double y_div = (double)_yScaleDiv.Value;
                double y_ref = YScaleUtil.CalcScaleRefValue(_couplingRule, (YRefPosition)(object)_yScaleRefPos.Value, (YRefPosition)(object)_yScaleRefPos.DefaultValue, y_div, _numOfDivs, _trace1, _trace2);
                global::Common.DR.ParamSetter.SetIfDifferent(_yScaleRef, y_ref);
            }
        }
    }

    /// <summary>
    /// Carries only the reference-position parameter of the second dual symbol power view.
    /// </summary>
    public class YScaleRefPosDualSymbolPower2DepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yScaleRefPos"></param>
        public YScaleRefPosDualSymbolPower2DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }
    
    /// <summary>
    /// Turns the measurement's trace-updated event into a dependency change by subscribing the base
    /// OnChanged handler to it in the constructor.
    /// </summary>
    public class TraceUpdatedDepInfo : global::Common.DR.DependencyInfo
    {
        public TraceUpdatedDepInfo(CdpCdma2kMeasurement cdpMeas)
        {
            cdpMeas.TraceUpdataDepInfoOnChangedEvent += new EventHandler(OnChanged);
        }
    }
    /// <summary>
    /// Turns the measurement's restart event into a dependency change; every division and reference
    /// type in this file lists this type, so a restart can re-fit all auto-scaled axes.
    /// </summary>
    public class MeasRestartedDepInfo : global::Common.DR.DependencyInfo
    {
        public MeasRestartedDepInfo(CdpCdma2kMeasurement cdpMeas)
        {
            cdpMeas.RestartedDepInfoOnChangedEvent += new EventHandler(OnChanged);
        }
    }

    /// <summary>
    /// スケール調整用クラス
    /// </summary>
    /// <remarks>各パラメータに対するスケールの自動調整ロジック</remarks>
    public class YScaleUtil
    {
        /// <summary>DEF.Y_DIV_VALUE.DEF.MAX</summary>
        public const double Y_DIV_VALUE_DEF_MAX = 10e9;

        /// <summary>DEF.Y_DIV_VALUE.DEF.MIN</summary>
        public const double Y_DIV_VALUE_DEF_MIN = 0.1;

        /// <summary>DEF.Y_DIV_VALUE.DEFAULT</summary>
        public const double Y_DIV_VALUE_DEFAULT = 1.0;

        /// <summary>
        /// Divスケールモード算出
        /// </summary>
        /// <param name="divValue">スケール幅([Y Scale]/Div値)</param>
        /// <returns></returns>
        public static double RoundDivValue(double divValue)
        {
            // A NaN quotient, for example a zero span divided by zero divisions, falls back to the
            // 1.0 default.
            if (double.IsNaN(divValue))
                return Y_DIV_VALUE_DEFAULT;

            // Anything at or below 0.1 is clamped to 0.1, including zero and negative spans and
            // negative infinity.
            if (divValue <= Y_DIV_VALUE_DEF_MIN)
                return Y_DIV_VALUE_DEF_MIN;

            // Large values, including positive infinity from dividing a positive span by zero
            // divisions, clamp to 10e9, which is 1e10.
            if (divValue >= Y_DIV_VALUE_DEF_MAX)
                return Y_DIV_VALUE_DEF_MAX;

            // Decade multiplier; it is multiplied by 10 after each pass of the loop.
            double lv = 1.0;

            // Each pass tests four steps of one decade and returns the first step at or above the
            // input, so the value is rounded up. Example: 3.2 fails all four steps at lv 1, then
            // at lv 10 fails 1.0 and 2.5 and returns 5.0.
            for (int i = 1; i < 12; i++)
            {
                // 0.1 times lv equals 1.0 times the previous decade, so the ladder runs 0.1, 0.25,
                // 0.5, 0.75, 1, 2.5, 5, 7.5, 10 and so on.
                if (Y_DIV_VALUE_DEF_MIN * lv >= divValue)
                    return Y_DIV_VALUE_DEF_MIN * lv;

                if (0.25 * lv >= divValue)
                    return 0.25 * lv;

                if (0.5 * lv >= divValue)
                    return 0.5 * lv;

                if (0.75 * lv >= divValue)
                    return 0.75 * lv;

                lv *= 10.0;
            }

            return Y_DIV_VALUE_DEFAULT;
        }

        /// <summary>
        /// 1つのトレースから縦軸1divの値を算出
        /// </summary>
        /// <param name="couplingRule">カップリングモード</param>
        /// <param name="trace">対象のトレース</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleDivValue(YScalingCouplingRuleType couplingRule, ArraySegmentEx<float> trace, double numOfDivs)
        {
            double yDiv;

            // BottomZero anchors the axis at zero, so only the trace maximum sets the span.
            // Example: maximum 3.7 over 10 divisions gives 0.37, rounded up to 0.5.
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                double yMin = 0;
                double yMax = trace.GetMaximumOnArraySegment();
                yDiv = RoundDivValue((yMax - yMin) / numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                // CenterZero places zero in the middle, so the largest magnitude is doubled to
                // cover both halves. Example: absolute maximum 1.2 over 10 divisions gives 0.24,
                // rounded up to 0.25.
                double yMax = trace.GetAbsMaximumOnArraySegment();
                yDiv = RoundDivValue(yMax * 2 / numOfDivs);
            }
            else
            {
                // Any other rule fits the full trace range. Example: minimum -2 and maximum 6 over
                // 8 divisions give 1.0.
                double yMin = trace.GetMinimumOnArraySegment();
                double yMax = trace.GetMaximumOnArraySegment();
                yDiv = RoundDivValue((yMax - yMin) / numOfDivs);
            }

            return yDiv;
        }

        /// <summary>
        /// 2つのトレースから縦軸1divの値を算出
        /// </summary>
        /// <param name="couplingRule">カップリングモード</param>
        /// <param name="trace1">対象のトレース</param>
        /// <param name="trace2">対象のトレース</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleDivValue(YScalingCouplingRuleType couplingRule, ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2, double numOfDivs)
        {
            double yDiv;

            // With two traces the BottomZero span runs from zero to the larger of the two maxima.
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                double yMin = 0;

                double yMax1 = trace1.GetMaximumOnArraySegment();
                double yMax2 = trace2.GetMaximumOnArraySegment();
                double yMax = Math.Max(yMax1, yMax2);

                yDiv = RoundDivValue((yMax - yMin) / numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                // The larger of the two absolute maxima sets the symmetric span, so the trace with
                // the bigger swing decides the scale.
                double yMax1 = trace1.GetAbsMaximumOnArraySegment();
                double yMax2 = trace2.GetAbsMaximumOnArraySegment();
                double yMax = Math.Max(yMax1, yMax2);

                yDiv = RoundDivValue(yMax * 2 / numOfDivs);
            }
            else
            {
                // Both traces' extremes are read so their union range can be fitted.
                double yMin1 = trace1.GetMinimumOnArraySegment();
                double yMax1 = trace1.GetMaximumOnArraySegment();

                double yMin2 = trace2.GetMinimumOnArraySegment();
                double yMax2 = trace2.GetMaximumOnArraySegment();

                // The lowest minimum and highest maximum of either trace bound the span.
                double yMin = Math.Min(yMin1, yMin2);
                double yMax = Math.Max(yMax1, yMax2);

                yDiv = RoundDivValue((yMax - yMin) / numOfDivs);
            }

            return yDiv;
        }

        /// <summary>
        /// 1つのトレースから縦軸指定位置の値を算出
        /// </summary>
        /// <param name="couplingRule">カップリングモード</param>
        /// <param name="refPos">指定位置</param>
        /// <param name="refPosDefault">指定位置(デフォルトモード時に使用する)</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="trace">対象のトレース</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleRefValue(YScalingCouplingRuleType couplingRule, YRefPosition refPos, YRefPosition refPosDefault, double yDiv, double numOfDivs, ArraySegmentEx<float> trace)
        {
            double yRef;

            // BottomZero and CenterZero depend only on the division and the division count; the
            // trace and the default position are read only by the min/max branch.
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
                yRef = CalcScaleRefValueBottomZero(refPos, yDiv, numOfDivs);
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
                yRef = CalcScaleRefValueCenterZero(refPos, yDiv, numOfDivs);
            else
                yRef = CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, trace);

            return yRef;
        }

        /// <summary>
        /// 1つのトレースから縦軸の最小最大指定の値を算出
        /// </summary>
        /// <param name="refPos">指定位置</param>
        /// <param name="refPosDefault">指定位置(デフォルトモード時に使用する)</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="trace">対象のトレース</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleRefValueMinMax(YRefPosition refPos, YRefPosition refPosDefault, double yDiv, double numOfDivs, ArraySegmentEx<float> trace)
        {
            // The trace extremes are found here and passed to the numeric overload, which holds
            // the actual position arithmetic.
            double yMin = trace.GetMinimumOnArraySegment();
            double yMax = trace.GetMaximumOnArraySegment();

            double yRef = CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, yMin, yMax);

            return yRef;
        }

        /// <summary>
        /// 2つのトレースから縦軸指定位置の値を算出
        /// </summary>
        /// <param name="couplingRule">カップリングモード</param>
        /// <param name="refPos">指定位置</param>
        /// <param name="refPosDefault">指定位置(デフォルトモード時に使用する)</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="trace1">対象のトレース</param>
        /// <param name="trace2">対象のトレース</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleRefValue(YScalingCouplingRuleType couplingRule, YRefPosition refPos, YRefPosition refPosDefault, 
                                                     double yDiv, double numOfDivs, ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2)
        {
            double yRef;

            // Same dispatch as the one-trace overload; only the min/max branch reads the traces.
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
                yRef = CalcScaleRefValueBottomZero(refPos, yDiv, numOfDivs);
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
                yRef = CalcScaleRefValueCenterZero(refPos, yDiv, numOfDivs);
            else
                yRef = CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, trace1, trace2);

            return yRef;
        }

        /// <summary>
        /// 2つのトレースから縦軸の最小最大指定の値を算出
        /// </summary>
        /// <param name="refPos">指定位置</param>
        /// <param name="refPosDefault">指定位置(デフォルトモード時に使用する)</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="trace1">対象のトレース</param>
        /// <param name="trace2">対象のトレース</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleRefValueMinMax(YRefPosition refPos, YRefPosition refPosDefault, double yDiv, double numOfDivs, 
                                                            ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2)
        {
            // Extremes of both traces are read so the reference anchors to their combined range.
            double yMin1 = trace1.GetMinimumOnArraySegment();
            double yMax1 = trace1.GetMaximumOnArraySegment();

            double yMin2 = trace2.GetMinimumOnArraySegment();
            double yMax2 = trace2.GetMaximumOnArraySegment();

            // The combined minimum and maximum then go through the same numeric overload as a
            // single trace.
            double yMin = Math.Min(yMin1, yMin2);
            double yMax = Math.Max(yMax1, yMax2);

            double yRef = CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, yMin, yMax);

            return yRef;
        }

        /// <summary>
        /// Minimum-Maximum Coupling ModeのReferenceLevelを求める
        /// </summary>
        /// <param name="refPos">指定位置</param>
        /// <param name="refPosDefault">指定位置(デフォルトモード時に使用する)</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="numOfDivs">divの数</param>
        /// <param name="yMin">trace配列内のMinimum値</param>
        /// <param name="yMax">trace配列内のMaximum値</param>
        /// <returns></returns>
        public static double CalcScaleRefValueMinMax(YRefPosition refPos, YRefPosition refPosDefault, 
                                                            double yDiv, double numOfDivs, double yMin, double yMax)
        {
            double yRef;

            // refPosDefault picks the anchor: Top puts yMax at the top line, Center puts the data
            // midpoint at the centre, and anything else puts yMin at the bottom. The result is
            // that anchor shifted by the divisions between it and refPos. Positions other than Top
            // and Center fall to the last branch.
            if (refPos == YRefPosition.Top)
            {
                // Example with yMin -2, yMax 6, yDiv 1 and 10 divisions: a Top default gives 6, a
                // Center default gives 2 + 5 = 7, and a bottom default gives -2 + 10 = 8.
                if (refPosDefault == YRefPosition.Top)
                    yRef = yMax;
                else if (refPosDefault == YRefPosition.Center)
                    yRef = (yMax + yMin) / 2 + yDiv * numOfDivs / 2.0;
                else
                    yRef = yMin + yDiv * numOfDivs;
            }
            else if (refPos == YRefPosition.Center)
            {
                // Centre reference: with the same numbers, a Top default gives 6 - 5 = 1, a Center
                // default gives the midpoint 2, and a bottom default gives -2 + 5 = 3.
                if (refPosDefault == YRefPosition.Top)
                    yRef = yMax - yDiv * (numOfDivs / 2.0);
                else if (refPosDefault == YRefPosition.Center)
                    yRef = (yMax + yMin) / 2.0;
                else
                    yRef = yMin + yDiv * (numOfDivs / 2.0);
            }
            else
            {
                // Bottom reference: with the same numbers, a Top default gives 6 - 10 = -4, a
                // Center default gives 2 - 5 = -3, and a bottom default gives yMin, -2.
                if (refPosDefault == YRefPosition.Top)
                    yRef = yMax - yDiv * numOfDivs;
                else if (refPosDefault == YRefPosition.Center)
                    yRef = (yMax + yMin) / 2.0 - yDiv * (numOfDivs / 2.0);
                else
                    yRef = yMin;
            }

            return yRef;
        }

        /// <summary>
        /// Minimum-Maximum Coupling ModeのReferenceLevelを求める（切り上げあり）
        /// </summary>
        /// <param name="refPos">指定位置</param>
        /// <param name="refPosDefault">指定位置(デフォルトモード時に使用する)</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="numOfDivs">divの数</param>
        /// <param name="yMin">trace配列内のMinimum値</param>
        /// <param name="yMax">trace配列内のMaximum値</param>
        /// <returns></returns>
        public static double CalcScaleRefValueMinMaxWithCeiling(YRefPosition refPos, YRefPosition refPosDefault, double yDiv, double numOfDivs, double yMin, double yMax)
        {
            double yRef;

            // Same anchor-and-shift rules as the unrounded overload, except the anchor value is
            // rounded up to an integer before the division offset is applied.
            if (refPos == YRefPosition.Top)
            {
                // Example with yMax 5.3, yDiv 1 and 10 divisions: a Top default gives 6, and a
                // Center default with yMin -2 gives Ceiling(1.65) + 5 = 7.
                if (refPosDefault == YRefPosition.Top)
                    yRef = Math.Ceiling(yMax);
                else if (refPosDefault == YRefPosition.Center)
                    yRef = Math.Ceiling((yMax + yMin) / 2) + yDiv * numOfDivs / 2.0;
                else
                    yRef = Math.Ceiling(yMin) + yDiv * numOfDivs;
            }
            else if (refPos == YRefPosition.Center)
            {
                // Only the anchor is rounded, so the result is an integer only when yDiv times
                // half the division count is also an integer.
                if (refPosDefault == YRefPosition.Top)
                    yRef = Math.Ceiling(yMax) - yDiv * (numOfDivs / 2.0);
                else if (refPosDefault == YRefPosition.Center)
                    yRef = Math.Ceiling((yMax + yMin) / 2.0);
                else
                    yRef = Math.Ceiling(yMin) + yDiv * (numOfDivs / 2.0);
            }
            else
            {
                // Bottom reference: Ceiling of the anchor minus the full or half span, or the
                // rounded-up minimum itself.
                if (refPosDefault == YRefPosition.Top)
                    yRef = Math.Ceiling(yMax) - yDiv * numOfDivs;
                else if (refPosDefault == YRefPosition.Center)
                    yRef = Math.Ceiling((yMax + yMin) / 2.0) - yDiv * (numOfDivs / 2.0);
                else
                    yRef = Math.Ceiling(yMin);
            }

            return yRef;
        }

        /// <summary>
        /// BottomZero Coupling ModeのReferenceLevelを求める
        /// </summary>
        /// <param name="refPos">指定位置</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleRefValueBottomZero(YRefPosition refPos, double yDiv, double numOfDivs)
        {
            double yRef;

            // Zero sits on the bottom line, so the top is the full span and the centre half of it.
            // Example: 0.5 per division and 10 divisions give 5, 2.5 or 0.
            if (refPos == YRefPosition.Top)
                yRef = yDiv * numOfDivs;
            else if (refPos == YRefPosition.Center)
                yRef = yDiv * numOfDivs / 2.0;
            else
                yRef = 0;

            return yRef;
        }

        /// <summary>
        /// CenterZero Coupling ModeのReferenceLevelを求める
        /// </summary>
        /// <param name="refPos">指定位置</param>
        /// <param name="yDiv">縦軸スケール1divの値</param>
        /// <param name="numOfDivs">divの数</param>
        /// <returns></returns>
        public static double CalcScaleRefValueCenterZero(YRefPosition refPos, double yDiv, double numOfDivs)
        {
            double yRef;

            // Zero sits on the centre line, so the top and bottom are plus and minus half the
            // span. Example: 0.25 per division and 10 divisions give 1.25, 0 or -1.25.
            if (refPos == YRefPosition.Top)
                yRef = yDiv * numOfDivs / 2.0;
            else if (refPos == YRefPosition.Center)
                yRef = 0;
            else
                yRef = -(yDiv * numOfDivs) / 2.0;

            return yRef;
        }
    }

    /// <summary>
    /// Three marker type codes, each a distinct power of two and so a separate bit; as static
    /// readonly fields they are read at run time rather than copied into callers as constants.
    /// </summary>
    public class MarkerTypeNum
    {
        public static readonly int Normal = 1;
        public static readonly int Delta = 2;
        public static readonly int Off = 4;
    }
}
