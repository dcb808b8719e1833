/*
 * Binds measurement display parameters for the X and Y axes of several trace views to the
 * dependency framework in Common.DR. The X division and reference infos for the auto-scaled views
 * recompute their value from the measurement interval, and the reference infos also use the
 * reference position, but only while their auto-scaling flag is true. Every one of them delegates
 * to the static helpers on XScaleDivDepInfo and XScaleRefDepInfo, so a change to those formulas
 * reaches every view at once. The CDP X reference is derived from its integer X division with no
 * auto-scaling check. Y auto-scaling infos share RhoYAutoScaleDepInfoBase, which skips work during
 * preset or when no instigator is set, and uses a changeable flag to decide whether to turn
 * auto-scaling off; classes with only a constructor just register a parameter, possibly with
 * superior types.
 */
namespace BriroDor.Measurements.RhoCdma1xev
{
	using System;

    /// <summary>
    /// Ties the EVM view's X auto-scaling boolean to its X division and X reference infos through
    /// AutoSwitchDepInfo. The two types named here are the ones whose Adjust methods rewrite their
    /// value only while the auto-scaling flag they were given is true.
    /// </summary>
    public class XAutoScalingEvmDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public XAutoScalingEvmDepInfo(Keysight.SA.Data.IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) })
        {
        }
    }

    /// <summary>
    /// Same arrangement as the EVM class above, for the IQWF error view: the boolean is registered
    /// with the IQWF error X division and X reference info types.
    /// </summary>
    public class XAutoScalingIQWFErrorDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public XAutoScalingIQWFErrorDepInfo(Keysight.SA.Data.IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivIQWFErrorDepInfo), typeof(XScaleRefIQWFErrorDepInfo) })
        {
        }
    }

    /// <summary>
    /// Same arrangement for the chip power view, naming the chip power X division and X reference
    /// info types.
    /// </summary>
    public class XAutoScalingChipPowerDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public XAutoScalingChipPowerDepInfo(Keysight.SA.Data.IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivChipPowerDepInfo), typeof(XScaleRefChipPowerDepInfo) })
        {
        }
    }

    /// <summary>
    /// Keeps an X scale per division value in step with the measurement interval while X
    /// auto-scaling is on. It also hosts the shared SetScaleDivValue helper that the MagError,
    /// PhaseError, EVM, IQWF error and chip power X division infos call from their Adjust methods,
    /// so all of them use one formula.
    /// </summary>
    public class XScaleDivDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// These three parameters are held only so Adjust can pass them to SetScaleDivValue; the
        /// division is the one written, while the auto flag and the interval are only read.
        /// </summary>
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        /// <summary>
        /// The division parameter is the one handed to the base. The superior types are the generic
        /// auto-scaling info and MeasIntervalDepInfo, matching the two inputs that SetScaleDivValue
        /// reads.
        /// </summary>
        public XScaleDivDepInfo(Keysight.SA.Data.IDoubleParameter xScaleDiv, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }

        /// <summary>
        /// Writes scaleDiv from measInterval only when autoScaling is true; when it is false,
        /// scaleDiv keeps whatever value it already had, so a manually set division is left alone.
        /// The span runs from an offset of zero to measInterval - 1 and is split into ten
        /// divisions: a measInterval of 101 gives (101 - 0 - 1) / 10 = 10, and 64 gives 6.3.
        /// </summary>
        public static void SetScaleDivValue(
            Keysight.SA.Data.IBooleanParameter autoScaling,
            Keysight.SA.Data.IIntParameter measInterval,
            Keysight.SA.Data.IDoubleParameter scaleDiv)
        {
            if (autoScaling.Value)
            {
                // The offset is fixed at zero, so it drops out of the arithmetic; the two
                // reference helpers below use the same fixed zero offset.
                double xOffset = 0;
                // The int interval is widened to double before the arithmetic, so the division by
                // 10 keeps its fraction instead of truncating.
                double xPostTrigger = measInterval.Value;
                scaleDiv.Value = (xPostTrigger - xOffset - 1) / 10;
            }
        }
    }

    /// <summary>
    /// MagError view's X division info. It takes the same three inputs as XScaleDivDepInfo but
    /// lists the MagError auto-scaling info as a superior, and its Adjust reuses
    /// XScaleDivDepInfo.SetScaleDivValue.
    /// </summary>
    public class XScaleDivMagErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleDivMagErrorDepInfo(Keysight.SA.Data.IDoubleParameter xScaleDiv, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingMagErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            // Stored for Adjust, which passes them on unchanged; the division is written only
            // while the auto flag is true.
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    /// <summary>
    /// PhaseError view's X division info. It is built like the MagError one and differs only in the
    /// auto-scaling superior type it names.
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleDivPhaseErrorDepInfo(Keysight.SA.Data.IDoubleParameter xScaleDiv, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingPhaseErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    /// <summary>
    /// EVM view's X division info. It is named by XAutoScalingEvmDepInfo and delegates to the
    /// shared division formula.
    /// </summary>
    public class XScaleDivEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleDivEvmDepInfo(Keysight.SA.Data.IDoubleParameter xScaleDiv, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingEvmDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    /// <summary>
    /// IQWF error view's X division info. It is named by XAutoScalingIQWFErrorDepInfo and delegates
    /// to the shared division formula.
    /// </summary>
    public class XScaleDivIQWFErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleDivIQWFErrorDepInfo(Keysight.SA.Data.IDoubleParameter xScaleDiv, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingIQWFErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    /// <summary>
    /// Chip power view's X division info. It is named by XAutoScalingChipPowerDepInfo and delegates
    /// to the shared division formula.
    /// </summary>
    public class XScaleDivChipPowerDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleDivChipPowerDepInfo(Keysight.SA.Data.IDoubleParameter xScaleDiv, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingChipPowerDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    /// <summary>
    /// CDP's X division is an integer parameter registered with no superiors and no Adjust
    /// override, so nothing in this file recomputes it. XScaleRefCDPDepInfo reads it to derive the
    /// CDP X reference.
    /// </summary>
    public class XScaleDivCDPDepInfo : global::Common.DR.DataObjDepInfo
    {
        public XScaleDivCDPDepInfo(Keysight.SA.Data.IIntParameter xScaleDiv)
            : base(xScaleDiv)
        {
            // Use Default Value
        }
    }

    /// <summary>
    /// Keeps an X reference value in step with the measurement interval and the reference position
    /// while X auto-scaling is on. Its two static SetScaleRefValue overloads are shared by the
    /// other X reference infos: the double one for the auto-scaled views, the int one for CDP.
    /// </summary>
    public class XScaleRefDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The reference is the value written; the position, auto flag and interval are only read
        /// by SetScaleRefValue.
        /// </summary>
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        /// <summary>
        /// Three superior types are passed, covering the position, the auto-scaling flag and the
        /// measurement interval, which are the three values the formula reads.
        /// </summary>
        public XScaleRefDepInfo(Keysight.SA.Data.IDoubleParameter xScaleRef, Keysight.SA.Data.IEnumParameter xScaleRefPos, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosDepInfo), typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }

        /// <summary>
        /// Places the reference at a fraction of the span from zero to measInterval, namely the
        /// reference position cast to int, divided by 10. With measInterval 100 and a position
        /// whose int value is 5, the result is (0 * 5 + 100 * 5) / 10 = 50. Unlike
        /// SetScaleDivValue, the span ends at measInterval itself rather than measInterval - 1.
        /// When autoScaling is false the reference is left unchanged.
        /// </summary>
        public static void SetScaleRefValue(
            Keysight.SA.Data.IBooleanParameter autoScaling,
            Keysight.SA.Data.IIntParameter measInterval,
            Keysight.SA.Data.IEnumParameter scaleRefPos,
            Keysight.SA.Data.IDoubleParameter scaleRef)
        {
            if (autoScaling.Value)
            {
                double xOffset = 0;
                double xPostTrigger = measInterval.Value;
                // The enum value is cast to its underlying integer, so the result depends on the
                // enum's numeric values rather than its names; renumbering the enum shifts the
                // reference.
                int scaleRefPosValue = (int)scaleRefPos.Value;

                // A weighted average of the offset and the end of the span, with weights (10 -
                // position) and position. Because the offset is zero, the first term is zero and
                // the result reduces to measInterval * position / 10 in double arithmetic.
                scaleRef.Value = (xOffset * (10 - scaleRefPosValue) + xPostTrigger * scaleRefPosValue) / 10;
            }
        }

        /// <summary>
        /// Integer overload used by the CDP view. Unlike the double overload it has no auto-scaling
        /// check and always writes scaleRef, and it takes the end of the span from scaleDiv rather
        /// than from a measurement interval.
        /// </summary>
        public static void SetScaleRefValue(
            Keysight.SA.Data.IIntParameter scaleDiv,
            Keysight.SA.Data.IEnumParameter scaleRefPos,
            Keysight.SA.Data.IIntParameter scaleRef)
        {
            // Offset and end are int here, unlike the double overload, so the whole expression
            // below stays in integer arithmetic.
            int xOffset = 0;
            int xPostTrigger = scaleDiv.Value;
            int scaleRefPosValue = (int)scaleRefPos.Value;

            // Every operand is int, so the product is computed in int and the division truncates
            // toward zero: scaleDiv 25 and position 3 give 75 / 10 = 7, not 7.5.
            scaleRef.Value = (xOffset * (10 - scaleRefPosValue) + xPostTrigger * scaleRefPosValue) / 10;
        }
    }

    /// <summary>
    /// MagError view's X reference info. It lists the MagError reference position and auto-scaling
    /// infos plus the shared measurement interval info as superiors, and its Adjust uses the double
    /// SetScaleRefValue overload.
    /// </summary>
    public class XScaleRefMagErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleRefMagErrorDepInfo(Keysight.SA.Data.IDoubleParameter xScaleRef, Keysight.SA.Data.IEnumParameter xScaleRefPos, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosMagErrorDepInfo), typeof(XAutoScalingMagErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {

            // The auto-scaling check happens inside the helper, so this call may leave the
            // reference unchanged.
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    /// <summary>
    /// PhaseError view's X reference info, built like the MagError one but naming the PhaseError
    /// position and auto-scaling info types.
    /// </summary>
    public class XScaleRefPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleRefPhaseErrorDepInfo(Keysight.SA.Data.IDoubleParameter xScaleRef, Keysight.SA.Data.IEnumParameter xScaleRefPos, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosPhaseErrorDepInfo), typeof(XAutoScalingPhaseErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    /// <summary>
    /// EVM view's X reference info. It is named by XAutoScalingEvmDepInfo and uses the double
    /// SetScaleRefValue overload.
    /// </summary>
    public class XScaleRefEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleRefEvmDepInfo(Keysight.SA.Data.IDoubleParameter xScaleRef, Keysight.SA.Data.IEnumParameter xScaleRefPos, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosEvmDepInfo), typeof(XAutoScalingEvmDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    /// <summary>
    /// IQWF error view's X reference info. It is named by XAutoScalingIQWFErrorDepInfo and uses the
    /// double SetScaleRefValue overload.
    /// </summary>
    public class XScaleRefIQWFErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleRefIQWFErrorDepInfo(Keysight.SA.Data.IDoubleParameter xScaleRef, Keysight.SA.Data.IEnumParameter xScaleRefPos, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosIQWFErrorDepInfo), typeof(XAutoScalingIQWFErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    /// <summary>
    /// Chip power view's X reference info. It is named by XAutoScalingChipPowerDepInfo and uses the
    /// double SetScaleRefValue overload.
    /// </summary>
    public class XScaleRefChipPowerDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.IIntParameter m_MeasInterval;

        public XScaleRefChipPowerDepInfo(Keysight.SA.Data.IDoubleParameter xScaleRef, Keysight.SA.Data.IEnumParameter xScaleRefPos, Keysight.SA.Data.IBooleanParameter xAutoScaling, Keysight.SA.Data.IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosChipPowerDepInfo), typeof(XAutoScalingChipPowerDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    /// <summary>
    /// CDP view's X reference info. It derives an integer reference from the CDP X division and
    /// reference position, and with no auto-scaling input every Adjust overwrites the reference.
    /// </summary>
    public class XScaleRefCDPDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IIntParameter m_xScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IIntParameter m_xScaleDiv;

        /// <summary>
        /// The constructor takes reference, division, position in that order, while the helper it
        /// calls takes division, position, reference; callers must keep the two orders apart.
        /// </summary>
        public XScaleRefCDPDepInfo(Keysight.SA.Data.IIntParameter xScaleRef, Keysight.SA.Data.IIntParameter xScaleDiv, Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosCDPDepInfo), typeof(XScaleDivCDPDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xScaleDiv = xScaleDiv;
        }

        public override void Adjust()
        {
            // Resolves to the three-argument int overload because all three arguments are int or
            // enum parameters.
            XScaleRefDepInfo.SetScaleRefValue(m_xScaleDiv, m_xScaleRefPos, m_xScaleRef);
        }
    }

    /// <summary>
    /// Registers the generic X reference position with no superiors and no Adjust override. The
    /// view-specific position infos below derive from it and add only a distinct type that the
    /// reference infos name in their superior lists.
    /// </summary>
    public class XScaleRefPosDepInfo : global::Common.DR.DataObjDepInfo
    {
        public XScaleRefPosDepInfo(Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // Use Default Value
        }
    }

    /// <summary>
    /// Named as a superior by XScaleRefMagErrorDepInfo; it adds nothing beyond its type.
    /// </summary>
    public class XScaleRefPosMagErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosMagErrorDepInfo(Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // Use Default Value
        }
    }

    /// <summary>
    /// Named as a superior by XScaleRefPhaseErrorDepInfo.
    /// </summary>
    public class XScaleRefPosPhaseErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // Use Default Value
        }
    }

    /// <summary>
    /// Named as a superior by XScaleRefEvmDepInfo.
    /// </summary>
    public class XScaleRefPosEvmDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEvmDepInfo(Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // Use Default Value
        }
    }

    /// <summary>
    /// Named as a superior by XScaleRefIQWFErrorDepInfo.
    /// </summary>
    public class XScaleRefPosIQWFErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosIQWFErrorDepInfo(Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // Use Default Value
        }
    }

    /// <summary>
    /// Named as a superior by XScaleRefChipPowerDepInfo.
    /// </summary>
    public class XScaleRefPosChipPowerDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosChipPowerDepInfo(Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // Use Default Value
        }
    }

    /// <summary>
    /// Named as a superior by XScaleRefCDPDepInfo, whose reference is recomputed from this position
    /// and the CDP X division.
    /// </summary>
    public class XScaleRefPosCDPDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosCDPDepInfo(Keysight.SA.Data.IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
		{
            // Use Default Value
        }
    }

    /// <summary>
    /// Registers the measurement interval with no superiors. Each auto-scaled X division and X
    /// reference info in this file names it as a superior and reads its int value as the end of the
    /// X span.
    /// </summary>
    public class MeasIntervalDepInfo : global::Common.DR.DataObjDepInfo
    {
		public MeasIntervalDepInfo(Keysight.SA.Data.IIntParameter measInterval)
            : base(measInterval)
		{
            // Use Default Value
        }
    }

    /// <summary>
    /// Rho's Y-scaling special cases.
    /// @since A.12.03
    /// </summary>
    public class RhoYAutoScaleDepInfoBase : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Read on entry to Adjust and then set true at the end of every Adjust that gets past the
        /// early returns. When it is already true on entry, Adjust turns Y auto-scaling off.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_YScaleAutoChangeable;
        /// <summary>
        /// The Y auto-scaling boolean this info is registered with; Adjust may set it to false.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_YScaleAuto;
        /// <summary>
        /// Only read here; while it is true, Adjust returns before touching either flag.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_IsPresetting;

        /// <summary>
        /// Constructor for RhoYAutoScaleDepInfoBase
        /// @since A.12.03
        /// </summary>
        /// <param name="yAutoScaling">y-axis scaling auto(on/off).</param>
        /// <param name="yAutoScalingChangeable">y-axis scaling auto changeable.</param>
        /// <param name="isPresetting">preset state or not.[ true:presetting / false:not presetting ]</param>
        /// <param name="superiors">y-axis scale division &y-axis scale reference.</param>
        public RhoYAutoScaleDepInfoBase(Keysight.SA.Data.IBooleanParameter yAutoScaling, Keysight.SA.Data.IBooleanParameter yAutoScalingChangeable, Keysight.SA.Data.IBooleanParameter isPresetting, System.Type[] superiors)
            : base(yAutoScaling, superiors)
        {
            // The auto-scaling parameter is both the base's registered parameter and the value
            // Adjust may switch off.
            m_YScaleAuto = yAutoScaling;
            m_YScaleAutoChangeable = yAutoScalingChangeable;
            m_IsPresetting = isPresetting;
        }

        /// <summary>
        /// Execute RhoY Auto Scale Dependency Info
        /// @since A.12.03
        /// </summary>
        public override void Adjust()
        {
            //처리를 건너 뛴다.
            if (m_IsPresetting.Value)
            {
                // Returning here leaves both flags untouched, so a preset neither arms the
                // changeable flag nor turns auto-scaling off.
                return;
            }

            //Startup에서 처리를 건너 뛴다.
            if (_dependencyResolver.Instigator == null)
            {
                // _dependencyResolver comes from the base class. With no instigator, neither
                // base.Adjust nor the flag handling below runs.
                return;
            }

            // Base behavior runs first, so the flag updates after it have the last word on the
            // auto-scaling value.
            base.Adjust();

            //mode変更時に Y Auto Changeableが Trueである場合に切り替える
            //modeの変更ではなく、autoScale値変更からautoScale切替された場合は、インスタンスが一致せず問題になる。
            if (m_YScaleAutoChangeable.Value)
            {
                // Trace: if changeable is false on entry, this is skipped, auto-scaling keeps its
                // value, and changeable then becomes true. On the next Adjust that gets this far,
                // changeable is true and auto-scaling is set false, so the first qualifying Adjust
                // only arms the flag.
                m_YScaleAuto.Value = false;
            }
            // Set unconditionally, so after any Adjust that passes the early returns the flag is
            // true; nothing in this file sets it back to false.
            m_YScaleAutoChangeable.Value = true;
        }
    }

    /// <summary>
    /// Rho's YAutoScalingMagError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YAutoScalingMagErrorDepInfo : RhoYAutoScaleDepInfoBase
    {
        /// <summary>
        /// Static, so the array exists before the base constructor call that receives it; one array
        /// is shared by every instance and names the MagError Y division and Y reference infos as
        /// superiors.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo) };

        /// <summary>
        /// Constructor for YAutoScalingMagErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yAutoScaling">y-axis scaling auto(on/off).</param>
        /// <param name="yAutoScalingChangeable">y-axis scaling auto changeable.</param>
        /// <param name="isPresetting">preset state or not.[ true:presetting / false:not presetting ]</param>
        public YAutoScalingMagErrorDepInfo(Keysight.SA.Data.IBooleanParameter yAutoScaling, Keysight.SA.Data.IBooleanParameter yAutoScalingChangeable, Keysight.SA.Data.IBooleanParameter isPresetting)
            : base(yAutoScaling, yAutoScalingChangeable, isPresetting, m_superiors)
        {
        }
    }

    /// <summary>
    /// Rho's YAutoScalingPhaseError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YAutoScalingPhaseErrorDepInfo : RhoYAutoScaleDepInfoBase
    {
        /// <summary>
        /// Same pattern for the PhaseError view: a shared static array naming the PhaseError Y
        /// division and Y reference infos, ready before the base constructor runs.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo) };

        /// <summary>
        /// Constructor for YAutoScalingPhaseErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yAutoScaling">y-axis scaling auto(on/off).</param>
        /// <param name="yAutoScalingChangeable">y-axis scaling auto changeable.</param>
        /// <param name="isPresetting">preset state or not.[ true:presetting / false:not presetting ]</param>
        public YAutoScalingPhaseErrorDepInfo(Keysight.SA.Data.IBooleanParameter yAutoScaling, Keysight.SA.Data.IBooleanParameter yAutoScalingChangeable, Keysight.SA.Data.IBooleanParameter isPresetting)
            : base(yAutoScaling, yAutoScalingChangeable, isPresetting, m_superiors)
        {
        }
    }

    /// <summary>
    /// Rho's YAutoScalingEvm Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YAutoScalingEvmDepInfo : RhoYAutoScaleDepInfoBase
    {
        /// <summary>
        /// Same pattern for the EVM view, naming the EVM Y division and Y reference infos.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivEvmDepInfo), typeof(YScaleRefEvmDepInfo) };

        /// <summary>
        /// Constructor for YAutoScalingEvmDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yAutoScaling">y-axis scaling auto(on/off).</param>
        /// <param name="yAutoScalingChangeable">y-axis scaling auto changeable.</param>
        /// <param name="isPresetting">preset state or not.[ true:presetting / false:not presetting ]</param>
        public YAutoScalingEvmDepInfo(Keysight.SA.Data.IBooleanParameter yAutoScaling, Keysight.SA.Data.IBooleanParameter yAutoScalingChangeable, Keysight.SA.Data.IBooleanParameter isPresetting)
            : base(yAutoScaling, yAutoScalingChangeable, isPresetting, m_superiors)
        {
        }
    }

    /// <summary>
    /// Rho's YAutoScalingIqwfError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YAutoScalingIqwfErrorDepInfo : RhoYAutoScaleDepInfoBase
    {
        /// <summary>
        /// Same pattern for the IQWF error view, naming the IQWF error Y division and Y reference
        /// infos.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivIqwfErrorDepInfo), typeof(YScaleRefIqwfErrorDepInfo) };

        /// <summary>
        /// Constructor for YAutoScalingIqwfErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yAutoScaling">y-axis scaling auto(on/off).</param>
        /// <param name="yAutoScalingChangeable">y-axis scaling auto changeable.</param>
        /// <param name="isPresetting">preset state or not.[ true:presetting / false:not presetting ]</param>
        public YAutoScalingIqwfErrorDepInfo(Keysight.SA.Data.IBooleanParameter yAutoScaling, Keysight.SA.Data.IBooleanParameter yAutoScalingChangeable, Keysight.SA.Data.IBooleanParameter isPresetting)
            : base(yAutoScaling, yAutoScalingChangeable, isPresetting, m_superiors)
        {
        }
    }

    /// <summary>
    /// Rho's YAutoScalingChipPower Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YAutoScalingChipPowerDepInfo : RhoYAutoScaleDepInfoBase
    {
        /// <summary>
        /// Same pattern for the chip power view, naming the chip power Y division and Y reference
        /// infos.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivChipPowerDepInfo), typeof(YScaleRefChipPowerDepInfo) };

        /// <summary>
        /// Constructor for YAutoScalingChipPowerDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yAutoScaling">y-axis scaling auto(on/off).</param>
        /// <param name="yAutoScalingChangeable">y-axis scaling auto changeable.</param>
        /// <param name="isPresetting">preset state or not.[ true:presetting / false:not presetting ]</param>
        public YAutoScalingChipPowerDepInfo(Keysight.SA.Data.IBooleanParameter yAutoScaling, Keysight.SA.Data.IBooleanParameter yAutoScalingChangeable, Keysight.SA.Data.IBooleanParameter isPresetting)
            : base(yAutoScaling, yAutoScalingChangeable, isPresetting, m_superiors)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleDivMagError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleDivMagErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleDivMagErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleDiv">y-axis scale division.</param>
        public YScaleDivMagErrorDepInfo(Keysight.SA.Data.IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleDivPhaseError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleDivPhaseErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleDiv">y-axis scale division.</param>
        public YScaleDivPhaseErrorDepInfo(Keysight.SA.Data.IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleDivEvm Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleDivEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleDivEvmDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleDiv">y-axis scale division.</param>
        public YScaleDivEvmDepInfo(Keysight.SA.Data.IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleDivIqwfError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleDivIqwfErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleDivIqwfErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleDiv">y-axis scale division.</param>
        public YScaleDivIqwfErrorDepInfo(Keysight.SA.Data.IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleDivChipPower Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleDivChipPowerDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleDivChipPowerDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleDiv">y-axis scale division.</param>
        public YScaleDivChipPowerDepInfo(Keysight.SA.Data.IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleRefMagError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleRefMagErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleRefMagErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleRef">y-axis scale reference.</param>
        public YScaleRefMagErrorDepInfo(Keysight.SA.Data.IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleRefPhaseError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleRefPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleRefPhaseErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleRef">y-axis scale reference.</param>
        public YScaleRefPhaseErrorDepInfo(Keysight.SA.Data.IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleRefEvm Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleRefEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleRefEvmDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleRef">y-axis scale reference.</param>
        public YScaleRefEvmDepInfo(Keysight.SA.Data.IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleRefIqwfError Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleRefIqwfErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleRefIqwfErrorDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleRef">y-axis scale reference.</param>
        public YScaleRefIqwfErrorDepInfo(Keysight.SA.Data.IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleRefChipPower Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleRefChipPowerDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleRefChipPowerDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleRef">y-axis scale reference.</param>
        public YScaleRefChipPowerDepInfo(Keysight.SA.Data.IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Rho's YAutoScalingCDP Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YAutoScalingCDPDepInfo : RhoYAutoScaleDepInfoBase
    {
        /// <summary>
        /// Same pattern for the CDP view. It names YScaleDivCDPDepInfo and YScaleRefCDPDepInfo,
        /// whose classes below only register their parameter and add no Adjust of their own.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivCDPDepInfo), typeof(YScaleRefCDPDepInfo) };

        /// <summary>
        /// Constructor for YAutoScalingCDPDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yAutoScaling">y-axis scaling auto(on/off).</param>
        /// <param name="yAutoScalingChangeable">y-axis scaling auto changeable.</param>
        /// <param name="isPresetting">preset state or not.[ true:presetting / false:not presetting ]</param>
        public YAutoScalingCDPDepInfo(Keysight.SA.Data.IBooleanParameter yAutoScaling, Keysight.SA.Data.IBooleanParameter yAutoScalingChangeable, Keysight.SA.Data.IBooleanParameter isPresetting)
            : base(yAutoScaling, yAutoScalingChangeable, isPresetting, m_superiors)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleDivCDP Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleDivCDPDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleDivCDPDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleDiv">y-axis scale division.</param>
        public YScaleDivCDPDepInfo(Keysight.SA.Data.IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Rho's YScaleRefCDP Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleRefCDPDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleRefCDPDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleRef">y-axis scale reference.</param>
        public YScaleRefCDPDepInfo(Keysight.SA.Data.IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Rho's YScale RefPos Special Cases.
    /// @since A.12.03
    /// </summary>
    public class YScaleRefPosCDPDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor for YScaleRefPosCDPDepInfo
        /// @since A.12.03
        /// </summary>
        /// <param name="yScaleRefPos">y-axis scale reference position.</param>
        public YScaleRefPosCDPDepInfo(Keysight.SA.Data.IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) //Default value
        {
        }
    }
}
