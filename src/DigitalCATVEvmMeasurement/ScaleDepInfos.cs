/*
 * Dependency infos that tie the display scaling parameters of the EVM traces to each other. The X
 * classes come in four parallel sets: a base set, MagErrorVsSymbol, PhaseErrorVsSymbol and
 * EvmVsSymbol. Each auto-scaling switch names its scale-div and scale-ref dep infos. Each div or
 * ref Adjust calls the shared static helpers on XScaleDivDepInfo or XScaleRefDepInfo, which
 * recompute the value from the measurement interval only while auto scaling is on. The Y classes
 * work the other way: their FirstChange clears the matching auto-scaling flag.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using System.Windows.Forms;
using Keysight.NativeMemory.Arrays;
using Agilent.TMFramework.DataVisualization;
using BriroDor.Data;
using BriroDor.Display;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Vsa;
using BriroDor.Types;
using BriroDor.Application;
using Keysight.Dca.Hooks;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.GpsaEngine;
using BriroDor.Dsp;
using Keysight.SA.Data;


namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// LowSNRStateDepInfo class
    /// </summary>    
    public class LowSNRStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        IBooleanParameter m_lowSNRState;

        /// <summary>
        /// Wraps the LowSNRFlag boolean; the same dictionary entry is given to the base and also
        /// kept in m_lowSNRState.
        /// </summary>
        public LowSNRStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LowSNRFlag"), data)
        {
            m_lowSNRState = data.SafeGet<IBooleanParameter>("LowSNRFlag");
        }
    }
    /// <summary>
    /// Auto switch for the base X axis; it names the div and ref dep infos whose Adjust methods
    /// read this switch.
    /// </summary>
    public class XAutoScalingDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public XAutoScalingDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivDepInfo), typeof(XScaleRefDepInfo) })
        {
        }
    }

    /// <summary>
    /// Auto switch for the magnitude-error trace, naming that trace's own div and ref dep infos
    /// rather than the base ones.
    /// </summary>
    public class XAutoScalingMagErrorVsSymbolDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public XAutoScalingMagErrorVsSymbolDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivMagErrorVsSymbolDepInfo), typeof(XScaleRefMagErrorVsSymbolDepInfo) })
        {
        }
    }
    /// <summary>
    /// Auto switch for the phase-error trace, paired with the PhaseErrorVsSymbol div and ref types.
    /// </summary>
    public class XAutoScalingPhaseErrorVsSymbolDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public XAutoScalingPhaseErrorVsSymbolDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivPhaseErrorVsSymbolDepInfo), typeof(XScaleRefPhaseErrorVsSymbolDepInfo) })
        {
        }
    }
    /// <summary>
    /// Auto switch for the EVM trace, paired with the EvmVsSymbol div and ref types.
    /// </summary>
    public class XAutoScalingEvmVsSymbolDepInfo : global::Common.DR.AutoSwitchDepInfo
    {
        public XAutoScalingEvmVsSymbolDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivEvmVsSymbolDepInfo), typeof(XScaleRefEvmVsSymbolDepInfo) })
        {
        }
    }
    /// <summary>
    /// X scale per division for the base trace. The base receives XAutoScalingDepInfo and
    /// MeasIntervalDepInfo as related types, matching the two inputs Adjust reads.
    /// </summary>
    public class XScaleDivDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleDiv;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleDivDepInfo(IIntParameter xScaleDiv, IBooleanParameter xAutoScaling,
            IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        /// <summary>
        /// Uses the shared static helper, so all four X div variants compute their value the same
        /// way.
        /// </summary>
        public override void Adjust()
        {
            SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }

        /// <summary>
        /// Acts only while auto scaling is on and spreads 0..measInterval over 10 divisions. For
        /// example, 500 gives 50, and 25 gives 2 after the int cast truncates. Any interval below
        /// 10 gives 0. With auto scaling off, the current value is left untouched.
        /// </summary>
        public static void SetScaleDivValue(IBooleanParameter autoScaling, IIntParameter measInterval,
            IIntParameter scaleDiv)
        {
            if (autoScaling.Value)
            {
                double xStart = 0;
                double xStop = measInterval.Value;
                scaleDiv.Value = (int)((xStop - xStart) / 10);
            }
        }
    }
    /// <summary>
    /// Same rule as XScaleDivDepInfo, but its related types are the MagErrorVsSymbol auto switch
    /// and the measurement interval.
    /// </summary>
    public class XScaleDivMagErrorVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleDiv;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleDivMagErrorVsSymbolDepInfo(IIntParameter xScaleDiv, IBooleanParameter xAutoScaling,
            IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingMagErrorVsSymbolDepInfo), typeof(MeasIntervalDepInfo) })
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
    /// Same rule as XScaleDivDepInfo, related to the PhaseErrorVsSymbol auto switch and the
    /// measurement interval.
    /// </summary>
    public class XScaleDivPhaseErrorVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleDiv;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleDivPhaseErrorVsSymbolDepInfo(IIntParameter xScaleDiv, IBooleanParameter xAutoScaling,
            IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingPhaseErrorVsSymbolDepInfo), typeof(MeasIntervalDepInfo) })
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
    /// Same rule as XScaleDivDepInfo, related to the EvmVsSymbol auto switch and the measurement
    /// interval.
    /// </summary>
    public class XScaleDivEvmVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleDiv;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleDivEvmVsSymbolDepInfo(IIntParameter xScaleDiv, IBooleanParameter xAutoScaling,
            IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingEvmVsSymbolDepInfo), typeof(MeasIntervalDepInfo) })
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
    /// X reference value of the base trace. It is related to the reference position, the auto
    /// switch and the measurement interval, all of which SetScaleRefValue reads.
    /// </summary>
    public class XScaleRefDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleRef;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleRefDepInfo(IIntParameter xScaleRef, IEnumParameter xScaleRefPos,
            IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosDepInfo), typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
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
        /// Acts only while auto scaling is on and places the reference pos tenths of the way from 0
        /// to measInterval, taking pos as the enum's integer value. For measInterval 500: pos 0
        /// gives 0, pos 5 gives 250 and pos 10 gives 500. For measInterval 7 with pos 5, 3.5
        /// truncates to 3.
        /// </summary>
        public static void SetScaleRefValue(IBooleanParameter autoScaling, IIntParameter measInterval,
            IEnumParameter scaleRefPos, IIntParameter scaleRef)
        {
            if (autoScaling.Value)
            {
                double xStart = 0;
                double xStop = measInterval.Value;
                int pos = (int)scaleRefPos.Value;
                // With xStart fixed at 0, the first term vanishes and this reduces to
                // measInterval*pos/10, computed in double before the int cast.
                scaleRef.Value = (int)((xStart * (10 - pos) + xStop * pos) / 10);
            }
        }
    }
    /// <summary>
    /// Same rule as XScaleRefDepInfo, wired to the MagErrorVsSymbol position and auto-switch types.
    /// </summary>
    public class XScaleRefMagErrorVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleRef;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleRefMagErrorVsSymbolDepInfo(IIntParameter xScaleRef, IEnumParameter xScaleRefPos,
            IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosMagErrorVsSymbolDepInfo), typeof(XAutoScalingMagErrorVsSymbolDepInfo), typeof(MeasIntervalDepInfo) })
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
    /// Same rule as XScaleRefDepInfo, wired to the PhaseErrorVsSymbol position and auto-switch
    /// types.
    /// </summary>
    public class XScaleRefPhaseErrorVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleRef;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleRefPhaseErrorVsSymbolDepInfo(IIntParameter xScaleRef, IEnumParameter xScaleRefPos,
            IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosPhaseErrorVsSymbolDepInfo), typeof(XAutoScalingPhaseErrorVsSymbolDepInfo), typeof(MeasIntervalDepInfo) })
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
    /// Same rule as XScaleRefDepInfo, wired to the EvmVsSymbol position and auto-switch types.
    /// </summary>
    public class XScaleRefEvmVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IIntParameter m_xScaleRef;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly IIntParameter m_MeasInterval;

        public XScaleRefEvmVsSymbolDepInfo(IIntParameter xScaleRef, IEnumParameter xScaleRefPos,
            IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosEvmVsSymbolDepInfo), typeof(XAutoScalingEvmVsSymbolDepInfo), typeof(MeasIntervalDepInfo) })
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
    /// Wraps the reference-position enum with no behaviour of its own. The three subclasses below
    /// add only distinct types, so each XScaleRef variant can name its own position dep info.
    /// </summary>
    public class XScaleRefPosDepInfo : global::Common.DR.DataObjDepInfo
    {
        public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
    public class XScaleRefPosMagErrorVsSymbolDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosMagErrorVsSymbolDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
    public class XScaleRefPosPhaseErrorVsSymbolDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPhaseErrorVsSymbolDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
    public class XScaleRefPosEvmVsSymbolDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEvmVsSymbolDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }


    /// <summary>
    /// Y reference value of the EVM trace; an empty type list is passed, so no related dep infos
    /// are named.
    /// </summary>
    public class YRefValueEvmVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_refValue;
        IBooleanParameter m_autoScaling;

        public YRefValueEvmVsSymbolDepInfo(IDoubleParameter refValue, IBooleanParameter autoScaling)
            : base(refValue, new Type[0])
        {
            m_refValue = refValue;
            m_autoScaling = autoScaling;
        }
        /// <summary>
        /// Sets the paired auto-scaling flag to false and leaves the reference value itself
        /// untouched.
        /// </summary>
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }


    /// <summary>
    /// Y scale per division of the EVM trace; like the reference value, it names no related types.
    /// </summary>
    public class YScaleDivEvmVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_scaleDiv;
        IBooleanParameter m_autoScaling;

        public YScaleDivEvmVsSymbolDepInfo(IDoubleParameter scaleDiv, IBooleanParameter autoScaling)
            : base(scaleDiv, new Type[0])
        {
            m_scaleDiv = scaleDiv;
            m_autoScaling = autoScaling;
        }
        /// <summary>
        /// Clears the EVM auto-scaling flag and leaves the scale value as it is.
        /// </summary>
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }

    /// <summary>
    /// Y reference value of the MER trace, paired with that trace's auto-scaling flag.
    /// </summary>
    public class YRefValueMerVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_refValue;
        IBooleanParameter m_autoScaling;

        public YRefValueMerVsSymbolDepInfo(IDoubleParameter refValue, IBooleanParameter autoScaling)
            : base(refValue, new Type[0])
        {
            m_refValue = refValue;
            m_autoScaling = autoScaling;
        }
        /// <summary>
        /// Clears the MER auto-scaling flag.
        /// </summary>
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }

    /// <summary>
    /// Y scale per division of the MER trace, with the same flag-clearing behaviour as its
    /// reference value.
    /// </summary>
    public class YScaleDivMerVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_scaleDiv;
        IBooleanParameter m_autoScaling;

        public YScaleDivMerVsSymbolDepInfo(IDoubleParameter scaleDiv, IBooleanParameter autoScaling)
            : base(scaleDiv, new Type[0])
        {
            m_scaleDiv = scaleDiv;
            m_autoScaling = autoScaling;
        }
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }

    /// <summary>
    /// Y reference value of the magnitude trace, paired with that trace's auto-scaling flag.
    /// </summary>
    public class YRefValueMagVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_refValue;
        IBooleanParameter m_autoScaling;

        public YRefValueMagVsSymbolDepInfo(IDoubleParameter refValue, IBooleanParameter autoScaling)
            : base(refValue, new Type[0])
        {
            m_refValue = refValue;
            m_autoScaling = autoScaling;
        }
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }

    /// <summary>
    /// Y scale per division of the magnitude trace, sharing the same auto-scaling flag as its
    /// reference value.
    /// </summary>
    public class YScaleDivMagVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_scaleDiv;
        IBooleanParameter m_autoScaling;

        public YScaleDivMagVsSymbolDepInfo(IDoubleParameter scaleDiv, IBooleanParameter autoScaling)
            : base(scaleDiv, new Type[0])
        {
            m_scaleDiv = scaleDiv;
            m_autoScaling = autoScaling;
        }
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }

    /// <summary>
    /// Y reference value of the phase trace, paired with that trace's auto-scaling flag.
    /// </summary>
    public class YRefValuePhaseVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_refValue;
        IBooleanParameter m_autoScaling;

        public YRefValuePhaseVsSymbolDepInfo(IDoubleParameter refValue, IBooleanParameter autoScaling)
            : base(refValue, new Type[0])
        {
            m_refValue = refValue;
            m_autoScaling = autoScaling;
        }
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }


    /// <summary>
    /// Y scale per division of the phase trace; FirstChange sets the phase auto-scaling flag to
    /// false, as for the other Y parameters.
    /// </summary>
    public class YScaleDivPhaseVsSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDoubleParameter m_scaleDiv;
        IBooleanParameter m_autoScaling;

        public YScaleDivPhaseVsSymbolDepInfo(IDoubleParameter scaleDiv, IBooleanParameter autoScaling)
            : base(scaleDiv, new Type[0])
        {
            m_scaleDiv = scaleDiv;
            m_autoScaling = autoScaling;
        }
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }
}
