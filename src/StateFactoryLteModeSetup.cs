using System;

using BriroDor.InstInterfaces;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	/// <summary>
	/// The base class that contains common parameters and methods for LTE/LTE-A mode setup.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public 	abstract class StateFactoryLteModeSetup : StateFactoryBase
	{
        /// <summary>
        /// The default frame trigger period
        /// </summary>
        public static double FRAME_TRIGGER_PERIOD = 0.02;

        /// <summary>
        /// The default periodic timer sync hold-off
        /// </summary>
        public static double PERIODIC_TIMER_SYNC_HOLDOFF = 0.019;

        /// <summary>
        /// The default RF burst "below" hold-off
        /// </summary>
        public static double RFBURST_BELOW_HOLDOFF = 0.005;

        /// <summary>
        /// The default periodic timer sync hold-off for gate sweep
        /// </summary>
        public static double PERIODIC_TIMER_SYNC_HOLDOFF_FOR_GATE_SWEEP = 0.001;

        /// <summary>
        /// The default gate view sweep time
        /// </summary>
        public static double GATE_VIEW_SWEEP_TIME = FRAME_TRIGGER_PERIOD;

        /// <summary>
        /// The default gate delay
        /// </summary>
        public static double GATE_DELAY = FRAME_TRIGGER_PERIOD / 2;

        /// <summary>
        /// The default gate length
        /// </summary>
        public static double GATE_LENGTH = 0.0005;

        /// <summary>
        /// The default gate view start time
        /// </summary>
        public static double GATE_VIEW_START_TIME = GATE_DELAY;

        /// <summary>
        /// The BSE default gate delay
        /// </summary>
        public static double BSE_DEFAULT_GATE_DELAY = 0.002;

        /// <summary>
        /// The BSE default gate length
        /// </summary>
        public static double BSE_DEFAULT_GATE_LENGTH = 0.001;

        /// <summary>
        /// The m_meas interval
        /// </summary>
		protected IIntParameter m_measInterval;
        /// <summary>
        /// The m_analysis timeslot
        /// </summary>
		protected IEnumParameter m_analysisTimeslot;
        /// <summary>
        /// The m_cp length mode
        /// </summary>
        protected IEnumParameter m_cpLengthMode;
        /// <summary>
        /// The m_prach preamble format
        /// </summary>
        protected IEnumParameter m_prachPreambleFormat;
        /// <summary>
        /// The link type
        /// </summary>
        protected IEnumParameter _LinkType;
        /// <summary>
        /// The bw
        /// </summary>
        protected IEnumParameter _BW;
        /// <summary>
        /// The ul dl allocation
        /// </summary>
        protected IEnumParameter _UlDlAllocation;
        /// <summary>
        /// The dw gp up length configuration
        /// </summary>
        protected IEnumParameter _DwGPUpLengthConfig;
        /// <summary>
        /// The preset to standard
        /// </summary>
        protected IEnumParameter _PresetToStandard;
        /// <summary>
        /// The duplex mode
        /// </summary>
        protected IEnumParameter _DuplexMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="StateFactoryLteModeSetup" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="sfName">Name of the sf.</param>
        public StateFactoryLteModeSetup(IDataDictionary data, string sfName) : base(sfName)
		{
			// These initializers are virtual and run from the base constructor, before any
			// subclass constructor body or field initializer has run, so overrides may rely only
			// on state that earlier steps in this sequence have set.
			InitLTEOnlyParameters();
            // Runs after the LTE-only parameters so that ConnectScpi, which runs last, can bind
            // commands to parameters created by both steps.
            InitSpecificParamaters();
            // Overrides bind each parameter to its remote command here; the base version binds
            // nothing, so a parameter gets a command only if a subclass binds it.
            ConnectScpi();

		}

        /// <summary>
        /// Connects the scpi.
        /// </summary>
        protected virtual void ConnectScpi()
        {

        }

        /// <summary>
        /// Initializes the LTE only parameters.
        /// </summary>
        protected virtual void InitLTEOnlyParameters()
        {
            // The measurement interval counts slots, from 1 to 20, starting at 1.
            m_measInterval = new IntParameter();
            m_measInterval.Key = "LTEPowerMeasureInterval";
            m_measInterval.DisplayName = Lte.LteResources.MeasInterval;
            m_measInterval.FormattedValueSuffix = Lte.LteResources.Slots;
            m_measInterval.MaxValue = 20;
            m_measInterval.MinValue = 1;
            m_measInterval.DefaultValue = 1;
            m_measInterval.Value = m_measInterval.DefaultValue;
            m_measInterval.SaveRecallType = RecallType.State;

            // m_analysisTimeslot is never created in this method, so a subclass override must
            // assign it before calling this base method; otherwise these two lines dereference
            // null during construction.
            m_analysisTimeslot.Key = "AnalysisSlot";
            m_analysisTimeslot.Value = m_analysisTimeslot.DefaultValue;

            // Defaults to OFF so that no predefined preamble format applies until one is chosen.
            m_prachPreambleFormat = new EnumParameter<PRACHPreambleFormat>();
            m_prachPreambleFormat.Key = "PredefPRACHFormat";
            m_prachPreambleFormat.DefaultValue = PRACHPreambleFormat.OFF;
            m_prachPreambleFormat.Value = m_prachPreambleFormat.DefaultValue;
            m_prachPreambleFormat.SaveRecallType = RecallType.State;

            // Defaults to Normal cyclic prefix length.
            m_cpLengthMode = new EnumParameter<PreCpLengthMode>();
            m_cpLengthMode.Key = "PredefCpLengthMode";
            m_cpLengthMode.DefaultValue = PreCpLengthMode.Normal;
            m_cpLengthMode.Value = m_cpLengthMode.DefaultValue;
            m_cpLengthMode.SaveRecallType = RecallType.State;
        }

        /// <summary>
        /// Initializes the specific paramaters.
        /// </summary>
        protected virtual void InitSpecificParamaters()
        {
            _BW = new EnumParameter<LteBWType>();
            _BW.Key = "DemodLTEBW";
            // Starts at 10 MHz bandwidth.
            _BW.DefaultValue = LteBWType.MHz10;
            _BW.Value = _BW.DefaultValue;
            _BW.SaveRecallType = RecallType.State;

            _UlDlAllocation = new EnumParameter<LteUlDlAllocationType>();
            _UlDlAllocation.Key = "DemodLTEUlDlAllocation";
            // Starts at uplink/downlink allocation 0.
            _UlDlAllocation.DefaultValue = LteUlDlAllocationType.Alloc0;
            _UlDlAllocation.Value = _UlDlAllocation.DefaultValue;
            _UlDlAllocation.SaveRecallType = RecallType.State;

            _DwGPUpLengthConfig = new EnumParameter<LteDwGPUpConfigType>();
            _DwGPUpLengthConfig.Key = "DemodLTEDwGPUpLengthConfig";
            // Starts at special-subframe configuration 0, which lies within the enabled range set
            // below.
            _DwGPUpLengthConfig.DefaultValue = LteDwGPUpConfigType.Config0;
            _DwGPUpLengthConfig.Value = _DwGPUpLengthConfig.DefaultValue;
            EnumMemberInfo member = null;
            // Members are enabled only where the enum value is below 9, so configurations 0 to 8
            // can be chosen and any higher ones stay disabled.
            foreach (System.Collections.DictionaryEntry item in _DwGPUpLengthConfig.Members)
            {
                member = (EnumMemberInfo)item.Value;
                if (Convert.ToInt32(member.EnumValue) < 9)
                    member.Enabled = true;
                else
                    member.Enabled = false;
                // Records the enabled state just computed as the default, so each member returns
                // to it when the enable state is reset.
                member.DefaultEnableState = member.Enabled;
            }
            _DwGPUpLengthConfig.SaveRecallType = RecallType.State;

            // No default value is set here; each concrete subclass sets the duplex default after
            // calling this method.
            _DuplexMode = new EnumParameter<LteDuplexDivisionMode>();
            _DuplexMode.Key = "DemodLTEDuplexMode";
            _DuplexMode.SaveRecallType = RecallType.State;

        }
	}

    /// <summary>
    /// The state factory for TDD LTE mode setup. This is used only for LTE, not for LTE-A
    /// </summary>
	public class StateFactoryTddLteModeSetup : StateFactoryLteModeSetup
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="StateFactoryTddLteModeSetup" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public StateFactoryTddLteModeSetup(IDataDictionary data) : base(data, "StateFactoryTddLteModeSetup")
		{

		}

        /// <summary>
        /// Initializes the LTE only parameters.
        /// </summary>
        protected override void InitLTEOnlyParameters()
        {

            // Created here, ahead of the base call, because the base method sets the Key and Value
            // of this parameter and expects it to exist.
            m_analysisTimeslot = new EnumParameter<TddLteAnalysisSlotSelection>();
            m_analysisTimeslot.DefaultValue = TddLteAnalysisSlotSelection.S0;

            // Must come after the slot parameter is created above; calling it first would reach an
            // unassigned field.
            base.InitLTEOnlyParameters();
        }

        /// <summary>
        /// Initializes the specific paramaters.
        /// </summary>
        protected override void InitSpecificParamaters()
        {
            // Called first because the duplex parameter set below is created by the base method.
            base.InitSpecificParamaters();
            // Tdd Lte specific parameters

            _LinkType = new EnumParameter<LteLinkType>();
            _LinkType.Key = "DemodLTELinkType";
            // TDD LTE starts in the uplink direction.
            _LinkType.DefaultValue = LteLinkType.UpLink;
            _LinkType.Value = _LinkType.DefaultValue;
            _LinkType.SaveRecallType = RecallType.State;

            // The base method has already created _DuplexMode, so it is only given its TDD default
            // and value here.
            _DuplexMode.DefaultValue = LteDuplexDivisionMode.TDD;
            _DuplexMode.Value = _DuplexMode.DefaultValue;

            _PresetToStandard = new EnumParameter<LteStandards>();
            _PresetToStandard.Key = "ModeLTEPresetToStandardState";
            // The preset defaults to the TDD LTE standard.
            _PresetToStandard.DefaultValue = LteStandards.TDD_LTE;
            _PresetToStandard.Value = _PresetToStandard.DefaultValue;
            _PresetToStandard.SaveRecallType = RecallType.State;
        }

        /// <summary>
        /// Connects the scpi.
        /// </summary>
        protected override void ConnectScpi()
        {
            // All four LTE-only parameters and the standard parameters share the RADio command
            // tree; the two boolean arguments are the same for every binding.
            SetScpiCommand(m_measInterval, "[:SENSe]:RADio:MINTerval", true, true);
            SetScpiCommand(m_analysisTimeslot, "[:SENSe]:RADio:SLOT", true, true);
            SetScpiCommand(m_prachPreambleFormat, "[:SENSe]:RADio:MEASure", true, true);
            SetScpiCommand(m_cpLengthMode, "[:SENSe]:RADio:CPLength", true, true);

            SetScpiCommand(_BW, "[:SENSe]:RADio:STANdard:BANDwidth", true, true);
            // _LinkType is created only in this class's InitSpecificParamaters, so this binding
            // depends on that override having run first.
            SetScpiCommand(_LinkType, "[:SENSe]:RADio:STANdard:DIRection", true, true);
            SetScpiCommand(_UlDlAllocation, "[:SENSe]:RADio:STANdard:ULDL", true, true);
            SetScpiCommand(_DwGPUpLengthConfig, "[:SENSe]:RADio:STANdard:DGPU", true, true);

            // _PresetToStandard exists only in the TDD LTE factory, so only this factory binds the
            // preset command.
            SetScpiCommand(_PresetToStandard, "[:SENSe]:RADio:STANdard:PRESet", true, true);

        }
    }

    /// <summary>
    /// The state factory for LTE advance common mode setup. This class is meant for Carrier Aggregation measurments .
    /// </summary>
    public abstract class StateFactoryLteAdvCommonModeSetup : StateFactoryLteModeSetup
	{

        /// <summary>
        /// Initializes a new instance of the <see cref="StateFactoryLteAdvCommonModeSetup" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="sfName">Name of the sf.</param>
        public StateFactoryLteAdvCommonModeSetup(IDataDictionary data, string sfName) : base(data, sfName)
		{
		
		}               

        /// <summary>
        /// Initializes the LTE only parameters.
        /// </summary>
        protected override void InitLTEOnlyParameters()
        {
            // This class is for CA. These parameters dont appear on UI.
        }
	}

    /// <summary>
    /// The state factory for TDD LTE advance common state setup. This class is meant for TDD measurments with CA/CACC.
    /// </summary>
    public class StateFactoryTddLteAdvCommonModeSetup : StateFactoryLteAdvCommonModeSetup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateFactoryTddLteAdvCommonModeSetup" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public StateFactoryTddLteAdvCommonModeSetup(IDataDictionary data) : base(data, "StateFactoryTddLteAdvCommonModeSetup")
        {

        }        

        /// <summary>
        /// Initializes the specific paramaters.
        /// </summary>
        protected override void InitSpecificParamaters()
        {
            // Creates _DuplexMode before it is given its TDD default below.
            base.InitSpecificParamaters();

            // This factory serves TDD only, so the duplex default is fixed to TDD here.
            _DuplexMode.DefaultValue = LteDuplexDivisionMode.TDD;
            _DuplexMode.Value = _DuplexMode.DefaultValue;
            // The state factory is duplex mode specific only.

        }        

    }

    /// <summary>
    /// The state factory for FDD LTE advance common state setup. This class is meant for FDD measurments with CA/CACC.
    /// </summary>
    public class StateFactoryFddLteAdvCommonModeSetup : StateFactoryLteAdvCommonModeSetup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateFactoryFddLteAdvCommonModeSetup" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public StateFactoryFddLteAdvCommonModeSetup(IDataDictionary data) : base(data, "StateFactoryFddLteAdvCommonModeSetup")
        {
        }

        /// <summary>
        /// Initializes the specific paramaters.
        /// </summary>
        protected override void InitSpecificParamaters()
        {
            // Must run first so that _DuplexMode exists before its FDD default is set.
            base.InitSpecificParamaters();

            // The state factory is specific to FDD Duplex mode
            _DuplexMode.DefaultValue = LteDuplexDivisionMode.FDD;
            _DuplexMode.Value = _DuplexMode.DefaultValue;
        }

        /// <summary>
        /// This is required only for BW and CC. Since both are FDD, this class delegate the scpi links
        /// </summary>
        public void ConnectBWCCScpi( IDataDictionary data )
        {
            // Replaces this factory's own fields with parameters from the shared dictionary, so
            // the commands below act on the parameters another factory registered under these
            // keys. The LTE-only init is empty for this class hierarchy, so these fields hold
            // nothing of their own until this runs.
            m_measInterval = data.SafeGet<IIntParameter>("LTEPowerMeasureInterval");
            m_analysisTimeslot = data.SafeGet<IEnumParameter>("AnalysisSlot");
            m_prachPreambleFormat = data.SafeGet<IEnumParameter>("PredefPRACHFormat");
            m_cpLengthMode = data.SafeGet<IEnumParameter>("PredefCpLengthMode");
            // The same parameters are bound here under the PVTime command tree rather than the
            // RADio tree used by the TDD LTE factory.
            SetScpiCommand(m_measInterval, "[:SENSe]:PVTime:MINTerval", true, true);
            SetScpiCommand(m_analysisTimeslot, "[:SENSe]:PVTime:SLOT", true, true);
            SetScpiCommand(m_prachPreambleFormat, "[:SENSe]:PVTime:MEASure", true, true);
            SetScpiCommand(m_cpLengthMode, "[:SENSe]:PVTime:CPLength", true, true);
        }
    }
}
