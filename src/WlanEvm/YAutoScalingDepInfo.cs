/*
 * Drives the y-axis scale of the magnitude-error, phase-error, EVM and EVM-symbol views from their
 * traces while auto scaling is on. For each view, an auto-switch object links the flag to a
 * scale-division object and a reference object. The division object passes its trace and reference
 * position to YAutoScalingUtilities and rewrites the division only when that helper approves. The
 * reference object derives the reference from whatever division value is current when it runs,
 * together with the reference position. Both kinds of Adjust return early while the resolver's
 * Instigator is null, and the reference-position classes only register their enum parameter.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Dependencym info for Mag Error view YAutoScalingMagError
    /// </summary>
    public class YAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Links the magnitude-error auto flag to that view's division and reference objects; both
        /// of those list this type back in their own arrays.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo) };

        /// <summary>
        /// Fetches the flag with SafeGet, whereas the EVM-symbol and EVM-carrier switches further
        /// down cast the indexer result directly.
        /// </summary>
        public YAutoScalingMagErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoMagErr), m_sups)
        {
        }
    }

    /// <summary>
    /// Dependencym info for Phase Error view YAutoScalingPhaseError
    /// </summary>
    public class YAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Phase-error switch, built like the magnitude-error one with the phase-error keys and
        /// types.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo) };

        public YAutoScalingPhaseErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoPhaseErr), m_sups)
        {
        }
    }

    /// <summary>
    /// Dependencym info for EVM view YAutoScalingEvm
    /// </summary>
    public class YAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// EVM switch, built the same way with the EVM keys and types.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(YScaleDivEvmDepInfo), typeof(YScaleRefEvmDepInfo) };

        public YAutoScalingEvmDepInfo(IDataDictionary info)
            : base(info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmErr), m_sups)
        {
        }
    }

    /// <summary>
    /// Recomputes the magnitude-error y division from the MagErrorV trace. The phase-error and EVM
    /// division classes that follow repeat these steps with their own keys and traces.
    /// </summary>
    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;
        private IEnumParameter m_YScaleRefPos;
        private SAListParameter<float> m_traceArray;

        /// <summary>
        /// Besides the auto switch, names the trace-update type, whose trace Adjust reads.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(YAutoScalingMagErrorDepInfo), typeof(TraceUpdatedDepInfo) };

        /// <summary>
        /// Uses the base overload that takes the parameter and type list but no dictionary, so
        /// every other input is fetched from info in the constructor body.
        /// </summary>
        public YScaleDivMagErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivMagErr), m_sups)
        {
            this.m_YScaleDiv = (IDoubleParameter)(this._externalObj);
            this.m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefMagErr);
            this.m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosMagErr);
            this.m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoMagErr);
            this.m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.MagErrorV);
        }

        public override void Adjust()
        {
            // Returns with the division unchanged when the resolver's Instigator is null, even
            // with auto scaling on.
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_YAutoScaling.Value)
            {
                // The helper receives both the trace values and the reference-position parameter,
                // and its range is the only input to the check and to the new division.
                double newRange = YAutoScalingUtilities.CalculateRange(this.m_traceArray.Value, this.m_YScaleRefPos);

                // The division is written only when the helper approves; otherwise the current
                // value stays as it is.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(newRange, this.m_YScaleDiv))
                {
                    this.m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(newRange);
                }
            }
        }    
    }

    /// <summary>
    /// Phase-error division, driven by the PhaseErrorV trace through the same check-then-set steps.
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;
        private IEnumParameter m_YScaleRefPos;
        private SAListParameter<float> m_traceArray;

        private static Type[] m_sups = new Type[] { typeof(YAutoScalingPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo) };

        public YScaleDivPhaseErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivPhaseErr), m_sups)
        {
            this.m_YScaleDiv = (IDoubleParameter)(this._externalObj);
            this.m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefPhaseErr);
            this.m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosPhaseErr);
            this.m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoPhaseErr);
            this.m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.PhaseErrorV);
        }

        public override void Adjust()
        {
            // No instigator means no change.
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_YAutoScaling.Value)
            {
                // Range from the phase-error trace and its reference position.
                double newRange = YAutoScalingUtilities.CalculateRange(this.m_traceArray.Value, this.m_YScaleRefPos);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(newRange, this.m_YScaleDiv))
                {
                    this.m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(newRange);
                }
            }
        }
    }

    /// <summary>
    /// EVM division, driven by the EvmChipV trace through the same check-then-set steps.
    /// </summary>
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;
        private IEnumParameter m_YScaleRefPos;
        private SAListParameter<float> m_traceArray;

        private static Type[] m_sups = new Type[] { typeof(YAutoScalingEvmDepInfo), typeof(TraceUpdatedDepInfo) };

        public YScaleDivEvmDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivEvmErr), m_sups)
        {
            this.m_YScaleDiv = (IDoubleParameter)(this._externalObj);
            this.m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefEvmErr);
            this.m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmErr);
            this.m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmErr);
            this.m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.EvmChipV);
        }

        public override void Adjust()
        {
            // No instigator means no change.
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_YAutoScaling.Value)
            {
                double newRange = YAutoScalingUtilities.CalculateRange(this.m_traceArray.Value, this.m_YScaleRefPos);

                // Only a range the helper accepts changes the EVM division.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(newRange, this.m_YScaleDiv))
                {
                    this.m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(newRange);
                }
            }
        }
    }


    /// <summary>
    /// Sets the magnitude-error y reference from the view's division rather than from the trace.
    /// Its type list names the reference-position, division and auto-switch types whose values
    /// Adjust reads.
    /// </summary>
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        private static Type[] m_sups = new Type[] { typeof(YScaleRefPosMagErrorDepInfo), 
                                                    typeof(YScaleDivMagErrorDepInfo), 
                                                    typeof(YAutoScalingMagErrorDepInfo) };
        public YScaleRefMagErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefMagErr), m_sups)
        {
            this.m_YScaleRef = (IDoubleParameter)this._externalObj;
            this.m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosMagErr);
            this.m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoMagErr);
            this.m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivMagErr);
        }

        public override void Adjust()
        {
            // Returns without touching the reference when the resolver's Instigator is null.
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_YAutoScaling.Value)
            {
                // Reads the division at call time, so a division just written by
                // YScaleDivMagErrorDepInfo feeds straight into the new reference; with auto
                // scaling off, the reference is left as the user set it.
                this.m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(
                    this.m_YScaleDiv.Value, this.m_YScaleRefPos);
            }
        }
    }
    /// <summary>
    /// Dependencym info for Phase Error view YScaleRefPhaseError
    /// </summary>
    public class YScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;
        private static Type[] m_sups = new Type[] { typeof(YScaleRefPosPhaseErrorDepInfo), 
                                                    typeof(YScaleDivPhaseErrorDepInfo), 
                                                    typeof(YAutoScalingPhaseErrorDepInfo) };

        /// <summary>
        /// Phase-error counterpart, reading the phase-error division, reference position and auto
        /// flag.
        /// </summary>
        public YScaleRefPhaseErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefPhaseErr), m_sups)
        {
            this.m_YScaleRef = (IDoubleParameter)this._externalObj;
            this.m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosPhaseErr);
            this.m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoPhaseErr);
            this.m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivPhaseErr);
        }

        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_YAutoScaling.Value)
            {
                // The reference follows the phase-error division's current value and the reference
                // position.
                this.m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(
                    this.m_YScaleDiv.Value, this.m_YScaleRefPos);
            }
        }
    }



    /// <summary>
    /// EVM counterpart of the reference classes, reading the EVM division, reference position and
    /// auto flag.
    /// </summary>
    public class YScaleRefEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        private static Type[] m_sups = new Type[] { typeof(YScaleRefPosEvmDepInfo),
                                                    typeof(YScaleDivEvmDepInfo),
                                                    typeof(YAutoScalingEvmDepInfo) };
        public YScaleRefEvmDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefEvmErr), m_sups)
        {
            this.m_YScaleRef = (IDoubleParameter)this._externalObj;
            this.m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmErr);
            this.m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmErr);
            this.m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivEvmErr);
        }

        public override void Adjust()
        {
            // The same Instigator guard as the other classes, written as a block.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            if (this.m_YAutoScaling.Value)
            {
                // The EVM reference is derived from the EVM division value current at this moment.
                this.m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(
                    this.m_YScaleDiv.Value, this.m_YScaleRefPos);
            }
        }
    }

    /// <summary>
    /// Dependencym info for Mag Error view YScaleRefPosMagError
    /// </summary>
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registers only the magnitude-error reference-position enum with no type list;
        /// YScaleRefMagErrorDepInfo names this type in its own list.
        /// </summary>
        public YScaleRefPosMagErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosMagErr))
        {
        }
    }

    /// <summary>
    /// Dependencym info for Phase Error view YScaleRefPosPhaseError
    /// </summary>
    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Phase-error reference position, registered the same way and named by
        /// YScaleRefPhaseErrorDepInfo.
        /// </summary>
        public YScaleRefPosPhaseErrorDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosPhaseErr))
        {
        }
    }

    /// <summary>
    /// Dependencym info for EVM view YScaleRefPosEvm
    /// </summary>
    public class YScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// EVM reference position, registered the same way and named by YScaleRefEvmDepInfo.
        /// </summary>
        public YScaleRefPosEvmDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmErr))
        {
        }
    }

    /// <summary>
    /// Dependencym info for EVM Symbol view YAutoScalingEVM
    /// </summary>
    public class YAutoScalingEVMSymbolDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = new Type[] { typeof(YScaleDivEVMSymbolDepInfo), typeof(YScaleRefEVMSymbolDepInfo) };

        /// <summary>
        /// The direct cast throws InvalidCastException when a non-null entry under the key is not
        /// an IBooleanParameter.
        /// </summary>
        public YAutoScalingEVMSymbolDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.YScaleAutoEvmSymb], m_sups)
        {
        }
    }

    /// <summary>
    /// Dependencym info for EVM Carrier view YAutoScalingEVM
    /// </summary>
    public class YAutoScalingEVMCarrDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Carrier-view switch, built the same way and naming the carrier division and reference
        /// types.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(YScaleDivEVMCarrDepInfo), typeof(YScaleRefEVMCarrDepInfo) };

        public YAutoScalingEVMCarrDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.YScaleAutoEvmCarr], m_sups)
        {
        }
    }

    /// <summary>
    /// Recomputes the EVM-symbol y division from the SmoothedEvmSymbolV trace with the same
    /// check-then-set steps as the other division classes.
    /// </summary>
    public class YScaleDivEVMSymbolDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;
        private IEnumParameter m_YScaleRefPos;
        private SAListParameter<float> m_traceArray;

        /// <summary>
        /// Names the EVM-symbol auto switch, which lists this type back, and the trace-update type.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(YAutoScalingEVMSymbolDepInfo), typeof(TraceUpdatedDepInfo) };

        public YScaleDivEVMSymbolDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleDivEvmSymb], m_sups)
        {
            this.m_YScaleDiv = (IDoubleParameter)(this._externalObj);
            this.m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefEvmSymb);
            this.m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmSymb);
            this.m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmSymb);
            this.m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.SmoothedEvmSymbolV);
        }

        public override void Adjust()
        {
            // No instigator means the division keeps its value.
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_YAutoScaling.Value)
            {
                // The range comes from the smoothed symbol trace together with the reference
                // position.
                double newRange = YAutoScalingUtilities.CalculateRange(this.m_traceArray.Value, this.m_YScaleRefPos);

                // Only a range the helper accepts replaces the current EVM-symbol division.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(newRange, this.m_YScaleDiv))
                {
                    this.m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(newRange);
                }
            }
        }
    }
}
