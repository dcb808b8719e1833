/*
 * Ties the Y-axis scale settings of several WLAN EVM result views to a dependency resolver: EVM
 * versus carrier, EVM versus symbol, the IQ impairment carrier view, quadrature skew, gain
 * imbalance, the Pre and Freq Error view and the unused tone error view. Each view has up to four
 * dependency infos. A per-division info derives a scale per division from the view's trace. A
 * reference info derives the reference level from that division and the reference position. A
 * reference-position info only wraps its enum, and an autoscale switch lists the division and
 * reference infos. Every Adjust does nothing unless the resolver has an instigator and the view's
 * autoscale flag is true, and all scale arithmetic is delegated to YAutoScalingUtilities.
 */
using Common.DR;
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.WlanEvm
{
    #region Added for 11ax-DbuildPlatform
    #region EVM Versus Carrier

    /// <summary>
    /// Keeps the EVM-versus-carrier scale per division matched to the spread of the carrier EVM
    /// trace while autoscaling is on.
    /// </summary>
    public class YScaleDivEVMCarrDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// These are the related dependency infos handed to the base with this parameter: the
        /// view's autoscale switch and the trace-update info, so the division value is linked to
        /// both the switch and new trace data.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YAutoScalingEVMCarrDepInfo),
            typeof(TraceUpdatedDepInfo)
        };

        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;    // Use Y Autoscaling
        private IEnumParameter m_YScaleRefPos;      // Y Scale Ref Position 
        /// <summary>
        /// This holds the carrier EVM trace, whose values set the division, and it is read again on
        /// each Adjust rather than cached.
        /// </summary>
        private SAListParameter<float> m_traceArray;
        public YScaleDivEVMCarrDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleDivEvmCarr], m_sups)
        {
            // The base constructor was given the per-division parameter itself, so it is read back
            // from the base field instead of being looked up a second time.
            m_YScaleDiv = (IDoubleParameter)_externalObj;
            m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefEvmCarr);
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmCarr);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmCarr);
            m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.EvmCarrierV);
        }

        /// <summary>
        /// Adjust computes the trace's range relative to the reference position. It writes a new
        /// division only when CheckIfAdjustNeeded reports that the current division does not fit
        /// that range, so a division that already fits is kept.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // At least two trace points are needed to form a range, so an empty or
                // single-point trace leaves the division unchanged.
                if (m_YAutoScaling.Value && m_traceArray.Value.Length > 1)
                {
                    double range = YAutoScalingUtilities.CalculateRange(m_traceArray.Value, m_YScaleRefPos);
                    if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_YScaleDiv))
                    {
                        // The new division comes only from the range, and the reference is not
                        // touched here because the reference info derives it from this division.
                        m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Derives the EVM-versus-carrier reference level from the current scale per division and the
    /// reference position while autoscaling is on.
    /// </summary>
    public class YScaleRefEVMCarrDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// Listing the division info ties the reference to the division, so the reference can
        /// follow a division that was recalculated from the trace; the position and switch infos
        /// are listed for the same reason.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleRefPosEVMCarrDepInfo),
            typeof(YScaleDivEVMCarrDepInfo),
            typeof(YAutoScalingEVMCarrDepInfo)
        };

        public YScaleRefEVMCarrDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleRefEvmCarr], m_sups)
        {
            // This is the reference parameter the base was constructed with, and the other three
            // values are looked up by this view's own names.
            m_YScaleRef = (IDoubleParameter)_externalObj;
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmCarr);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmCarr);
            m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivEvmCarr);
        }

        /// <summary>
        /// Adjust needs no trace data, because the reference is a function of the division and the
        /// position setting only.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value)
                {
                    // With autoscale on, any reference the user entered is overwritten each time
                    // this runs with an instigator; with autoscale off, the user's reference is
                    // left alone.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }

    }

    /// <summary>
    /// Wraps the EVM-versus-carrier reference-position enum with no related infos of its own, and
    /// the reference info lists it while the division info reads it.
    /// </summary>
    public class YScaleRefPosEVMCarrDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEVMCarrDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmCarr))
        {
        }
    }

    #endregion
    #region EVM Versus Symbols
    /// <summary>
    /// Applies the same reference rule as the carrier view to the EVM-versus-symbol scale
    /// parameters, which are all fetched under the symbol-view names.
    /// </summary>
    public class YScaleRefEVMSymbolDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// The reference is linked to the symbol view's position, division and autoscale infos, so
        /// a change in any of them concerns this reference.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleRefPosEVMSymbolDepInfo),
            typeof(YScaleDivEVMSymbolDepInfo),
            typeof(YAutoScalingEVMSymbolDepInfo)
        };

        public YScaleRefEVMSymbolDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleRefEvmSymb], m_sups)
        {
            // The reference parameter is read back from the base, and the position, autoscale flag
            // and division are fetched by their symbol-view names.
            m_YScaleRef = (IDoubleParameter)_externalObj;
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmSymb);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmSymb);
            m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivEvmSymb);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value)
                {
                    // The symbol-view reference is recomputed from the symbol-view division, and
                    // the carrier-view parameters play no part in it.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }

    }

    /// <summary>
    /// Wraps the EVM-versus-symbol reference-position enum and lists no related infos.
    /// </summary>
    public class YScaleRefPosEVMSymbolDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEVMSymbolDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmSymb))
        {
        }
    }

    #endregion
    #endregion
    #region EVMIQOffsetPlotImpairView

    /// <summary>
    /// Derives the reference level of the EVM-versus-carrier plot in the IQ impairment view. It has
    /// its own division, position and autoscale parameters, separate from the plain carrier view.
    /// </summary>
    public class YScaleRefEVMCarrIQImpairDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// The reference is linked to the impairment view's position, division and autoscale infos,
        /// and not to the plain carrier view's infos.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleRefPosEVMCarrIQImpairDepInfo),
            typeof(YScaleDivEVMCarrIQImpairDepInfo),
            typeof(YAutoScalingEVMCarrIQImpairDepInfo)
        };

        public YScaleRefEVMCarrIQImpairDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleRefEvmCarrforImpairView], m_sups)
        {
            // The reference parameter is read back from the base, and the rest is fetched under
            // the "forImpairView" names.
            m_YScaleRef = (IDoubleParameter)_externalObj;
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmCarrforImpairView);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmCarrforImpairView);
            m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivEvmCarrforImpairView);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value)
                {
                    // With autoscale on, the reference is set from the impairment view's current
                    // division and position, which replaces any value the user entered.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }

    }

    /// <summary>
    /// Wraps the impairment view's reference-position enum, which is read by both the reference and
    /// division infos of that view.
    /// </summary>
    public class YScaleRefPosEVMCarrIQImpairDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEVMCarrIQImpairDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmCarrforImpairView))
        {
        }
    }

    /// <summary>
    /// This is the autoscale switch of the IQ impairment carrier view. It is built on
    /// AutoSwitchDepInfo and linked to that view's division and reference infos, which both test
    /// its flag before changing anything.
    /// </summary>
    public class YAutoScalingEVMCarrIQImpairDepInfo : AutoSwitchDepInfo
    {
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleDivEVMCarrIQImpairDepInfo),
            typeof(YScaleRefEVMCarrIQImpairDepInfo)
        };

        public YAutoScalingEVMCarrIQImpairDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.YScaleAutoEvmCarrforImpairView], m_sups)
        {
        }
    }

    /// <summary>
    /// Sets the scale per division of the impairment view's carrier plot from the trace range while
    /// autoscaling is on.
    /// </summary>
    public class YScaleDivEVMCarrIQImpairDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The division is linked to its own view's autoscale switch and to the shared trace-update
        /// info.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YAutoScalingEVMCarrIQImpairDepInfo),
            typeof(TraceUpdatedDepInfo)
        };

        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;    // Use Y Autoscaling
        private IEnumParameter m_YScaleRefPos;      // Y Scale Ref Position 
        private SAListParameter<float> m_traceArray;
        public YScaleDivEVMCarrIQImpairDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleDivEvmCarrforImpairView], m_sups)
        {
            // The division parameter is read back from the base, and the remaining parameters are
            // fetched under the impairment-view names.
            m_YScaleDiv = (IDoubleParameter)_externalObj;
            m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefEvmCarrforImpairView);
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmCarrforImpairView);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoEvmCarrforImpairView);
            // This reads the same carrier EVM trace key as the plain carrier view, so both plots
            // scale from one trace while keeping separate scale parameters.
            m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.EvmCarrierV);
        }
        public override void Adjust()
        {
            // Adjust follows the same steps as the plain carrier division: it needs an instigator,
            // autoscale on and at least two trace points, and it writes only when
            // CheckIfAdjustNeeded returns true.
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value && m_traceArray.Value.Length > 1)
                {
                    double range = YAutoScalingUtilities.CalculateRange(m_traceArray.Value, m_YScaleRefPos);
                    if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_YScaleDiv))
                    {
                        m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    }
                }
            }
        }
    }
    #endregion

    #region QuadSkewView
    /// <summary>
    /// Derives the reference level of the quadrature skew view from its scale per division and
    /// reference position while autoscaling is on.
    /// </summary>
    public class YScaleRefQuadSkewDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// The reference is linked to the quadrature skew position, division and autoscale infos.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleRefPosQuadSkewDepInfo),
            typeof(YScaleDivQuadSkewDepInfo),
            typeof(YAutoScalingQuadSkewDepInfo)
        };

        public YScaleRefQuadSkewDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleRefQuadSkew], m_sups)
        {
            // The reference parameter is read back from the base, and the other three values are
            // fetched by the quadrature skew names.
            m_YScaleRef = (IDoubleParameter)_externalObj;
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosQuadSkew);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoQuadSkew);
            m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivQuadSkew);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value)
                {
                    // The reference is recalculated from the division as it stands now, so the
                    // division must already hold its new value if the reference is to match the
                    // latest trace.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }

    }

    /// <summary>
    /// Wraps the quadrature skew reference-position enum and lists no related infos.
    /// </summary>
    public class YScaleRefPosQuadSkewDepInfo : DataObjDepInfo
    {
        public YScaleRefPosQuadSkewDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosQuadSkew))
        {
        }
    }

    /// <summary>
    /// This is the autoscale switch of the quadrature skew view, linked to that view's division and
    /// reference infos.
    /// </summary>
    public class YAutoScalingQuadSkewDepInfo : AutoSwitchDepInfo
    {
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleDivQuadSkewDepInfo),
            typeof(YScaleRefQuadSkewDepInfo)
        };

        public YAutoScalingQuadSkewDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.YScaleAutoQuadSkew], m_sups)
        {
        }
    }

    /// <summary>
    /// Sets the quadrature skew scale per division from the range of the IQ quadrature error trace
    /// while autoscaling is on.
    /// </summary>
    public class YScaleDivQuadSkewDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The division is linked to the quadrature skew autoscale switch and to the trace-update
        /// info.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YAutoScalingQuadSkewDepInfo),
            typeof(TraceUpdatedDepInfo)
        };

        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;    // Use Y Autoscaling
        private IEnumParameter m_YScaleRefPos;      // Y Scale Ref Position 
        private SAListParameter<float> m_traceArray;
        public YScaleDivQuadSkewDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleDivQuadSkew], m_sups)
        {
            m_YScaleDiv = (IDoubleParameter)_externalObj;
            m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefQuadSkew);
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosQuadSkew);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoQuadSkew);
            // The range comes from the quadrature error trace, not from the EVM trace used by the
            // carrier views.
            m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqQuarErrorV);            
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // An empty or single-point quadrature error trace, or autoscale off, leaves the
                // division as it is.
                if (m_YAutoScaling.Value && m_traceArray.Value.Length > 1)
                {
                    double range = YAutoScalingUtilities.CalculateRange(m_traceArray.Value, m_YScaleRefPos);
                    if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_YScaleDiv))
                    {
                        m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    }
                }
            }
        }
    }
    #endregion

    #region GainImbalanceView
    /// <summary>
    /// Derives the reference level of the gain imbalance view from its scale per division and
    /// reference position while autoscaling is on.
    /// </summary>
    public class YScaleRefGainImbalanceDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// The reference is linked to the gain imbalance position, division and autoscale infos.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleRefPosGainImbalanceDepInfo),
            typeof(YScaleDivGainImbalanceDepInfo),
            typeof(YAutoScalingGainImbalanceDepInfo)
        };

        public YScaleRefGainImbalanceDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleRefGainImbalance], m_sups)
        {
            // The reference parameter is read back from the base, and the rest is fetched by the
            // gain imbalance names.
            m_YScaleRef = (IDoubleParameter)_externalObj;
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosGainImbalance);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoGainImbalance);
            m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivGainImbalance);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value)
                {
                    // The reference follows whatever division the division info last wrote,
                    // including the fixed 0.05 used for small ranges.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }

    }

    /// <summary>
    /// Wraps the gain imbalance reference-position enum and lists no related infos.
    /// </summary>
    public class YScaleRefPosGainImbalanceDepInfo : DataObjDepInfo
    {
        public YScaleRefPosGainImbalanceDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosGainImbalance))
        {
        }
    }

    /// <summary>
    /// This is the autoscale switch of the gain imbalance view, linked to that view's division and
    /// reference infos.
    /// </summary>
    public class YAutoScalingGainImbalanceDepInfo : AutoSwitchDepInfo
    {
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleDivGainImbalanceDepInfo),
            typeof(YScaleRefGainImbalanceDepInfo)
        };

        public YAutoScalingGainImbalanceDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.YScaleAutoGainImbalance], m_sups)
        {
        }
    }

    /// <summary>
    /// Sets the gain imbalance scale per division from the range of the IQ gain imbalance trace.
    /// Unlike the other views, it uses a fixed minimum step for small ranges.
    /// </summary>
    public class YScaleDivGainImbalanceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The division is linked to the gain imbalance autoscale switch and to the trace-update
        /// info.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YAutoScalingGainImbalanceDepInfo),
            typeof(TraceUpdatedDepInfo)
        };

        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;    // Use Y Autoscaling
        private IEnumParameter m_YScaleRefPos;      // Y Scale Ref Position 
        private SAListParameter<float> m_traceArray;
        public YScaleDivGainImbalanceDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleDivGainImbalance], m_sups)
        {
            m_YScaleDiv = (IDoubleParameter)_externalObj;
            m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefGainImbalance);
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosGainImbalance);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoGainImbalance);
            // The range comes from the IQ gain imbalance trace.
            m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqGainImbV);
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value && m_traceArray.Value.Length > 1)
                {
                    double range = YAutoScalingUtilities.CalculateRange(m_traceArray.Value, m_YScaleRefPos);
                    // The threshold below is checked only after CheckIfAdjustNeeded reports a
                    // misfit, so a division that already fits is never forced to 0.05.
                    if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_YScaleDiv))
                    {
                        // Any range up to and including 0.5 bypasses CalculateScaleDiv. For
                        // example, a range of 0.4 or exactly 0.5 gives a division of 0.05, while a
                        // range of 0.6 is passed to CalculateScaleDiv.
                        if (range <= 0.5)
                        {
                            m_YScaleDiv.Value = 0.05; // change div to .05 when range <=0.5
                        }
                        else
                        {
                            m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                        }
                    }
                }
            }
        }
    }
    #endregion
    #region Pre and Freq Error View
    /// <summary>
    /// Derives the reference level of the Pre and Freq Error view from its scale per division and
    /// reference position while autoscaling is on.
    /// </summary>
    public class YScaleRefPFEDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// The reference is linked to this view's position, division and autoscale infos.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleRefPosPFEDepInfo),
            typeof(YScaleDivPFEDepInfo),
            typeof(YAutoScalingPFEDepInfo)
        };

        public YScaleRefPFEDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleRefPFE], m_sups)
        {
            // The reference parameter is read back from the base, and the other values are fetched
            // by the PFE names.
            m_YScaleRef = (IDoubleParameter)_externalObj;
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosPFE);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoPFE);
            m_YScaleDiv = info.SafeGet<IDoubleParameter>(NameStrings.YScaleDivPFE);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_YAutoScaling.Value)
                {
                    // With autoscale on, any reference entered by the user is replaced by the
                    // value calculated from the division and position.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }

    }

    /// <summary>
    /// Wraps the Pre and Freq Error reference-position enum and lists no related infos.
    /// </summary>
    public class YScaleRefPosPFEDepInfo : DataObjDepInfo
    {
        public YScaleRefPosPFEDepInfo(IDataDictionary info)
            : base(info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosPFE))
        {
        }
    }

    /// <summary>
    /// This is the autoscale switch of the Pre and Freq Error view, linked to that view's division
    /// and reference infos.
    /// </summary>
    public class YAutoScalingPFEDepInfo : AutoSwitchDepInfo
    {
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleDivPFEDepInfo),
            typeof(YScaleRefPFEDepInfo)
        };

        public YAutoScalingPFEDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.YScaleAutoPFE], m_sups)
        {
        }
    }

    /// <summary>
    /// Sets the Pre and Freq Error scale per division from its trace range while autoscaling is on.
    /// </summary>
    public class YScaleDivPFEDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The division is linked to this view's autoscale switch and to the trace-update info.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YAutoScalingPFEDepInfo),
            typeof(TraceUpdatedDepInfo)
        };

        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;    // Use Y Autoscaling
        private IEnumParameter m_YScaleRefPos;      // Y Scale Ref Position 
        private SAListParameter<float> m_traceArray;
        public YScaleDivPFEDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleDivPFE], m_sups)
        {
            m_YScaleDiv = (IDoubleParameter)_externalObj;
            m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefPFE);
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosPFE);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoPFE);
            // The range comes from the OFDM Pre and Freq Error trace.
            m_traceArray = info.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV);
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // A trace with fewer than two points, or autoscale off, leaves the division
                // unchanged.
                if (m_YAutoScaling.Value && m_traceArray.Value.Length > 1)
                {
                    double range = YAutoScalingUtilities.CalculateRange(m_traceArray.Value, m_YScaleRefPos);
                    if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_YScaleDiv))
                    {
                        m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    }
                }
            }
        }
    }
    #endregion
    #region UnusedToneError View
    /// <summary>
    /// This is the autoscale switch of the unused tone error view, linked to that view's division
    /// and reference infos, whose types are named here.
    /// </summary>
    public class YAutoScalingUnusedToneErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// The reference info named here is listed in the same way as in the other views.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YScaleDivUnusedToneErrorDepInfo),
            typeof(YScaleRefUnusedToneErrorDepInfo)
        };

        /// <summary>
        /// The switch parameter is looked up by the unused tone error autoscale name and cast
        /// directly, as in the other views.
        /// </summary>
        public YAutoScalingUnusedToneErrorDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.YScaleAutoUnusedToneError], m_sups)
        {
        }
    }

    /// <summary>
    /// Sets the unused tone error scale per division from its trace range while autoscaling is on.
    /// </summary>
    public class YScaleDivUnusedToneErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The division is linked to this view's autoscale switch and to the trace-update info.
        /// </summary>
        static Type[] m_sups = new Type[]
        {
            typeof(YAutoScalingUnusedToneErrorDepInfo),
            typeof(TraceUpdatedDepInfo)
        };

        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;    // Use Y Autoscaling
        private IEnumParameter m_YScaleRefPos;      // Y Scale Ref Position 
        private SAListParameter<float> m_traceArray;
        public YScaleDivUnusedToneErrorDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info[NameStrings.YScaleDivUnusedToneError], m_sups)
        {
            // The division parameter is read back from the base, and the reference, position and
            // autoscale parameters are fetched by the unused tone error names.
            m_YScaleDiv = (IDoubleParameter)_externalObj;
            m_YScaleRef = info.SafeGet<IDoubleParameter>(NameStrings.YScaleRefUnusedToneError);
            m_YScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosUnusedToneError);
            m_YAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoUnusedToneError);
            // This trace is looked up by a string literal instead of a NameStrings entry, so the
            // literal must match the key under which the trace is stored.
            m_traceArray = info.SafeGet<SAListParameter<float>>("Ofdm11axUnusedToneErrorVsRuV");
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // The same guards as the other division infos apply: an instigator must be
                // present, autoscale must be on, and the trace must have at least two points.
                if (m_YAutoScaling.Value && m_traceArray.Value.Length > 1)
                {
                    double range = YAutoScalingUtilities.CalculateRange(m_traceArray.Value, m_YScaleRefPos);
                    if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_YScaleDiv))
                    {
                        // The division is written only when CheckIfAdjustNeeded rejects the
                        // current one for the computed range.
                        m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    }
                }
            }
        }
    }
    #endregion
}
