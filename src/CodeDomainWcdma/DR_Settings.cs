/*
 * Keeps automatic Y-axis scaling for the WCDMA code-domain views in step with the measured data.
 * The EVM view and three Dual Symbol Power views each get a group of dependency infos: an auto
 * switch over a boolean, a per-division scale, a reference level and a reference-position wrapper.
 * When the resolver runs Adjust on a scale or reference object while an instigator is set and the
 * auto boolean is on, it recomputes the value from the current trace data through
 * DemodMeasUtil.YScaleUtil and writes it back to the parameter. The reference calculation reads
 * the per-division parameter, so it is tied to the per-division object of the same view, and both
 * are tied to measurement restarts. Two event-driven dependency infos forward measurement events
 * into the resolver, and a small class holds marker type numbers.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.WcdmaEnums;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    #region preset dependency info classes

    /// <summary>
    /// Dependency information for 'YScale Auto' when 'YScale Auto' is always turned off
    /// </summary>
    public class YScaleAutoEvmDepInfo : AutoSwitchDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleAutoEvmDepInfo(IBooleanParameter yScaleAuto)
            : base(yScaleAuto,
                        new Type[]
                            {
                            typeof(YScaleDivEvmDepInfo),
                            typeof(YScaleRefEvmDepInfo) 
                            })
        {
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Div EVM Meas Channel'.
    /// </summary>
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {
        #region private member

        /// <summary>
        /// The parameter Adjust writes; it is also handed to the base class, so it is the data
        /// object this dependency info stands for.
        /// </summary>
        private readonly IDoubleParameter _yScaleDiv;
        /// <summary>
        /// Read on every Adjust; while it is false the per-division scale is left unchanged.
        /// </summary>
        private readonly IBooleanParameter _yScaleAuto;
        /// <summary>
        /// Only the element at _traceIndex is read, through its Value, and passed to the scale
        /// calculation.
        /// </summary>
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;
        /// <summary>
        /// Division count fixed at construction and passed to the calculation; not the same as
        /// _yScaleDiv, which is the live parameter that receives the result.
        /// </summary>
        private readonly double _numOfDivs;
        /// <summary>
        /// Coupling rule passed to YScaleUtil; fixed for the life of this object.
        /// </summary>
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion

        #region contructor
        /// <summary>
        /// consructor
        /// </summary>
        public YScaleDivEvmDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv,
            new Type[]
            {
            typeof(YScaleAutoEvmDepInfo),
            typeof(MeasRestartedDepInfo)
            }
            )
        {
            // The parameters are read through their Value on each Adjust, so the values used are
            // the ones current at that time, not at construction.
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods
        
        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // Adjust only acts within a resolution that some change set off; with no instigator it
            // returns and the scale keeps its value.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Example: with auto off a new trace changes nothing here; with auto on the
            // per-division value is replaced on every pass that gets past the instigator check.
            if (_yScaleAuto.Value)
            {
                // The result of CalcScaleDivValue, computed from the one trace value, the division
                // count and the coupling rule, is written straight to the per-division parameter.
                _yScaleDiv.Value = DemodMeasUtil.YScaleUtil.CalcScaleDivValue(_couplingRule, _traceArray[_traceIndex].Value, _numOfDivs);
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref EVM Meas Channel'.
    /// </summary>
    public class YScaleRefEvmDepInfo : DataObjDepInfo
    {
        #region private member

        /// <summary>
        /// Written by Adjust and handed to the base class as this object's data object.
        /// </summary>
        private readonly IDoubleParameter _yScaleRef;
        /// <summary>
        /// Both its current Value and its DefaultValue are cast to YRefPosition and passed to the
        /// reference calculation, so its values must map onto that enum.
        /// </summary>
        private readonly IEnumParameter _yScaleRefPos;
        /// <summary>
        /// Only read here: the reference is computed from whatever per-division value this
        /// parameter already holds.
        /// </summary>
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;
        /// <summary>
        /// Total division count fixed at construction, as opposed to the per-division value in
        /// _yScaleDiv.
        /// </summary>
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefEvmDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef,
            new Type[]
            {
            typeof(YScaleAutoEvmDepInfo),
            typeof(MeasRestartedDepInfo),
            typeof(YScaleRefPosEvmDepInfo),
            typeof(YScaleDivEvmDepInfo),
            }
            )
        {
            // The base list names the EVM auto switch, measurement restart, reference-position and
            // per-division infos; the per-division one is there because Adjust reads _yScaleDiv,
            // and a reference computed before that value is recalculated would rest on the older
            // scale.
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods

        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // Same gate as the per-division object: no instigator, no recalculation.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // While auto is off the reference level is kept as it is, whatever the trace shows.
            if (_yScaleAuto.Value)
            {
                // Holds the per-division value, not the division count; the count comes from
                // _numOfDivs.
                double divisions = _yScaleDiv.Value;
                // Passes the current and default reference positions, the per-division value, the
                // division count and the single EVM trace value to the one-trace overload.
                double val = DemodMeasUtil.YScaleUtil.CalcScaleRefValue(_couplingRule
                    , (YRefPosition)_yScaleRefPos.Value
                    , (YRefPosition)_yScaleRefPos.DefaultValue
                    , divisions
                    , _numOfDivs
                    , _traceArray[_traceIndex].Value);
                // A NaN result leaves the reference at its previous value instead of writing NaN;
                // e.g. a reference of -20 stays -20 when the calculation returns NaN.
                if (!double.IsNaN(val))
                {
                    _yScaleRef.Value = val;
                }                   
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref Pos EVM Meas Channel' when 'YScale Auto' is on
    /// </summary>
    public class YScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefPosEvmDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
        #endregion
    }

    // UI MEASURE CONTROL DEPENDENCY INFO
    /// <summary>
    /// Dependency information for 'YScale Auto Dual Symbol Power 1' when 'YScale Auto' is always turned off
    /// </summary>
    public class YScaleAutoDualSymbolPower1DepInfo : AutoSwitchDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleAutoDualSymbolPower1DepInfo(IBooleanParameter yScaleAuto)
            : base (yScaleAuto,
                        new Type[]
                            {
                            typeof(YScaleDivDualSymbolPower1DepInfo), 
                            typeof(YScaleRefDualSymbolPower1DepInfo)
                            }
                    )
        {
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Div Dual Symbol Power 1 Meas Channel'.
    /// </summary>
    public class YScaleDivDualSymbolPower1DepInfo : DataObjDepInfo
    {
        #region private member

        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        /// <summary>
        /// First of two trace indices; unlike the EVM view, this view's per-division scale is
        /// computed from two trace values.
        /// </summary>
        private readonly int _traceIndex1;
        /// <summary>
        /// Second trace index, read together with the first in the same Adjust.
        /// </summary>
        private readonly int _traceIndex2;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion

        #region contructor
        /// <summary>
        /// consructor
        /// </summary>
        public YScaleDivDualSymbolPower1DepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex1, int traceIndex2, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv,
            new Type[]
            {
            typeof(YScaleAutoDualSymbolPower1DepInfo),
            typeof(MeasRestartedDepInfo)
            }
            )
        {
            // Indices are stored as given, with no range check here, so both must be valid for the
            // trace array when Adjust reads it.
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex1 = traceIndex1;
            _traceIndex2 = traceIndex2;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods
        
        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // Returns early outside a resolution started by a change, leaving the scale unchanged.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // The auto flag decides whether the calculated scale replaces the current one.
            if (_yScaleAuto.Value)
            {
                // Uses the two-trace overload, so the traces at _traceIndex1 and _traceIndex2
                // together set one shared per-division scale for this view.
                _yScaleDiv.Value = DemodMeasUtil.YScaleUtil.CalcScaleDivValue(_couplingRule, _traceArray[_traceIndex1].Value, _traceArray[_traceIndex2].Value, _numOfDivs);
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref Dual Symbol Power 1 EVM Meas Channel'.
    /// </summary>
    public class YScaleRefDualSymbolPower1DepInfo : DataObjDepInfo
    {
        #region private member

        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        /// <summary>
        /// With _traceIndex2, selects the pair of traces whose values both feed the reference
        /// calculation.
        /// </summary>
        private readonly int _traceIndex1;
        private readonly int _traceIndex2;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefDualSymbolPower1DepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex1, int traceIndex2, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef,
            new Type[]
            {
            typeof(YScaleAutoDualSymbolPower1DepInfo),
            typeof(MeasRestartedDepInfo),
            typeof(YScaleRefPosDualSymbolPower1DepInfo),
            typeof(YScaleDivDualSymbolPower1DepInfo),
            }
            )
        {
            // The base list ties this reference to the Power 1 auto switch, restart,
            // reference-position and per-division infos; Adjust reads the Power 1 per-division
            // value, hence the link to that type.
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex1 = traceIndex1;
            _traceIndex2 = traceIndex2;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods

        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // No instigator means no change is being resolved, so the reference is left as it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Recalculation only happens with auto on; otherwise the user's reference is kept.
            if (_yScaleAuto.Value)
            {
                // Current per-division value of this view, as left by the per-division object.
                double divisions = _yScaleDiv.Value;
                // Two-trace overload of CalcScaleRefValue, matching the two-trace per-division
                // calculation of the same view.
                double val = DemodMeasUtil.YScaleUtil.CalcScaleRefValue(_couplingRule
                    , (YRefPosition)_yScaleRefPos.Value
                    , (YRefPosition)_yScaleRefPos.DefaultValue
                    , divisions
                    , _numOfDivs
                    , _traceArray[_traceIndex1].Value, _traceArray[_traceIndex2].Value);
                // NaN is discarded, so the reference keeps its last valid value.
                if (!double.IsNaN(val))
                {
                    _yScaleRef.Value = val;
                }                
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref Pos Dual Symbol Power 1 EVM Meas Channel' when 'YScale Auto' is on
    /// </summary>
    public class YScaleRefPosDualSymbolPower1DepInfo : DataObjDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefPosDualSymbolPower1DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Auto Dual Symbol Power 2' when 'YScale Auto' is always turned off
    /// </summary>
    public class YScaleAutoDualSymbolPower2DepInfo : AutoSwitchDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleAutoDualSymbolPower2DepInfo(IBooleanParameter yScaleAuto)
            : base (yScaleAuto,
                        new Type[]
                            {
                            typeof(YScaleDivDualSymbolPower2DepInfo), 
                            typeof(YScaleRefDualSymbolPower2DepInfo) 
                            }
                    )
        {
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Div Dual Symbol Power 2 Meas Channel'.
    /// </summary>
    public class YScaleDivDualSymbolPower2DepInfo : DataObjDepInfo
    {
        #region private member

        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex1;
        /// <summary>
        /// Paired with _traceIndex2; both trace values feed the Power 2 per-division scale.
        /// </summary>
        private readonly int _traceIndex2;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion

        #region contructor
        /// <summary>
        /// consructor
        /// </summary>
        public YScaleDivDualSymbolPower2DepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex1, int traceIndex2, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv,
            new Type[]
            {
            typeof(YScaleAutoDualSymbolPower2DepInfo),
            typeof(MeasRestartedDepInfo)
            }
            )
        {
            // The instance is built the same way as the Power 1 per-division object, with its own
            // auto parameter and trace indices.
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex1 = traceIndex1;
            _traceIndex2 = traceIndex2;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods

        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // Outside a change-driven resolution nothing is recomputed.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Only an auto-on state lets the calculated value replace the current per-division
            // scale.
            if (_yScaleAuto.Value)
            {
                // Two-trace overload, as for Power 1, with this view's indices and rule.
                _yScaleDiv.Value = DemodMeasUtil.YScaleUtil.CalcScaleDivValue(_couplingRule, _traceArray[_traceIndex1].Value, _traceArray[_traceIndex2].Value, _numOfDivs);
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref Dual Symbol Power 2 EVM Meas Channel'.
    /// </summary>
    public class YScaleRefDualSymbolPower2DepInfo : DataObjDepInfo
    {
        #region private member

        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        /// <summary>
        /// Shared trace array; this object reads only the elements at _traceIndex1 and
        /// _traceIndex2.
        /// </summary>
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex1;
        private readonly int _traceIndex2;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefDualSymbolPower2DepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex1, int traceIndex2, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef,
            new Type[]
            {
            typeof(YScaleAutoDualSymbolPower2DepInfo),
            typeof(MeasRestartedDepInfo),
            typeof(YScaleRefPosDualSymbolPower2DepInfo),
            typeof(YScaleDivDualSymbolPower2DepInfo),
            }
            )
        {
            // The base list ties this reference to the Power 2 auto switch, restart,
            // reference-position and per-division infos.
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex1 = traceIndex1;
            _traceIndex2 = traceIndex2;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods

        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // Returns without changes when the resolver has no instigator.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // With auto off the reference is not touched.
            if (_yScaleAuto.Value)
            {
                // Per-division value read from the Power 2 per-division parameter.
                double divisions = _yScaleDiv.Value;
                // Same inputs as the Power 1 reference: both positions, per-division value,
                // division count and two trace values.
                double val = DemodMeasUtil.YScaleUtil.CalcScaleRefValue(_couplingRule
                    , (YRefPosition)_yScaleRefPos.Value
                    , (YRefPosition)_yScaleRefPos.DefaultValue
                    , divisions
                    , _numOfDivs
                    , _traceArray[_traceIndex1].Value, _traceArray[_traceIndex2].Value);
                // Skips the write on NaN so the reference never takes a NaN value from here.
                if (!double.IsNaN(val))
                {
                    _yScaleRef.Value = val;
                }              
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref Pos Dual Symbol Power 2 EVM Meas Channel' when 'YScale Auto' is on
    /// </summary>
    public class YScaleRefPosDualSymbolPower2DepInfo : DataObjDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefPosDualSymbolPower2DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Auto Dual Symbol Power 3' when 'YScale Auto' is always turned off
    /// </summary>
    public class YScaleAutoDualSymbolPower3DepInfo : AutoSwitchDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleAutoDualSymbolPower3DepInfo(IBooleanParameter yScaleAuto)
            : base (yScaleAuto,
                        new Type[]
                            {
                            typeof(YScaleDivDualSymbolPower3DepInfo), 
                            typeof(YScaleRefDualSymbolPower3DepInfo)
                            }
                    )
        {
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Div Dual Symbol Power 3 Meas Channel'.
    /// </summary>
    public class YScaleDivDualSymbolPower3DepInfo : DataObjDepInfo
    {
        #region private member

        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        /// <summary>
        /// A single trace index: unlike the Power 1 and Power 2 views, this view scales from one
        /// trace.
        /// </summary>
        private readonly int _traceIndex;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion

        #region contructor
        /// <summary>
        /// consructor
        /// </summary>
        public YScaleDivDualSymbolPower3DepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv,
            new Type[]
            {
            typeof(YScaleAutoDualSymbolPower3DepInfo),
            typeof(MeasRestartedDepInfo)
            }
            )
        {
            // Built like the EVM per-division object, with one trace index, but linked to the
            // Power 3 auto switch.
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods
        
        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // Nothing is recomputed unless a change started this resolution.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Auto off keeps the current per-division scale.
            if (_yScaleAuto.Value)
            {
                // One-trace overload, the same call shape as the EVM view.
                _yScaleDiv.Value = DemodMeasUtil.YScaleUtil.CalcScaleDivValue(_couplingRule, _traceArray[_traceIndex].Value, _numOfDivs);
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref Dual Symbol Power 3 EVM Meas Channel'.
    /// </summary>
    public class YScaleRefDualSymbolPower3DepInfo : DataObjDepInfo
    {
        #region private member

        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        /// <summary>
        /// The one trace used for both the per-division value and this reference.
        /// </summary>
        private readonly int _traceIndex;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;
        #endregion
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefDualSymbolPower3DepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef,
            new Type[]
            {
            typeof(YScaleAutoDualSymbolPower3DepInfo),
            typeof(MeasRestartedDepInfo),
            typeof(YScaleRefPosDualSymbolPower3DepInfo),
            typeof(YScaleDivDualSymbolPower3DepInfo),
            }
            )
        {
            // The base list ties this reference to the Power 3 auto switch, restart,
            // reference-position and per-division infos, matching the per-division value Adjust
            // reads.
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
        #endregion
        #region public methods

        /// <summary>
        /// method override
        /// </summary>
        public override void Adjust()
        {
            // With no instigator the reference is left unchanged.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Recalculation only while auto is on.
            if (_yScaleAuto.Value)
            {
                // Per-division value currently held by the Power 3 per-division parameter.
                double divisions = _yScaleDiv.Value;
                // One-trace overload of CalcScaleRefValue, consistent with this view's one-trace
                // per-division calculation.
                double val = DemodMeasUtil.YScaleUtil.CalcScaleRefValue(_couplingRule
                    , (YRefPosition)_yScaleRefPos.Value
                    , (YRefPosition)_yScaleRefPos.DefaultValue
                    , divisions
                    , _numOfDivs
                    , _traceArray[_traceIndex].Value);
                // A NaN result is dropped and the previous reference stays in place.
                if (!double.IsNaN(val))
                {
                    _yScaleRef.Value = val;
                }                
            }
        }
        #endregion
    }

    /// <summary>
    /// Dependency information for 'YScale Ref Pos Dual Symbol Power 3 EVM Meas Channel' when 'YScale Auto' is on
    /// </summary>
    public class YScaleRefPosDualSymbolPower3DepInfo : DataObjDepInfo
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public YScaleRefPosDualSymbolPower3DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Dependency information for Trace Updated
    /// </summary>
    public class TraceUpdatedDepInfo : DependencyInfo
    {
        #region public member
        /// <summary>
        /// Constructs the dependency info for Measurement
        /// </summary>
        /// <param name="cdpMeas"> CDP measurement</param>
        public TraceUpdatedDepInfo(CdpWcdmaMeasurement cdpMeas)
        {
            // Attaches this object's OnChanged to the measurement's event, so each raise of
            // TraceUpdataDepInfoOnChangedEvent calls it. The event keeps this object referenced
            // while the handler stays attached, and nothing here detaches it.
            cdpMeas.TraceUpdataDepInfoOnChangedEvent += OnChanged;
        }
        #endregion
    }

    /// <summary>
    /// Dependency informatin for Measurement restart info
    /// </summary>
    public class MeasRestartedDepInfo : DependencyInfo
    {
        #region public methods
        /// <summary>
        /// Constructs the dependency info for measurement restart
        /// </summary>
        /// <param name="cdpMeas"> CDP measurement</param>
        public MeasRestartedDepInfo(CdpWcdmaMeasurement cdpMeas)
        {
            // Every per-division and reference object above lists this type in its base list, so
            // each raise of RestartedDepInfoOnChangedEvent calls OnChanged here and links
            // measurement restarts to the Y-scale objects. The handler stays attached for the
            // measurement's lifetime, since nothing here detaches it.
            cdpMeas.RestartedDepInfoOnChangedEvent += OnChanged;
        }
        #endregion
    }

    /// <summary>
    /// Specific marker type
    /// </summary>
    public class MarkerTypeNum
    {
        #region public member
        /// <summary>
        /// Normal marker type
        /// </summary>
        public static readonly int Normal = 1;
        /// <summary>
        /// Delta marker type
        /// </summary>
        public static readonly int Delta = 2;
        /// <summary>
        /// Off marker type
        /// </summary>
        public static readonly int Off = 4;
        #endregion
    }
}
