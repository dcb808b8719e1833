/*
 * Keeps the x-axis scale settings of the WLAN EVM traces consistent through dependency-info
 * objects. Each trace has four classes: an auto-switch class around its boolean auto-scale flag, a
 * division class around its scale-per-division double, a reference class around its reference
 * double, and an enum wrapper for the reference position. The auto-switch and value classes name
 * each other in their static type arrays, and the value classes also name the length, offset or
 * subcarrier-count infos they read. When Adjust runs, each value class hands those inputs to
 * XScaleUtilities. The magnitude, phase, EVM and EVM-symbol traces use the result length and
 * measurement offset, while the carrier-based traces use the total subcarrier count.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Wraps the magnitude-error auto-scale flag. Its type array lists the division and reference
    /// infos of the same trace, and both of those list this type back, so the three classes refer
    /// to one another.
    /// </summary>
    public class XAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Static, so all instances share one array. It can be used in the base-constructor call
        /// because static initializers run before any instance constructor.
        /// </summary>
        private static Type[] m_sups = { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) };

        /// <summary>
        /// The direct cast throws InvalidCastException if the entry under XScaleAutoMag is not an
        /// IBooleanParameter, while a null entry passes through the cast as null.
        /// </summary>
        public XAutoScalingMagErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoMag], m_sups)
        {
        }
    }

    /// <summary>
    /// Same shape as the magnitude-error auto switch, keyed by XScaleAutoPhase and paired with the
    /// phase-error division and reference infos.
    /// </summary>
    public class XAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) };

        public XAutoScalingPhaseErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoPhase], m_sups)
        {
        }
    }

    /// <summary>
    /// EVM auto switch, keyed by XScaleAutoEvm and paired with XScaleDivEvmDepInfo and
    /// XScaleRefEvmDepInfo.
    /// </summary>
    public class XAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) };

        public XAutoScalingEvmDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoEvm], m_sups)
        {
        }
    }

    /// <summary>
    /// Owns the magnitude-error scale-per-division parameter and recomputes it from the magnitude
    /// auto flag and the actual result length.
    /// </summary>
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lists the auto-switch type and the result-length info, which are the two inputs that
        /// SetScaleDivValue reads in Adjust.
        /// </summary>
        private static Type[] m_sups = { typeof(XAutoScalingMagErrorDepInfo), typeof(ActuralResultLenDepInfo) };
        /// <summary>
        /// Same object the base stores as _externalObj, kept here with its concrete interface type
        /// so Adjust needs no cast.
        /// </summary>
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_resultLen;

        /// <summary>
        /// The owned parameter comes from the dictionary indexer with a cast, and the two inputs
        /// come from SafeGet with the types they must have.
        /// </summary>
        public XScaleDivMagErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivMag], info, m_sups)
        {
            // Read after the base constructor has run, so it holds the very parameter passed to
            // base above.
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoMag);
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            // Returns without touching the division value when the resolver has no Instigator, so
            // a recalculation happens only in a pass that some object started.
            if (_dependencyResolver.Instigator == null)
                return;

            // For this trace the call receives the XScaleAutoMag flag, the ActuralResultLen
            // parameter and the XScaleDivMag parameter, in that order.
            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_resultLen, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Phase-error counterpart of the magnitude-error division info, keyed by XScaleDivPhase and
    /// driven by XScaleAutoPhase.
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XAutoScalingPhaseErrorDepInfo), typeof(ActuralResultLenDepInfo) };
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_resultLen;

        public XScaleDivPhaseErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivPhase], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            // Takes the phase auto flag, not the magnitude one. Fetching another trace's flag here
            // would tie this trace's division to that trace's switch.
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoPhase);
            // ActuralResultLen is one entry shared by the magnitude, phase, EVM and EVM-symbol
            // infos, so all four groups read the same length.
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_resultLen, m_xScaleDiv);
        }
    }

    /// <summary>
    /// EVM division info, built like the other symbol-based division infos around XScaleDivEvm and
    /// XScaleAutoEvm.
    /// </summary>
    public class XScaleDivEvmDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XAutoScalingEvmDepInfo), typeof(ActuralResultLenDepInfo) };
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_resultLen;

        public XScaleDivEvmDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivEvm], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvm);
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            // The same Instigator guard as the magnitude and phase division infos, so an Adjust
            // without an instigator leaves XScaleDivEvm unchanged.
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_resultLen, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Owns the magnitude-error reference value and recomputes it from the auto flag, the
    /// measurement offset, the result length and the reference-position enum.
    /// </summary>
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Four types, two more than the division info lists: the reference-position info and
        /// MeasOffsetDepInfo add the inputs that only the reference calculation reads.
        /// </summary>
        private static Type[] m_sups = { typeof(XScaleRefPosMagErrorDepInfo), 
                                         typeof(XAutoScalingMagErrorDepInfo), 
                                         typeof(MeasOffsetDepInfo),
                                         typeof(ActuralResultLenDepInfo)};
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        /// <summary>
        /// Kept as a parameter but passed to SetScaleRefValue through its Value, so each Adjust
        /// reads the offset as it stands at that moment.
        /// </summary>
        private IIntParameter m_MeasOffset;
        private IIntParameter m_resultLen;

        public XScaleRefMagErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefMag], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosMag);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoMag);
            m_MeasOffset = info.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            // Argument order is auto flag, offset value, result-length parameter, position enum,
            // then the reference parameter being set.
            XScaleUtilities.SetScaleRefValue(
                    m_xAutoScaling, m_MeasOffset.Value,
                    m_resultLen, m_xScaleRefPos, m_xScaleRef
                );
        }
    }

    /// <summary>
    /// Phase-error reference info, the same as the magnitude-error one but with the phase position
    /// enum and phase auto flag.
    /// </summary>
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleRefPosPhaseErrorDepInfo), 
                                         typeof(XAutoScalingPhaseErrorDepInfo), 
                                         typeof(MeasOffsetDepInfo),                                         
                                         typeof(ActuralResultLenDepInfo) };
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_MeasOffset;
        private IIntParameter m_resultLen;

        public XScaleRefPhaseErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefPhase], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            // Each trace fetches its own position key, so the phase reference reads
            // XScaleRefPosPhase and not another trace's position.
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosPhase);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoPhase);
            m_MeasOffset = info.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetScaleRefValue(
                    m_xAutoScaling, m_MeasOffset.Value,
                    m_resultLen, m_xScaleRefPos, m_xScaleRef
                );
        }
    }

    /// <summary>
    /// EVM reference info, built from XScaleRefEvm, XScaleRefPosEvm and XScaleAutoEvm plus the
    /// shared offset and length.
    /// </summary>
    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleRefPosEvmDepInfo), 
                                         typeof(XAutoScalingEvmDepInfo), 
                                         typeof(MeasOffsetDepInfo),
                                         typeof(ActuralResultLenDepInfo) };
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_MeasOffset;
        private IIntParameter m_resultLen;

        public XScaleRefEvmDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefEvm], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            // The position enum fetched here is the same parameter that XScaleRefPosEvmDepInfo
            // wraps through the same key.
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvm);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvm);
            m_MeasOffset = info.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetScaleRefValue(
                    m_xAutoScaling, m_MeasOffset.Value,
                    m_resultLen, m_xScaleRefPos, m_xScaleRef
                );
        }
    }

    /// <summary>
    /// Base for the per-trace reference-position infos. It only hands the enum parameter to
    /// DataObjDepInfo, with no type array and no Adjust override, so it does no recalculation of
    /// its own.
    /// </summary>
    public class XScaleRefPosDepInfo : DataObjDepInfo
    {
        public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    /// <summary>
    /// The position subclasses differ only in the key they fetch. Each reference info lists one of
    /// them by type, which is why each trace has a distinct class.
    /// </summary>
    public class XScaleRefPosMagErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosMagErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosMag))
        {
        }
    }

    public class XScaleRefPosPhaseErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosPhase))
        {
        }
    }

    public class XScaleRefPosEvmDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEvmDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvm))
        {
        }
    }

    /// <summary>
    /// Auto switch for the per-symbol EVM trace, keyed by XScaleAutoEvmSymbol and paired with its
    /// division and reference infos.
    /// </summary>
    public class XAutoScalingEVMSymbolDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleDivEVMSymbolDepInfo), typeof(XScaleRefEVMSymbolDepInfo) };

        public XAutoScalingEVMSymbolDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoEvmSymbol], m_sups)
        {
        }
    }

    /// <summary>
    /// Auto switch for the per-carrier EVM trace. Its division and reference infos take their
    /// length from TotalSubCarrierNum instead of the result length.
    /// </summary>
    public class XAutoScalingEVMCarrDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleDivEVMCarrDepInfo), typeof(XScaleRefEVMCarrDepInfo) };

        public XAutoScalingEVMCarrDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoEvmCarrier], m_sups)
        {
        }
    }

    /// <summary>
    /// Per-symbol EVM division info, the same symbol-based pattern with the shared
    /// ActuralResultLen.
    /// </summary>
    public class XScaleDivEVMSymbolDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XAutoScalingEVMSymbolDepInfo), typeof(ActuralResultLenDepInfo) };
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_resultLen;

        public XScaleDivEVMSymbolDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivEvmSymbol], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmSymbol);
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_resultLen, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Per-carrier EVM division info. It passes the subcarrier-count parameter where the
    /// symbol-based traces pass the result length, to the same SetScaleDivValue.
    /// </summary>
    public class XScaleDivEVMCarrDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lists TotalSubCarrierNumDepInfo in the place where the symbol-based division infos list
        /// ActuralResultLenDepInfo.
        /// </summary>
        private static Type[] m_sups = { typeof(XAutoScalingEVMCarrDepInfo), typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleDivEVMCarrDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivEvmCarrier], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmCarrier);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            // Unlike most Adjust methods here, this one has no Instigator check, so
            // SetScaleDivValue runs on every call, including when Instigator is null.
            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_subCarrNum, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Per-symbol EVM reference info, built like the magnitude-error one with its own position enum
    /// and auto flag and the shared offset and length.
    /// </summary>
    public class XScaleRefEVMSymbolDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleRefPosEVMSymbolDepInfo), 
                                         typeof(XAutoScalingEVMSymbolDepInfo), 
                                         typeof(MeasOffsetDepInfo),
                                         typeof(ActuralResultLenDepInfo) };
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_MeasOffset;
        private IIntParameter m_resultLen;

        public XScaleRefEVMSymbolDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefEvmSymbol], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmSymbol);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmSymbol);
            m_MeasOffset = info.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_resultLen = info.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            // Same argument order as the other SetScaleRefValue calls, with the measurement offset
            // read as a plain int at call time.
            XScaleUtilities.SetScaleRefValue(
                    m_xAutoScaling, m_MeasOffset.Value,
                    m_resultLen, m_xScaleRefPos, m_xScaleRef
                );
        }
    }

    /// <summary>
    /// Per-carrier EVM reference info. It lists no MeasOffsetDepInfo and calls
    /// SetCarrScaleRefValue, which takes no offset argument.
    /// </summary>
    public class XScaleRefEVMCarrDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleRefPosEVMCarrDepInfo), 
                                         typeof(XAutoScalingEVMCarrDepInfo), 
                                         typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleRefEVMCarrDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefEvmCarrier], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmCarrier);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmCarrier);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            // Also runs with no Instigator check, like the per-carrier division info. Argument
            // order is auto flag, subcarrier-count parameter, position enum, then the reference
            // parameter.
            XScaleUtilities.SetCarrScaleRefValue(
                    m_xAutoScaling, m_subCarrNum,
                    m_xScaleRefPos, m_xScaleRef
                );
        }
    }

    /// <summary>
    /// Position wrapper for the per-symbol EVM trace, listed by XScaleRefEVMSymbolDepInfo.
    /// </summary>
    public class XScaleRefPosEVMSymbolDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEVMSymbolDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmSymbol))
        {
        }
    }

    /// <summary>
    /// Position wrapper for the per-carrier EVM trace, listed by XScaleRefEVMCarrDepInfo.
    /// </summary>
    public class XScaleRefPosEVMCarrDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEVMCarrDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmCarrier))
        {
        }
    }

    /// <summary>
    /// The gain-imbalance, quad-skew and impairment-view groups follow the carrier-based pattern:
    /// subcarrier count as length, no offset, and SetCarrScaleRefValue for the reference.
    /// </summary>
    public class XAutoScalingGainImbalanceDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleDivGainImbalanceDepInfo), typeof(XScaleRefGainImbalanceDepInfo) };

        public XAutoScalingGainImbalanceDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoGainImbalance], m_sups)
        {
        }
    }

    /// <summary>
    /// Auto switch for the quad-skew group, keyed by XScaleAutoQuadSkew.
    /// </summary>
    public class XAutoScalingQuadSkewDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleDivQuadSkewDepInfo), typeof(XScaleRefQuadSkewDepInfo) };

        public XAutoScalingQuadSkewDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoQuadSkew], m_sups)
        {
        }
    }

    public class XAutoScalingEVMCarrImpairDepInfo : AutoSwitchDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleDivEVMCarrImpairDepInfo), typeof(XScaleRefEVMCarrImpairDepInfo) };

        /// <summary>
        /// XScaleAutoEvmCarrierforImpairView is a different key from XScaleAutoEvmCarrier, so this
        /// group and the per-carrier EVM group read their auto flags from separate entries.
        /// </summary>
        public XAutoScalingEVMCarrImpairDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoEvmCarrierforImpairView], m_sups)
        {
        }
    }

    /// <summary>
    /// Gain-imbalance division info. Unlike the per-carrier EVM division info, its Adjust keeps the
    /// Instigator check.
    /// </summary>
    public class XScaleDivGainImbalanceDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XAutoScalingGainImbalanceDepInfo), typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleDivGainImbalanceDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivGainImbalance], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoGainImbalance);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            // Passes the XScaleAutoGainImbalance flag, the TotalSubCarrierNum parameter and
            // XScaleDivGainImbalance, so the division follows the subcarrier count.
            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_subCarrNum, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Quad-skew division info, the same as gain imbalance but keyed by XScaleDivQuadSkew and
    /// XScaleAutoQuadSkew.
    /// </summary>
    public class XScaleDivQuadSkewDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XAutoScalingQuadSkewDepInfo), typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleDivQuadSkewDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivQuadSkew], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoQuadSkew);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_subCarrNum, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Impairment-view per-carrier EVM division info. It owns XScaleDivEvmCarrierforImpairView, a
    /// parameter separate from XScaleDivEvmCarrier.
    /// </summary>
    public class XScaleDivEVMCarrImpairDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XAutoScalingEVMCarrImpairDepInfo), typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleDivEVMCarrImpairDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleDivEvmCarrierforImpairView], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmCarrierforImpairView);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_subCarrNum, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Gain-imbalance reference info. It uses the carrier-based reference call, and unlike the
    /// per-carrier EVM reference it returns early when Instigator is null.
    /// </summary>
    public class XScaleRefGainImbalanceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Three types: the position info, the auto switch and the subcarrier-count info. No offset
        /// type is listed because the carrier-based call takes no offset.
        /// </summary>
        private static Type[] m_sups = { typeof(XScaleRefPosGainImbalanceDepInfo), 
                                         typeof(XAutoScalingGainImbalanceDepInfo), 
                                         typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleRefGainImbalanceDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefGainImbalance], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosGainImbalance);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoGainImbalance);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetCarrScaleRefValue(
                    m_xAutoScaling, m_subCarrNum,
                    m_xScaleRefPos, m_xScaleRef
                );
        }
    }

    /// <summary>
    /// Quad-skew reference info, the same as gain imbalance with the quad-skew position, auto flag
    /// and reference keys.
    /// </summary>
    public class XScaleRefQuadSkewDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleRefPosQuadSkewDepInfo), 
                                         typeof(XAutoScalingQuadSkewDepInfo), 
                                         typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleRefQuadSkewDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefQuadSkew], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosQuadSkew);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoQuadSkew);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            XScaleUtilities.SetCarrScaleRefValue(
                    m_xAutoScaling, m_subCarrNum,
                    m_xScaleRefPos, m_xScaleRef
                );
        }
    }

    /// <summary>
    /// Impairment-view per-carrier EVM reference info, reading its own position, auto flag and
    /// reference keys plus the shared subcarrier count.
    /// </summary>
    public class XScaleRefEVMCarrImpairDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(XScaleRefPosEVMCarrImpairDepInfo), 
                                         typeof(XAutoScalingEVMCarrImpairDepInfo), 
                                         typeof(TotalSubCarrierNumDepInfo) };
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        public XScaleRefEVMCarrImpairDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.XScaleRefEvmCarrierforImpairView], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmCarrierforImpairView);
            m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmCarrierforImpairView);
            m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            // Runs only when an Instigator is set, passing the impairment-view auto flag,
            // subcarrier count, position enum and reference parameter.
            XScaleUtilities.SetCarrScaleRefValue(
                    m_xAutoScaling, m_subCarrNum,
                    m_xScaleRefPos, m_xScaleRef
                );
        }
    }
}
