/*
 * Sets the X-axis division and reference values of the magnitude error, phase error and EVM graphs
 * while X auto scaling is on. Each XScale...DepInfo class wraps one double parameter fetched by
 * key from the data dictionary and passes a static array of supplier dep info types to its base
 * constructor. On Adjust it passes its parameters and the flag from RhoCommon.IsIs95Reverse to
 * XScaleUtilities. Both utility methods take the axis span from the measurement interval: 0 to
 * interval-1, or 0 to interval-0.5 when the flag is set. The XScaleRefPos classes only wrap an
 * enum parameter, and their types appear in the supplier arrays.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// Recomputes XScaleDivEvm from the span. Its suppliers are the EVM auto scaling switch and
    /// trace updates. No reference position is involved, because SetScaleDivValue does not take
    /// one.
    /// </summary>
    public class XScaleDivEvmDepInfo : DataObjDepInfo
    {
        readonly IDoubleParameter m_xScaleDiv;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;
        public XScaleDivEvmDepInfo(IDataDictionary info) : base((IDoubleParameter)info["XScaleDivEvm"], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_MeasInterval = info.SafeGet<IIntParameter>("MeasInterval");
        }

        public override void Adjust()
        {
            // With no instigator nothing triggered this pass, so the division keeps its current
            // value.
            if (_dependencyResolver.Instigator == null) return;

            var isRc1Rc2Reverse = RhoCommon.IsIs95Reverse(_data);

            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv, isRc1Rc2Reverse);
        }
        /// <summary>
        /// The array is static so it exists when the constructor hands it to the base call. Static
        /// field initializers run before any instance is built.
        /// </summary>
        static Type[] m_sups = new Type[] { typeof(XAutoScalingEvmDepInfo), typeof(TraceUpdatedDepInfo) };
    }

    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        readonly IDoubleParameter m_xScaleRef;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;
        /// <summary>
        /// Follows the same pattern as the division class, but for the reference value. It also
        /// lists the matching position dep info as a supplier and passes the position parameter to
        /// SetScaleRefValue.
        /// </summary>
        public XScaleRefMagErrorDepInfo(IDataDictionary info) : base((IDoubleParameter)info["XScaleRefMag"], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xAutoScaling = info.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_MeasInterval = info.SafeGet<IIntParameter>("MeasInterval");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            var isRc1Rc2Reverse = RhoCommon.IsIs95Reverse(_data);

            XScaleUtilities.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef, isRc1Rc2Reverse);
        }
        static Type[] m_sups = new Type[] { typeof(XScaleRefPosMagErrorDepInfo), typeof(XAutoScalingMagErrorDepInfo), typeof(TraceUpdatedDepInfo) };
    }

    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        readonly IDoubleParameter m_xScaleRef;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;
        /// <summary>
        /// Phase error counterpart, reading the keys with the Phase suffix.
        /// </summary>
        public XScaleRefPhaseErrorDepInfo(IDataDictionary info) : base((IDoubleParameter)info["XScaleRefPhase"], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xAutoScaling = info.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_MeasInterval = info.SafeGet<IIntParameter>("MeasInterval");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            var isRc1Rc2Reverse = RhoCommon.IsIs95Reverse(_data);

            XScaleUtilities.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef, isRc1Rc2Reverse);
        }
        static Type[] m_sups = new Type[] { typeof(XScaleRefPosPhaseErrorDepInfo), typeof(XAutoScalingPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo) };
    }

    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        readonly IDoubleParameter m_xScaleRef;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;
        /// <summary>
        /// EVM counterpart. It reads the same XScaleAutoEvm switch as XScaleDivEvmDepInfo, so one
        /// switch controls both the division and the reference.
        /// </summary>
        public XScaleRefEvmDepInfo(IDataDictionary info) : base((IDoubleParameter)info["XScaleRefEvm"], info, m_sups)
        {
            m_xScaleRef = (IDoubleParameter)_externalObj;
            m_xScaleRefPos = info.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xAutoScaling = info.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_MeasInterval = info.SafeGet<IIntParameter>("MeasInterval");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            var isRc1Rc2Reverse = RhoCommon.IsIs95Reverse(_data);

            XScaleUtilities.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef, isRc1Rc2Reverse);
        }
        static Type[] m_sups = new Type[] { typeof(XScaleRefPosEvmDepInfo), typeof(XAutoScalingEvmDepInfo), typeof(TraceUpdatedDepInfo) };
    }

    /// <summary>
    /// Common base of the three X position classes. It adds nothing beyond wrapping the enum
    /// parameter; the derived types serve as entries in the supplier arrays above.
    /// </summary>
    public class XScaleRefPosDepInfo : DataObjDepInfo
    {
        public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos) : base(xScaleRefPos) { }
    }

    public class XScaleRefPosMagErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos) : base(xScaleRefPos) { }
    }

    public class XScaleRefPosPhaseErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos) : base(xScaleRefPos) { }
    }

    public class XScaleRefPosEvmDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos) : base(xScaleRefPos) { }
    }

    public class XScaleUtilities
    {
        /// <summary>
        /// If xAutoScaling is true, sets scaleDiv to 1/10 of the entire graph range.  On
        /// forward channel, the graph is one PCG long, symbols 0 - (PCG-1).  On
        /// reverse channel I and Q channels (isIs95ReverseEvmGraph), they are offset
        /// by half a PCG, so it is 0.5 - (PCG-0.5).
        /// </summary>
        /// <param name="autoScaling">The value of xAutoScaling.</param>
        public static void SetScaleDivValue(IBooleanParameter autoScaling, IIntParameter measInterval, IDoubleParameter scaleDiv, bool isRc1Rc2Reverse)
        {
            // When auto scaling is off, whatever division is already set stays as it is.
            if (autoScaling.Value)
            {
                double low = 0;
                double high;
                if (isRc1Rc2Reverse)
                {
                    // (2N-1)/2 equals N-0.5, so an interval of 16 ends the span at 15.5 instead of
                    // 15.
                    high = ((measInterval.Value * 2.0) - 1.0) / 2.0;
                }
                else
                {
                    high = (measInterval.Value) - 1.0;
                }
                // The division is one tenth of the span. For example, interval 16 gives 15/10 =
                // 1.5 normally and 15.5/10 = 1.55 with the flag set.
                scaleDiv.Value = (high - low) / 10.0;
            }
        }

        /// <summary>
        /// If xAutoScaling is true, sets scaleRef to low, half, or high depending on
        /// the value of scaleRefPos.  On forward channel, the graph is one PCG 
        /// (measInterval) long, symbols 0 - (PCG-1).  On reverse channel I and Q
        /// channels (isIs95ReverseEvmGraph), they are offset by half a PCG, so
        /// it is 0.5 - (PCG-0.5).
        /// </summary>
        /// <param name="autoScaling">The value of xAutoScaling.</param>
        public static void SetScaleRefValue(IBooleanParameter autoScaling, IIntParameter measInterval, IEnumParameter scaleRefPos, IDoubleParameter scaleRef, bool isRc1Rc2Reverse)
        {
            if (autoScaling.Value)
            {
                double low = 0;
                double high;
                if (isRc1Rc2Reverse)
                {
                    high = ((measInterval.Value * 2.0) - 1.0) / 2.0;
                }
                else
                {
                    high = (measInterval.Value) - 1.0;
                }
                // The enum value acts as a weight out of 10: a cast value of 0 yields low, 10
                // yields high, and 5 the midpoint.
                int multiplier = (int)scaleRefPos.Value;
                // Linear interpolation between low and high. Because low is 0, this reduces to
                // high*multiplier/10; for example, interval 16 without the flag and multiplier 5
                // give 15*5/10 = 7.5.
                scaleRef.Value = ((low * (10 - multiplier)) + (high * multiplier)) / 10.0;
            }
        }

    }

}
