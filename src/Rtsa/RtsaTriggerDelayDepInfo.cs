using System;
using System.Collections.Generic;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Trigger dependency that quantize the trigger delay to integer number of acq times and coverts the value if trigger is dependent on.
    /// </summary>
    internal class RtsaTriggerDelayDepInfo : DataObjDepInfo
    {
        protected ITimeParameter m_delay;
        ITimeParameter m_acqTime;
        protected IEnumParameter m_trigger;
        protected ITimeParameter m_genericDelay;
        TriggerSource m_triggerSource;
        IEnumParameter m_trigDelayUpdate;

        private static String[] s_superiors = 
            { 				
			};
        #region Methods
        /// <summary>
        /// Constructor for RtsaTriggerDelayDepInfo.
        /// </summary>
        /// <param name="dict">Data dictionary.</param>
        /// <param name="triggerDelayName">Name of the trigger delay.</param>
        /// <param name="trigDelayUpdateName">Name of the trigger delay update.</param>
        /// <param name="acqTimeName">Name of the acqisition time.</param>
        /// <param name="triggerSource">Trigger source.</param>
        public RtsaTriggerDelayDepInfo(IDataDictionary dict, string triggerDelayName,
            string trigDelayUpdateName, string acqTimeName, TriggerSource triggerSource)
            : base(dict.SafeGet<IParameter>(triggerDelayName), dict, s_superiors, triggerDelayName)
        {
            m_delay = (ITimeParameter)_externalObj;
            m_acqTime = dict.SafeGet<ITimeParameter>(acqTimeName);
            m_trigger = dict.SafeGet<IEnumParameter>("TriggerSource");
            m_genericDelay = dict.SafeGet<ITimeParameter>("Trigger Delay");
            m_trigDelayUpdate = _data.SafeGet<IEnumParameter>(trigDelayUpdateName);
            m_triggerSource = triggerSource;
        }

        /// <summary>
        /// Changes trigger delay to integer number of acqusition times.
        /// </summary>
        private void QuantizeToAcqTime()
        {
            double adqTime = m_acqTime.Value;
            // The cast truncates toward zero, so time is the whole number of acquisition times
            // that fit in the delay, for example delay 2.7 ms with acquisition time 1 ms gives 2.
            int time = (int)(m_delay.Value / adqTime);

            // Make small values valid.
            if (time == 0 && m_delay.Value != 0)
            {
                time++;
            }

            double time1 = time * adqTime;
            double time2 = (time + 1) * adqTime;

            // The delay snaps to the nearer of the two neighbouring multiples; a tie goes to the
            // lower one. With 2.7 ms and 1 ms it becomes 3 ms, and 2.5 ms becomes 2 ms.
            if ((time2 - m_delay.Value) < (m_delay.Value - time1))
            {
                // The value is written only when it differs, so a delay that is already on a
                // multiple causes no extra change.
                if (time2 != m_delay.Value)
                {
                    m_delay.Value = time2;
                }
            }
            else
            {
                if (time1 != m_delay.Value)
                {
                    m_delay.Value = time1;
                }
            }
        }

        /// <summary>
        /// Adjust delay and generic delay based on new rules.
        /// </summary>
        protected void AdjustDelayandGeneric()
        {
            //quantize the value to an integer number of Acquisition times
            QuantizeToAcqTime();

            //put the same value of FMT Trig Dly in the Generic Trig Dly
            if (m_trigger.Value.Equals(m_triggerSource))
            {
                // This reads the delay after quantizing, so the generic delay receives the snapped
                // value.
                m_genericDelay.Value = (double)_externalObj.Value;
            }
        }
        #endregion

        /// <summary>
        /// Adjust the FirstChange.
        /// </summary>
        public override void FirstChange()
        {
            // The limit and default values are kept as they are and are never quantized, so the
            // maximum, minimum and default stay reachable.
            if (m_delay.Value == m_delay.MaxValue) return;
            if (m_delay.Value == m_delay.MinValue) return;
            if (m_delay.Value == m_delay.DefaultValue) return;

            // In Update mode the delay is snapped at once; any other mode is only switched back to
            // Update, so this change is left as entered.
            if (m_trigDelayUpdate.Value.Equals(NumericUpDown.Update))
            {
                AdjustDelayandGeneric();
            }
            else // Keyboard
            {
                m_trigDelayUpdate.Value = NumericUpDown.Update;
            }
        }

        /// <summary>
        /// Adjust the max value of delay and call the AdjustDelayandGeneric().
        /// </summary>
        public override void Adjust()
        {
            // The maximum delay is 65536 acquisition times, capped at 70. For example, with a 1 ms
            // acquisition time the maximum is 65.536, and with a 2 ms acquisition time it would be
            // 131.072 and is limited to 70.
            double maxValue = Math.Pow(2, 16) * m_acqTime.Value;
            if (maxValue > 70)
            {
                maxValue = 70;
            }

            // The maximum is assigned only when it differs, so an unchanged acquisition time does
            // not raise a new change.
            if (maxValue != m_delay.MaxValue)
            {
                m_delay.MaxValue = maxValue;
            }
            // The delay is quantized again on every adjustment, so it keeps matching the current
            // acquisition time.
            AdjustDelayandGeneric();
        }
    }

    /// <summary>
    /// FMT trigger delay dependency info.
    /// </summary>
    internal class RtsaFmtTriggerDelayDepInfo : RtsaTriggerDelayDepInfo
    {
        /// <summary>
        /// Constructor for the RtsaFmtTriggerDelayDepInfo
        /// </summary>
        /// <param name="dict">Data Dictionary</param>
        public RtsaFmtTriggerDelayDepInfo(IDataDictionary dict)
            : base(dict, "FmtTriggerDelay", "FmtTrigDelayUpdate", "Sweep Time", TriggerSource.FMT)
        {
            // The sweep-time rule runs first, so the acquisition time this delay is snapped to is
            // already final.
            SuperiorList.Add("SweepTimeDepInfo");
        }
    }

    /// <summary>
    /// Video trigger delay dependency info.
    /// </summary>
    internal class RtsaLevelTriggerDelayDepInfo : RtsaTriggerDelayDepInfo
    {
        /// <summary>
        /// Constructor for the RtsaLevelTriggerDelayDepInfo
        /// </summary>
        /// <param name="dict">Data Dictionary</param>
        public RtsaLevelTriggerDelayDepInfo(IDataDictionary dict)
            : base(dict, "Video Trigger Delay", "VideoTrigDelayUpdate", 
            "PvtSweepTime", TriggerSource.LVL)
        {
            // The PVT sweep-time rule runs first, because that is the acquisition time this delay
            // is snapped to.
            SuperiorList.Add("PvtSweepTimeDepInfo");
        }
    }

    /// <summary>
    /// PVT mode dependency info.
    /// </summary>
    internal class ActiveWindowNameDepInfo : DataObjDepInfo
    {
        private static string[] s_superiors = new string[] 
        {
            typeof(RtsaViewTypeDepInfo).Name,
            "PvtResultState"
        };
        /// <summary>
        /// Data Dictionary constructor.
        /// </summary>
        /// <param name="data"></param>
        public ActiveWindowNameDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("ActiveWindowName"), data, s_superiors, "ActiveWindowNameDepInfo")
        {
        }

        /// <summary>
        /// Adjusts the first change.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            bool isUserView = ViewUtil.IsUserView();
            // A PVT view outside a user view, or a user view with the PVT result on, triggers the
            // switch; otherwise nothing is switched.
            if ((RtsaCommon.IsPvtView(_data) && !isUserView) ||
                isUserView && RtsaCommon.IsPvtResultOn(_data))
            {
                // The active window decides between PVT handling and non-PVT handling.
                if (RtsaCommon.IsPvtWindow(_data))
                {
                    RtsaCommon.CommonPvtSwitch(_data, true);
                }
                else
                {
                    RtsaCommon.CommonNonPvtSwitch(_data, true);
                }
            }
        }
    }

    /// <summary>
    /// RTSA view menu dependency info.
    /// </summary>
    internal class RtsaViewMenuDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewMenu;
        private IEnumParameter m_viewType;

        private static string[] m_superiors = new string[] 
        {
            typeof(BriroDor.GPSA.Deps.PresetEventDepInfo).Name,
            typeof(BriroDor.GPSA.Deps.ViewTypeDepInfo).Name
        };

        /// <summary>
        /// Constructor for RtsaViewMenuDepInfo.
        /// </summary>
        /// <param name="data">Data Dictionary.</param>
        public RtsaViewMenuDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("RtsaViewMenu"),
                data, m_superiors, "RtsaViewMenuDepInfo")
        {
            this.m_viewMenu = _externalObj as IEnumParameter;
            this.m_viewType = data.SafeGet<IEnumParameter>("ViewType");
            // The data touched event is connected, so this rule also reacts when the view menu is
            // touched without its value changing.
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Adjust the FirstChange.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // Trace zoom and zone span each enable their own state on selection; other menu
            // entries enable nothing here.
            RtsaViewMenu menu = (RtsaViewMenu)m_viewMenu.Value;
            if (menu == RtsaViewMenu.Rt_Trace_Zoom)
            {
                // RTSA-only state
                BriroDor.GPSA.Deps.StateHelpers.TraceZoomEnable(_data, true);
            }
            else if (menu == RtsaViewMenu.Rt_Zone_Span)
            {
                // RTSA-only state
                BriroDor.GPSA.Deps.StateHelpers.ZoneSpanEnable(_data, true);
            }

            RtsaCommon.CheckPvtView(_data);
        }

        /// <summary>
        /// Called when an instigator that this object is dependent on change
        /// Adjust the view menu based on the view type.
        /// </summary>
        public override void Adjust()
        {
            // When a parameter that I'm dependent on changes, this is called.
            // Update my value here.

            // As we are using preset dependency to show the actual signal 
            // analzyer demod view we need to make sure that we switch back to demod
            // view in case of a preset
            if (Instigator == null)
            {
                RtsaCommon.CheckPvtView(_data);
            }

            // The menu always follows the view type, so any value set directly on the menu is
            // overwritten here.
            switch ((GpsaViewType)m_viewType.Value)
            {
                case GpsaViewType.Spectrum:
                    m_viewMenu.Value = RtsaViewMenu.Rt_Spectrum;
                    break;
                case GpsaViewType.MainTrace:
                    m_viewMenu.Value = RtsaViewMenu.Rt_Spectrogram;
                    break;
                case GpsaViewType.Powergram:
                    m_viewMenu.Value = RtsaViewMenu.Rt_Powergram;
                    break;
                case GpsaViewType.EVM:
                    m_viewMenu.Value = RtsaViewMenu.Rt_GsmEDGE_EvmPhaseError;
                    break;
                case GpsaViewType.LteEvm:
                    m_viewMenu.Value = RtsaViewMenu.Rt_LTE_EVM;
                    break;
                case GpsaViewType.Param:
                    m_viewMenu.Value = RtsaViewMenu.Rt_GsmEDGE_DetectedParam;
                    break;
                case GpsaViewType.FMT: //GpsaViewType.FMT is in GPSA
                    m_viewMenu.Value = RtsaViewMenu.Rt_MultiTrack;
                    break;
                case GpsaViewType.RtLims:
                    m_viewMenu.Value = RtsaViewMenu.Rt_LIMS;
                    break;
                case GpsaViewType.RtCcdf:
                    m_viewMenu.Value = RtsaViewMenu.Rt_CCDF;
                    break;
                case GpsaViewType.RtTimeGate:
                    m_viewMenu.Value = RtsaViewMenu.Rt_GSM_TimeGateSpec;
                    break;
                case GpsaViewType.RtBpsk:
                    m_viewMenu.Value = RtsaViewMenu.Rt_GSM_BPSK;
                    break;
                case GpsaViewType.SpecView:
                    m_viewMenu.Value = RtsaViewMenu.Rt_Spectrum_Zoom;
                    break;
                case GpsaViewType.MainTraceView:
                    m_viewMenu.Value = RtsaViewMenu.Rt_Trace_Zoom;
                    break;
                case GpsaViewType.Span:
                    m_viewMenu.Value = RtsaViewMenu.Rt_Zone_Span;
                    break;
                // A view type without a matching menu entry falls back to the EVM and phase error
                // menu.
                default:
                    m_viewMenu.Value = RtsaViewMenu.Rt_GsmEDGE_EvmPhaseError;
                    break;
            }
        }
    }
}
