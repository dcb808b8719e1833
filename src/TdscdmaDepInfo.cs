/*
 * Keeps related TDSCDMA measurement settings consistent. Each class wraps one data dictionary
 * entry, looked up by key, and overrides FirstChange or Adjust to push values between entries. The
 * gate source is the hub: its Adjust picks a trigger source from the radio device, the periodic
 * flag and a platform capability. The periodic-timer classes name the gate source in their type
 * lists and set holdoff state, holdoff, period and sync source only when it ends up Periodic. Code
 * channel state and the select-all flag mirror each other both ways, and gate length follows the
 * analysis time slot through a fixed table.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// TDSCDMA HsdpaModSchemeAbortAndRestart dependency info.
	/// </summary>
	public class TdscdmaHsdpaModSchemeAbortAndRestartDepInfo : global::Common.DR.DependencyInfo
	{
		/// <summary>
		/// Measurement that Adjust aborts and restarts; it is stored exactly as passed in.
		/// </summary>
		private BriroDor.Application.IMeasurement m_theMeas;

		/// <summary>
		/// TdscdmaHsdpaModSchemeAbortAndRestartDepInfo
		/// </summary>
		/// <param name="meas">The iMeasurement.</param>
		public TdscdmaHsdpaModSchemeAbortAndRestartDepInfo(BriroDor.Application.IMeasurement meas)
			: base(new Type[] { typeof(TdscdmaHsdpa8pskDepInfo), 
						typeof(TdscdmaModSchemeDepInfo)})
		{
			m_theMeas = meas;
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust()
		{
			// Sets no parameter; the only effect of an adjustment here is an abort and restart of
			// the measurement.
			m_theMeas.AbortAndRestart();
		}
	}

    /// <summary>
    /// Select All Code Channels dependency info.
    /// </summary>
    public class TdscdmaSelectAllCodeChannelsDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The empty type list gives this class no superior types, while
        /// TdscdmaCodeChannelStateDepInfo lists it as one.
        /// </summary>
        public TdscdmaSelectAllCodeChannelsDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base(info["Select All Code Channels"], info, new Type[0])
        {
        }
    }

    /// <summary>
    /// Code Channel State dependency info.
    /// </summary>
    public class TdscdmaCodeChannelStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_selectAllCodeChannels = null;
        private IEnumParameter m_codeChannelState = null;

        /// <summary>
        /// CodeChannelState
        /// </summary>
        /// <param name="data"></param>
        public TdscdmaCodeChannelStateDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Code Channel State"), data, new Type[] { typeof(TdscdmaSelectAllCodeChannelsDepInfo) })
        {
            // Both parameters are fetched once here; FirstChange writes the flag from the state
            // and Adjust writes the state from the flag.
            m_selectAllCodeChannels = data.SafeGet<IBooleanParameter>("Select All Code Channels");
            m_codeChannelState = data.SafeGet<IEnumParameter>("Code Channel State");
        }

        /// <summary>
        /// FirstChange()
        /// </summary>
        public override void FirstChange()
        {
            // Maps state to flag: only AllSelect gives true, and any other state value gives
            // false.
            if ((StateFactoryTdscdmaModeSetup.EnumTdscdmaCodeChannelState)m_codeChannelState.Value == StateFactoryTdscdmaModeSetup.EnumTdscdmaCodeChannelState.AllSelect)
            {
                m_selectAllCodeChannels.Value = true;
            }
            else
            {
                m_selectAllCodeChannels.Value = false;
            }
        }

        /// <summary>
        /// Adjust()
        /// </summary>
        public override void Adjust()
        {
            // After the base step, maps the flag back to state. A false flag always writes
            // SingleSelect, so any other non-AllSelect state is replaced on adjustment.
            base.Adjust();

            if (m_selectAllCodeChannels.Value)
            {
                m_codeChannelState.Value = StateFactoryTdscdmaModeSetup.EnumTdscdmaCodeChannelState.AllSelect;
            }
            else
            {
                m_codeChannelState.Value = StateFactoryTdscdmaModeSetup.EnumTdscdmaCodeChannelState.SingleSelect;
            }
        }
    }

    /// <summary>
    /// Analysis TimeSlot dependency info.
    /// </summary>
    public class TdscdmaAnalysisTimeSlotDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Lists no superior types; the gate length class compares its instigator against this
        /// type's name, and the modulation scheme class lists it as a superior.
        /// </summary>
        public TdscdmaAnalysisTimeSlotDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Analysis TimeSlot"), data)
        { }
    }

    /// <summary>
    /// Max User TS0 dependency info.
    /// </summary>
    public class TdscdmaMaxUserTS0DepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Wraps the integer entry keyed "TS 0"; the TS 1 to TS 6 classes below repeat this pattern
        /// with their own keys and add no behaviour.
        /// </summary>
        public TdscdmaMaxUserTS0DepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TS 0"), data)
        { }
    }

    /// <summary>
    /// Max User TS1 dependency info.
    /// </summary>
    public class TdscdmaMaxUserTS1DepInfo : global::Common.DR.DataObjDepInfo
    {
        public TdscdmaMaxUserTS1DepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TS 1"), data)
        { }
    }

    /// <summary>
    /// Max User TS2 dependency info.
    /// </summary>
    public class TdscdmaMaxUserTS2DepInfo : global::Common.DR.DataObjDepInfo
    {
        public TdscdmaMaxUserTS2DepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TS 2"), data)
        { }
    }

    /// <summary>
    /// Max User TS3 dependency info.
    /// </summary>
    public class TdscdmaMaxUserTS3DepInfo : global::Common.DR.DataObjDepInfo
    {
        public TdscdmaMaxUserTS3DepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TS 3"), data)
        { }
    }

    /// <summary>
    /// Max User TS4 dependency info.
    /// </summary>
    public class TdscdmaMaxUserTS4DepInfo : global::Common.DR.DataObjDepInfo
    {
        public TdscdmaMaxUserTS4DepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TS 4"), data)
        { }
    }

    /// <summary>
    /// Max User TS5 dependency info.
    /// </summary>
    public class TdscdmaMaxUserTS5DepInfo : global::Common.DR.DataObjDepInfo
    {
        public TdscdmaMaxUserTS5DepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TS 5"), data)
        { }
    }

    /// <summary>
    /// Max User TS6 dependency info.
    /// </summary>
    public class TdscdmaMaxUserTS6DepInfo : global::Common.DR.DataObjDepInfo
    {
        public TdscdmaMaxUserTS6DepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TS 6"), data)
        { }
    }

    /// <summary>
    /// Radio Device dependency info.
    /// </summary>
    public class TdscdmaRadioDeviceDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// A direct cast, so an entry of any other type throws here instead of yielding null.
        /// </summary>
        public TdscdmaRadioDeviceDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base((IEnumParameter<RadioDevice>)data["Radio Device"], data)
        { }
    }

    /// <summary>
    /// Gate Source dependency info.
    /// </summary>
    public class TdscdmaGateSourceDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Type list handed to the base; the radio device dep info is its only entry.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(TdscdmaRadioDeviceDepInfo) };
        private IEnumParameter<RadioDevice> m_radioDevice = null;
        private IEnumParameter m_gateSource = null;
        /// <summary>
        /// When true, Adjust picks Periodic ahead of the protocol check for any non-BTS device.
        /// </summary>
        private bool m_usePeriodic = false;
        /// <summary>
        /// Cached from the platform database in the constructor; when true, and usePeriodic is
        /// false, Adjust chooses Protocol for a non-BTS device.
        /// </summary>
        private bool m_protFrameAvail = false;

        /// <summary>
        /// GateSourceDepInfo
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <param name="usePeriodic">indicates this is pre13.8 FW</param>
        public TdscdmaGateSourceDepInfo(BriroDor.InstInterfaces.IDataDictionary data,
                                        bool usePeriodic)
            : base(data.SafeGet<IEnumParameter>("GateSource"), data, m_superiors)
        {
            m_gateSource = data["GateSource"] as IEnumParameter;
            m_radioDevice = data["Radio Device"] as IEnumParameter<RadioDevice>;
            // The platform database is a Hashtable stored in the dictionary; its flag is read
            // once, so later changes to it are not seen by this object.
            Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");
            m_protFrameAvail = pdb.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            m_usePeriodic = usePeriodic;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // A choice of Line is refused and the gate source goes back to its previous value; the
            // enum is compared through object Equals on the boxed value.
            if (((object)m_gateSource.Value).Equals(TriggerSource.Line))
                m_gateSource.Value = m_gateSource.PreviousValue;
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Overwrites the gate source on every adjustment, in fixed priority: BTS gives
            // Alternate, else usePeriodic gives Periodic, else the protocol flag gives Protocol,
            // else IF. Example: a non-BTS device with usePeriodic false and the flag true gives
            // Protocol.
            if (m_radioDevice.Value == RadioDevice.BTS)
                m_gateSource.Value = TriggerSource.Alternate;
            else if (m_usePeriodic)
                m_gateSource.Value = TriggerSource.Periodic;
            else if (m_protFrameAvail)
                m_gateSource.Value = TriggerSource.Protocol;
            else
                m_gateSource.Value = TriggerSource.IF;
        }
    }

    /// <summary>
    /// Class TdscdmaPeriodicTimerSyncHoldoffStateDepInfo
    /// </summary>
    public class TdscdmaPeriodicTimerSyncHoldoffStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_holdOffState;
        private IEnumParameter m_gateSrc;
        /// <summary>
        /// Lists the gate source dep info as its superior; unlike the classes above, this base call
        /// passes no dictionary.
        /// </summary>
        protected static Type[] m_sup = new Type[] { typeof(TdscdmaGateSourceDepInfo) };

        public TdscdmaPeriodicTimerSyncHoldoffStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("GateFrameSyncHoldoffState"), m_sup)
        {
            m_holdOffState = data.SafeGet<IBooleanParameter>("GateFrameSyncHoldoffState");
            m_gateSrc = data.SafeGet<IEnumParameter>("GateSource");
        }

        public override void Adjust()
        {
            base.Adjust();
            // With no instigator, only the base step runs.
            if (_dependencyResolver.Instigator == null)
                return;
            // Only switches holdoff on; with any other gate source the state keeps its current
            // value.
            if ((TriggerSource)m_gateSrc.Value == TriggerSource.Periodic)
                m_holdOffState.Value = true;
        }
    }

    /// <summary>
    /// Class TdscdmaFrameTrigPeriodDepInfo
    /// </summary>
    public class TdscdmaFrameTrigPeriodDepInfo : global::Common.DR.DataObjDepInfo
    {
        private ITimeParameter m_frameTrigPeriod;
        private IEnumParameter m_gateSrc;

        protected static Type[] m_sup = new Type[] { typeof(TdscdmaGateSourceDepInfo) };

        public TdscdmaFrameTrigPeriodDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("Periodic Timer Period"), m_sup)
        {
            m_frameTrigPeriod = data.SafeGet<ITimeParameter>("Periodic Timer Period");
            m_gateSrc = data.SafeGet<IEnumParameter>("GateSource");
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;
            // Only a Periodic gate source gets the fixed period 5.0E-3; with any other source the
            // period is left alone.
            if ((TriggerSource)m_gateSrc.Value == TriggerSource.Periodic)
                m_frameTrigPeriod.Value = 5.0E-3;
        }
    }

    /// <summary>
    /// Class TdscdmaPeriodicTimerSyncHoldoffDepInfo
    /// </summary>
    public class TdscdmaPeriodicTimerSyncHoldoffDepInfo : global::Common.DR.DataObjDepInfo
    {
        private ITimeParameter m_holdOff;
        private IEnumParameter m_gateSrc;

        protected static Type[] m_sup = new Type[] { typeof(TdscdmaGateSourceDepInfo) };

        public TdscdmaPeriodicTimerSyncHoldoffDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("GateFrameSyncHoldoff"), m_sup)
        {
            m_holdOff = data.SafeGet<ITimeParameter>("GateFrameSyncHoldoff");
            m_gateSrc = data.SafeGet<IEnumParameter>("GateSource");
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;
            // Same gating as the period class: a Periodic gate source sets the fixed holdoff
            // 4.0E-3, and any other source leaves it unchanged.
            if ((TriggerSource)m_gateSrc.Value == TriggerSource.Periodic)
                m_holdOff.Value = 4.0E-3;
        }
    }

    /// <summary>
    /// Class TdscdmaPeriodicTimerSyncSourceDepInfo
    /// </summary>
    public class TdscdmaPeriodicTimerSyncSourceDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter m_periodicTimerSyncSource;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_gateSource;

        protected static Type[] m_superiors = new Type[] { typeof(TdscdmaGateSourceDepInfo), typeof(TdscdmaRadioDeviceDepInfo) };

        public TdscdmaPeriodicTimerSyncSourceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Periodic Timer Sync Source"), data, m_superiors)
        {
            m_periodicTimerSyncSource = data["Periodic Timer Sync Source"] as IEnumParameter;
            m_radioDevice = data["Radio Device"] as IEnumParameter<RadioDevice>;
            m_gateSource = data["GateSource"] as IEnumParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;
            // The sync source is touched only when the gate source is Periodic.
            if ((TriggerSource)m_gateSource.Value != TriggerSource.Periodic)
                return;
            // A BTS device pairs with alternative timing, in step with the Alternate gate source;
            // any other device uses IF.
            if (m_radioDevice.Value == RadioDevice.BTS)
                m_periodicTimerSyncSource.Value = PeriodTrigSyncSource.AlternativeTiming;
            else
                m_periodicTimerSyncSource.Value = PeriodTrigSyncSource.IF;
        }
    }

    /// <summary>
    /// TDSCDMA custom Gate Length dependency info.
    /// </summary>
    public class TdscdmaGateLengthDepInfo : SOAppsGateLengthDepInfo
	{
        private Keysight.SA.Data.IEnumParameter m_analysisTimeSlot = null;
        private Keysight.SA.Data.ITimeParameter m_gateLength = null;
        /// <summary>
        /// Indexed in the order the switch uses: TS0, DwPTS, UpPTS, then TS1 to TS6. Only DwPTS and
        /// UpPTS have distinct values; every other slot shares 0.0006625.
        /// </summary>
        private readonly double[] m_gateLengthArray = { 0.0006625, 50.0e-6, 100.0e-6, 0.0006625, 0.0006625, 0.0006625, 0.0006625, 0.0006625, 0.0006625 };

        public TdscdmaGateLengthDepInfo(BriroDor.InstInterfaces.IDataDictionary data,
                                              params String[] superiors)
            : base(data, superiors)
        {
            m_gateLength = data["GateLength"] as Keysight.SA.Data.ITimeParameter;
            m_analysisTimeSlot = data["Analysis TimeSlot"] as Keysight.SA.Data.IEnumParameter;
        }
        public override void Adjust()
        {
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
                return;

            // Only instigators whose name matches the analysis time slot or gate source dep info
            // type name reset gate length, so any other trigger keeps the current value.
            if (_dependencyResolver.Instigator.Name == typeof(TdscdmaAnalysisTimeSlotDepInfo).Name ||
                _dependencyResolver.Instigator.Name == typeof(TdscdmaGateSourceDepInfo).Name)
            {
                // Example: UpPTS selects index 2 and writes 100.0e-6, while TS3 selects index 5
                // and writes 0.0006625. A slot value with no case leaves gate length unchanged.
                switch ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimeSlot.Value)
                {
                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS0:
                        m_gateLength.Value = m_gateLengthArray[0];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS:
                        m_gateLength.Value = m_gateLengthArray[1];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS:
                        m_gateLength.Value = m_gateLengthArray[2];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS1:
                        m_gateLength.Value = m_gateLengthArray[3];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS2:
                        m_gateLength.Value = m_gateLengthArray[4];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS3:
                        m_gateLength.Value = m_gateLengthArray[5];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS4:
                        m_gateLength.Value = m_gateLengthArray[6];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS5:
                        m_gateLength.Value = m_gateLengthArray[7];
                        break;

                    case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS6:
                        m_gateLength.Value = m_gateLengthArray[8];
                        break;
                }
            }
        }
    }
}
